using System;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    #region COM API Imports
    #region class TaskSchedulerClass

    /// <summary>
    /// The Task Scheduler COM class; its default interface is ITaskService. Off Windows the build
    /// compiles the stand-in from stubs/TaskScheduler in its place.
    /// </summary>
    [ComImport]
    [Guid("0F87369F-A4E5-4CFC-BD3E-73E6154572DD")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class TaskSchedulerClass
    {
    }

    #endregion
    #endregion
}
