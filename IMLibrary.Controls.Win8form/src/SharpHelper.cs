/*
 * Declares the handler signature for SharpMenu events and names the WM_SYSCOMMAND codes for
 * sizing, moving, minimising, maximising, closing and restoring a window.
 */
namespace IMLibrary.Controls.Win8form
{
    public delegate void SharpMenuEventHandler(object sender, SharpMenuEventArgs e);

    public static class SharpHelper
    {
        /// <summary>
        /// 系统菜单命令 (WM_SYSCOMMAND)
        /// </summary>
        public enum SystemCmd
        {
            /// <summary>
            /// These values are those of the Win32 SC_ system command constants.
            /// </summary>
            CMD_SIZE = 0xF000,
            CMD_MOVE = 0xF010,
            CMD_MINI = 0xF020,
            CMD_MAXI = 0xF030,
            CMD_CLOSE = 0xF060,
            CMD_RESTORE = 0xF120
        }
    }
}
