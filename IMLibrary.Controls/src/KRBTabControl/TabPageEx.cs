using System.Windows.Forms;

namespace IMLibrary.Controls.KRBTabControl
{
    /// <summary>
    /// Page of a KRBTabControl; IsClosable is kept as the designer sets it.
    /// </summary>
    public class TabPageEx : TabPage
    {
        public bool IsClosable { get; set; }
    }
}
