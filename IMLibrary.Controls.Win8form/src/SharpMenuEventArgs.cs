/*
 * Carries the int command from SharpMenu's SysEvent; it is set once in the constructor and
 * read-only through Command.
 */
using System;
using System.Windows.Forms;

namespace IMLibrary.Controls.Win8form
{
    public class SharpMenuEventArgs : EventArgs
    {
        private int cmd;

        public int Command
        {
            get
            {
                return cmd;
            }
        }

        public SharpMenuEventArgs(int cmd)
        {
            this.cmd = cmd;
        }
    }
}
