// Stand-in for the operating system's input device (on Windows the user32 calls that move the
// cursor and press buttons and keys), used by DaldaNix.Controls.RemoteHelpControlV1 to apply the
// helper's mouse and key actions. It moves the cursor for real; button and key presses are
// printed, not pressed on the desktop.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopInput
{
    public static class InputDevice
    {
        public static void MoveCursor(int x, int y)
        {
            Cursor.Position = new Point(x, y);
        }

        /// <summary>
        /// A button or key action, such as "MouseLeftDown" or "KeyDown A"
        /// </summary>
        public static void Press(string action)
        {
            Console.WriteLine("input: " + action);
        }
    }
}
