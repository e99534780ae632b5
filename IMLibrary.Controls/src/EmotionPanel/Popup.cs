using System.Windows.Forms;

namespace IMLibrary.Controls.EmotionPanel
{
    /// <summary>
    /// A drop-down that shows one control; Show opens it next to a control, Close (or a click
    /// elsewhere) closes it.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        public Popup(Control content)
        {
            AutoSize = false;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            Size = content.Size;
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.Size = content.Size;
            Items.Add(host);
        }
    }
}
