using System;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    #region COM API Imports
    #region interface ITaskDefinition

    /// <summary>
    /// A task before it is registered: its registration info, triggers, settings and actions, each
    /// filled in through its own interface.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("F5BC8FC5-536D-4F77-B852-FBC1356FDEB6")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITaskDefinition
    {
        //
        // Summary:
        //     Gets or sets the registration information used to describe a task, such as
        //     the description of the task, the author of the task, and the date the task is
        //     registered.
        [DispId(0x00000001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IRegistrationInfo RegistrationInfo { get; set; }
        //
        // Summary:
        //     Gets or sets a collection of triggers used to start a task.
        [DispId(0x00000002)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITriggerCollection Triggers { get; set; }
        //
        // Summary:
        //     Gets or sets the settings that define how the Task Scheduler service performs
        //     the task.
        [DispId(0x00000007)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITaskSettings Settings { get; set; }
        //
        // Summary:
        //     Gets or sets a collection of actions performed by the task.
        [DispId(0x0000000D)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IActionCollection Actions { get; set; }
    }

    #endregion
    #endregion
}
