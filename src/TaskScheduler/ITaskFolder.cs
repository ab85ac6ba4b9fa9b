using System;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    #region COM API Imports

    #region enum _TASK_CREATION

    /// <summary>
    /// How RegisterTaskDefinition treats the task; CreateOrUpdate adds it or replaces the one
    /// already registered under that name.
    /// </summary>
    [ComVisible(false)]
    public enum _TASK_CREATION
    {
        TASK_CREATE_OR_UPDATE = 6
    }
    #endregion

    #region enum _TASK_LOGON_TYPE

    /// <summary>
    /// How the task's user signs in; Group runs it for each signed-in member of the group.
    /// </summary>
    [ComVisible(false)]
    public enum _TASK_LOGON_TYPE
    {
        TASK_LOGON_GROUP = 4
    }
    #endregion

    #region interface IRegisteredTask

    /// <summary>
    /// A task as registered in a folder; the installer reads nothing of it, so no member is
    /// declared.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("9C86F320-DEE3-4DD1-B972-A303F26B061E")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IRegisteredTask
    {
    }
    #endregion

    #region interface ITaskFolder

    /// <summary>
    /// A folder of registered tasks; the installer registers and deletes its task in the root
    /// folder.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("8CFAC062-A080-4C15-9A88-AA7C2AF80DFC")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITaskFolder
    {
        //
        // Summary:
        //     Deletes a task from the folder.
        //
        // Parameters:
        //   Name:
        //     The name of the task that is specified when the task was registered.
        //
        //   flags:
        //     Not supported.
        [DispId(0x00000009)]
        void DeleteTask([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int flags);

        //
        // Summary:
        //     Registers (creates) a task in a specified location using the ITaskDefinition
        //     interface to define a task.
        //
        // Parameters:
        //   Path:
        //     The name of the task.
        //
        //   flags:
        //     A _TASK_CREATION constant.
        //
        //   LogonType:
        //     Defines what logon technique is used to run the registered task.
        [DispId(0x0000000B)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IRegisteredTask RegisterTaskDefinition([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, MarshalAs(UnmanagedType.Interface)] ITaskDefinition pDefinition, [In] int flags, [In, MarshalAs(UnmanagedType.Struct)] object UserId, [In, MarshalAs(UnmanagedType.Struct)] object password, [In] _TASK_LOGON_TYPE LogonType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object sddl);
    }

    #endregion
    #endregion
}
