/*
 * A context menu that copies a window's system menu: restore, move, size, minimize, maximize, a
 * separator and close. Each time it opens, it enables or disables items to match the owning form's
 * WindowState. A click is turned into a SharpHelper.SystemCmd value by the item's position in
 * Items and raised through SysEvent as a SharpMenuEventArgs holding the command as an int. The
 * menu never acts on the form itself, so a SysEvent subscriber must carry out the command.
 * Painting is done by SharpMenuRenderer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace IMLibrary.Controls.Win8form
{
    internal sealed class SharpMenu : ContextMenuStrip
    {
        private Form parent;
        private ToolStripMenuItem restore;
        private ToolStripMenuItem close;
        private ToolStripMenuItem move;
        private ToolStripMenuItem size;
        private ToolStripMenuItem mini;
        private ToolStripMenuItem maxi;
        private ToolStripSeparator sepa;

        /// <summary>
        /// Raised once per item click with the command cast to int; with no subscriber, clicks have
        /// no effect.
        /// </summary>
        public event SharpMenuEventHandler SysEvent; 

        public SharpMenu(Form parent)
        {
            // Read on every open to choose enabled items, so it must be non-null or OnOpened
            // throws.
            this.parent = parent;
            DoubleBuffered = true;
            Renderer = new SharpMenuRenderer();

            restore = new ToolStripMenuItem(Resources.Restore);
            move = new ToolStripMenuItem(Resources.Move);
            size = new ToolStripMenuItem(Resources.Size);
            mini = new ToolStripMenuItem(Resources.Minimizes);
            maxi = new ToolStripMenuItem(Resources.Maximizes);
            close = new ToolStripMenuItem(Resources.Closes);
            sepa = new ToolStripSeparator();

            move.Click += new EventHandler(OnSharpMenuClick);
            size.Click += new EventHandler(OnSharpMenuClick);
            mini.Click += new EventHandler(OnSharpMenuClick);
            maxi.Click += new EventHandler(OnSharpMenuClick);
            close.Click += new EventHandler(OnSharpMenuClick);
            restore.Click += new EventHandler(OnSharpMenuClick);

            close.ShortcutKeys = Keys.F4 | Keys.Alt;
            // The order here fixes the indexes that OnSharpMenuClick switches on: restore 0, move
            // 1, size 2, mini 3, maxi 4, sepa 5, close 6. Inserting or reordering items sends the
            // wrong commands.
            Items.AddRange(new ToolStripItem[] { restore, move, size, mini, maxi, sepa, close });
        }

        protected override void OnOpened(EventArgs e)
        {
            // Normal disables only restore; Minimized leaves only restore and maximize enabled;
            // Maximized leaves only restore, minimize and close enabled.
            switch (parent.WindowState)
            {
                case FormWindowState.Normal:
                    restore.Enabled = false;
                    maxi.Enabled = true;
                    mini.Enabled = true;
                    move.Enabled = true;
                    size.Enabled = true;
                    break;

                case FormWindowState.Minimized:
                    restore.Enabled = true;
                    maxi.Enabled = true;
                    mini.Enabled = false;
                    move.Enabled = false;
                    size.Enabled = false;
                    break;

                case FormWindowState.Maximized:
                    restore.Enabled = true;
                    mini.Enabled = true;
                    maxi.Enabled = false;
                    move.Enabled = false;
                    size.Enabled = false;
                    break;
            }
            // Called after the Enabled flags are set, so handlers of Opened see the updated items.
            base.OnOpened(e);
        }

        private void OnSharpMenuClick(Object obj, EventArgs e)
        {
            // Only the six menu items have this handler, so the cast holds and index 5 (the
            // separator) never arrives. For example, clicking close gives IndexOf 6, which sends
            // CMD_CLOSE.
            switch (Items.IndexOf((ToolStripMenuItem)obj))
            {
                //Restore
                case 0:
                    SendSystemCmd(SharpHelper.SystemCmd.CMD_RESTORE);
                    break;
                //Move
                case 1:
                    SendSystemCmd(SharpHelper.SystemCmd.CMD_MOVE);
                    break;
                //Size
                case 2:
                    SendSystemCmd(SharpHelper.SystemCmd.CMD_SIZE);
                    break;
                //Minimize
                case 3:
                    SendSystemCmd(SharpHelper.SystemCmd.CMD_MINI);
                    break;
                //Maximize
                case 4:
                    SendSystemCmd(SharpHelper.SystemCmd.CMD_MAXI);
                    break;
                //Close
                case 6:
                    SendSystemCmd(SharpHelper.SystemCmd.CMD_CLOSE);
                    break;
            }
        }

        private void SendSystemCmd(SharpHelper.SystemCmd cmd)
        {
            // With no subscribers, the command is dropped.
            if (SysEvent != null)
            {
                SysEvent(this, new SharpMenuEventArgs((int)cmd));
            }
        }
    }
}
