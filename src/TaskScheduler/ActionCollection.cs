/*
 * Declares the COM interop types the installer uses to add an action to a Task Scheduler task:
 * action-type and instance-policy codes, a memberless base action, the action collection and the
 * exec action. The installer calls Create with TASK_ACTION_EXEC and casts the returned IAction to
 * IExecAction, which the runtime resolves through COM by the interface Guid. Path and Arguments
 * are then set on that cast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;

namespace TaskScheduler
{
    #region COM API Imports

    #region enum _TASK_ACTION_TYPE

    [ComVisible(false)]
    public enum _TASK_ACTION_TYPE
    {
        /// <summary>
        /// These values are passed to the scheduler unchanged, so the gap between 0 and 5 must stay
        /// as it is.
        /// </summary>
        TASK_ACTION_EXEC = 0,
        TASK_ACTION_COM_HANDLER = 5,
        TASK_ACTION_SEND_EMAIL = 6,
        TASK_ACTION_SHOW_MESSAGE = 7
    }
    #endregion

    #region enum _TASK_INSTANCES_POLICY

    [ComVisible(false)]
    public enum _TASK_INSTANCES_POLICY
    {
        /// <summary>
        /// PARALLEL (0) lets a new instance start while an earlier one is still running; the
        /// installer uses this value.
        /// </summary>
        TASK_INSTANCES_PARALLEL = 0,
        TASK_INSTANCES_QUEUE = 1,
        TASK_INSTANCES_IGNORE_NEW = 2,
        TASK_INSTANCES_STOP_EXISTING = 3
    }
    #endregion 

    #region interface IAction
    /// <summary>
    /// Base of every action; nothing is called on it, so no member is declared.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("BAE54997-48B1-4CBE-9965-D6BE263EBEA4")]
    public interface IAction
    {
    }
    #endregion

    #region interface IActionCollection
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("02820E19-7B98-4ED2-B2E8-FDCCCEFF619B")]
    [DefaultMember("Item")]
    public interface IActionCollection : IEnumerable
    {
        //
        // Summary:
        //     Create a new task action.
        //
        // Parameters:
        //   Type:
        //     The type of task action.
        [DispId(0x3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAction Create([In]_TASK_ACTION_TYPE Type);
    }

    #endregion

    #region interface IExecAction
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("4C3D624D-FD6B-49A3-B9B7-09CB3CD3F047")]
    public interface IExecAction : IAction
    {
        //
        // Summary:
        //     Gets the path to an executable file.
        [DispId(0xa)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Path { get; set; }
        //
        // Summary:
        //     Gets the arguments associated with the command-line operation.
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Arguments { get; set; }
       
    }
    #endregion 
    #endregion
}
