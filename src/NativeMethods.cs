using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Easy_Disk_Catalog_Maker;

internal class NativeMethods
{
    /// <summary>
    /// ShowWindow state that restores a minimized or maximized window to its normal size and
    /// position.
    /// </summary>
    internal const uint SW_RESTORE = 0x09;

    [DllImport("User32.dll")]
    internal static extern int ShowWindow(IntPtr hWnd, uint nCmdShow);

    /// <summary>
    /// Sends a command string to a multimedia device; returns 0 on success.
    /// </summary>
    [DllImport("winmm.dll", CharSet = CharSet.Auto)]
    internal static extern int mciSendString(string command, StringBuilder returnValue, int returnLength, IntPtr callback);
}
