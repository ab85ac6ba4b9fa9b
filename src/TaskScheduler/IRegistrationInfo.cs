using System;
using System.Runtime.InteropServices;
using TaskScheduler;

namespace TaskScheduler
{
    #region COM API Imports

    #region IRegistrationInfo interface

    /// <summary>
    /// Descriptive metadata shown in Task Scheduler; it has no effect on when or how the task runs.
    /// </summary>
    [ComVisible(true)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("416D8B73-CB41-4EA1-805C-9BE9A5AC4A74")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IRegistrationInfo
    {
        //
        // Summary:
        //     Gets or sets the description of the task.
        [DispId(0x00000001)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Description { get; set; }
        //
        // Summary:
        //     Gets or sets the author of the task.
        [DispId(0x00000002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Author { get; set; }
    }

    #endregion 
    #endregion
}
