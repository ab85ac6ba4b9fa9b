using System;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    #region COM API Imports
    #region interface TaskScheduler

    /// <summary>
    /// ITaskService under the name of its COM class, so "new TaskScheduler()" creates the
    /// Task Scheduler object.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [Guid("2FABA4C7-4DA9-4013-9697-20CC3FD40F85")]
    [CoClass(typeof(TaskSchedulerClass))]
    public interface TaskScheduler : ITaskService
    {
    }

    #endregion
    #endregion
}
