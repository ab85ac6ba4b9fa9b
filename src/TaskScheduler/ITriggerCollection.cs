using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;

namespace TaskScheduler
{
    #region COM API Imports

    #region enum _TASK_TRIGGER_TYPE2

    /// <summary>
    /// Trigger kinds of the Task Scheduler 2.0 API; only Logon is used here.
    /// </summary>
    [ComVisible(false)]
    public enum _TASK_TRIGGER_TYPE2
    {
        TASK_TRIGGER_LOGON = 9
    }
    #endregion

    #region interface ITriggerCollection
    /// <summary>
    /// Trigger collection of a task definition; Create adds a trigger of the given type already
    /// bound to that definition.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("85DF5081-1B24-4F32-878A-D9D14DF4CB77")]
    [DefaultMember("Item")]
    public interface ITriggerCollection : IEnumerable
    {
        //
        // Summary:
        //     Creates a new trigger that is bound to the task.
        //
        // Parameters:
        //   Type:
        //     The type of trigger.
        [DispId(0x00000002)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITrigger Create([In]_TASK_TRIGGER_TYPE2 Type);
    }

    #endregion

    #endregion
}
