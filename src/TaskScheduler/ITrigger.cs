using System;
using System.Runtime.InteropServices;

namespace TaskScheduler
{
    #region COM API Imports
    #region interface ITrigger

    /// <summary>
    /// Minimal trigger binding; only Enabled is declared, enough for the logon trigger created by
    /// the installer.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("09941815-EA89-4B5B-89E0-2A773801FAC3")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITrigger
    {

        //
        // Summary:
        //     Gets or sets a Boolean value that indicates if the trigger is enabled.
        //
        // Returns:
        //     true if the trigger is enabled; otherwise false. The default is true.
        [DispId(0x00000007)]
        bool Enabled { get; set; }
       
    }

    #endregion
    #endregion
}
