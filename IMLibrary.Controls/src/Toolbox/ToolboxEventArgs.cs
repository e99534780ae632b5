using System;

namespace IMLibrary.Controls.Toolbox
{
    /// <summary>
    /// An item about to move into a tab; setting Cancel keeps it where it is.
    /// </summary>
    public class ToolboxEventArgs : EventArgs
    {
        internal ToolboxEventArgs(Toolbox.Tab tab, Toolbox.Item item)
        {
            Tab = tab;
            Item = item;
        }

        public Toolbox.Tab Tab { get; private set; }

        public Toolbox.Item Item { get; private set; }

        public bool Cancel { get; set; }
    }
}
