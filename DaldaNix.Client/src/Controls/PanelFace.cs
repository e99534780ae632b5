/*
 * An emotion picker shown in a Popup: Show opens it above and to the right of the owner, and
 * clicking an item in the system-face grid closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IMLibrary.Controls.EmotionPanel;
using IMLibrary.Controls.KRBTabControl;

namespace DaldaNix.Controls
{
    /// <summary>
    /// 表情面板类
    /// </summary>
    public partial class PanelFace : UserControl
    {
        #region 表情面板类构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public PanelFace()
        {
            InitializeComponent();
            // The popup is created before the ItemClick subscription, because the click handler
            // closes it.
            _popup = new Popup(this);
            this.EcSystemFace.ItemClick += new EmotionItemMouseEventHandler(EmotionContainerItemClick);
        }
        #endregion

        private Popup _popup = null;
        private void EmotionContainerItemClick(object sender, EmotionItemMouseClickEventArgs e)
        {
            _popup.Close();
        }

        public EmotionContainer EmotionContainer
        {
            // Exposes only the system-face grid, so callers can subscribe to its ItemClick
            // alongside the popup-closing handler.
            get { return this.EcSystemFace; }
        }
        public  void Show(Control owner)
        {
            Point location = new Point(0, 0);
           
            _popup.Show(owner, location, ToolStripDropDownDirection.AboveRight);
        }
        private void krbTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
