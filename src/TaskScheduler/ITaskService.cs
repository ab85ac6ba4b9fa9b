using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace TaskScheduler
{
    #region COM API Imports
    #region interface ITaskService
    /// <summary>
    /// Entry point of the Task Scheduler 2.0 COM API. Connect must be called before GetFolder or
    /// NewTask.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("2FABA4C7-4DA9-4013-9697-20CC3FD40F85")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("TargetServer")]
    public interface ITaskService
    {
        //
        // Summary:
        //     Returns an ITaskFolder interface that contains all the registered tasks in the
        //     specified folder.
        //
        // Parameters:
        //   Path:
        //     The path to the folder to retrieve. Do not use "/" to separate folders in the
        //     path; use only "\". The task scheduler root folder is represented as "\".
        [DispId(0x00000001)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITaskFolder GetFolder([In, MarshalAs(UnmanagedType.BStr)] string Path);

        //
        // Summary:
        //     Creates an empty task definition that can be filled in with settings, actions,
        //     registration information, principals, and triggers before being registered or
        //     updated by calling IRegisteredTask::RegisterTaskDefinition.
        //
        // Parameters:
        //   flags:
        //     Reserved by Microsoft for future use and should be 0.
        [DispId(0x00000003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITaskDefinition NewTask([In]uint flags);
        /// <summary>
        /// Every argument is optional; omitted ones connect to the local machine as the current
        /// user.
        /// </summary>
        [DispId(0x00000004)]
        void Connect([In, Optional, MarshalAs(UnmanagedType.Struct)] object serverName, [In, Optional, MarshalAs(UnmanagedType.Struct)]  object user, [In, Optional, MarshalAs(UnmanagedType.Struct)]  object domain, [In, Optional, MarshalAs(UnmanagedType.Struct)]  object password);
    }

    #endregion 
    #endregion
}
