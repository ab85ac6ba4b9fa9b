using System;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    #region COM API Imports
    #region interface IIdleSettings

    /// <summary>
    /// Idle behaviour of a task; both flags are cleared here so idle state never stops or restarts
    /// the loader.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("84594461-0053-4342-A8FD-088FABF11F32")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IIdleSettings
    {
        //
        // Summary:
        //     Gets or sets a Boolean value indicating that the task is to be stopped at the
        //     end of the idle state.
        [DispId(0x00000003)]
        bool StopOnIdleEnd { get; set; }
        //
        // Summary:
        //     Gets or sets a Boolean value indicating that the task is to restart when the
        //     computer cycles into an idle condition more than once.
        [DispId(0x00000004)]
        bool RestartOnIdle { get; set; }
       
    }

    #endregion 
    #endregion
}
