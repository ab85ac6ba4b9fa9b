using System;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    #region COM API Imports

    #region enum _TASK_COMPATIBILITY

    /// <summary>
    /// Schema versions in ascending order; the numeric values are what the service expects.
    /// </summary>
    [ComVisible(false)]
    public enum _TASK_COMPATIBILITY
    {
        TASK_COMPATIBILITY_AT = 0,
        TASK_COMPATIBILITY_V1 = 1,
        TASK_COMPATIBILITY_V2 = 2,
        TASK_COMPATIBILITY_V2_1 = 3,
        TASK_COMPATIBILITY_V2_2 = 4
    }
    #endregion 
    #region interface ITaskSettings

    /// <summary>
    /// Partial COM binding for task settings. Only the members used here are declared, each reached
    /// through its DispId, so member order does not matter.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("8FD4711D-2D02-4C8C-87E3-EFF699DE127E")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITaskSettings
    {
        //
        // Summary:
        //     Gets or sets a Boolean value that indicates that the task can be started by using
        //     either the Run command or the Context menu.
        [DispId(0x00000003)]
        bool AllowDemandStart { get; set; }
        //
        // Summary:
        //     Gets or sets the policy that defines how the Task Scheduler handles multiple
        //     instances of the task.
        [DispId(0x00000006)]
        _TASK_INSTANCES_POLICY MultipleInstances { get; set; }
        //
        // Summary:
        //     Gets or sets a Boolean value indicating that the task will be stopped if the
        //     computer begins to run on battery power.
        [DispId(0x00000007)]
        bool StopIfGoingOnBatteries { get; set; }
        //
        // Summary:
        //     Gets or sets a Boolean value indicating that the task will not be started if the
        //     computer is running on batteries.
        [DispId(0x00000008)]
        bool DisallowStartIfOnBatteries { get; set; }
        //
        // Summary:
        //     Gets or sets a Boolean value indicating that the task can be terminated by using
        //     TerminateProcess.
        [DispId(0x00000009)]
        bool AllowHardTerminate { get; set; }
        
        //
        // Summary:
        //     Gets or sets a Boolean value indicating that the Task Scheduler can start the
        //     task at the next opportunity if the task was not run at the scheduled time.
        [DispId(0x0000000A)]
        bool StartWhenAvailable { get; set; }

        //
        // Summary:
        //     Gets or sets a Boolean value indicating whether the task is to run only if a
        //     connection is available to AvailableNetworks.
        [DispId(0x0000000C)]
        bool RunOnlyIfNetworkAvailable { get; set; }


        //
        // Summary:
        //     Gets or sets an ISO 8601 date/time format indicating the amount of time allowed
        //     to complete the task.
        [DispId(0x0000000D)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExecutionTimeLimit { get; set; }

        //
        // Summary:
        //     Gets or sets a Boolean value indicating that the task is enabled. The task can
        //     be performed only when this setting is True.
        //
        // Returns:
        //     true if the task is enabled; otherwise false if the task is disabled. The default
        //     is true.
        [DispId(0x0000000E)]
        bool Enabled { get; set; }


        //
        // Summary:
        //     Gets or sets an integer value that indicates which Windows process priority class
        //     the task is to run.
        [DispId(0x00000010)]
        int Priority { get; set; }

        //
        // Summary:
        //     Gets or sets a value that indicates which version of Task Scheduler a task is
        //     compatible with.
        [DispId(0x00000011)]
        _TASK_COMPATIBILITY Compatibility { get; set; }

        //
        // Summary:
        //     Gets or sets a Boolean value indicating whether the task is a hidden task.
        [DispId(0x00000012)]
        bool Hidden { get; set; }
        //
        // Summary:
        //     Gets or sets the IIdleSettings interface, which specifies how Task Scheduler 
        //     performs tasks when the system is in an idle condition.
        [DispId(0x00000013)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IIdleSettings IdleSettings { get; set; }
        //
        // Summary:
        //     Gets or sets a Boolean value indicating that the task is to be run only when the
        //     computer is in an idle condition.
        [DispId(0x00000014)]
        bool RunOnlyIfIdle { get; set; }


    }
    #endregion 
    #endregion
}
