using System;
using System.Drawing;
using System.Windows.Forms;

namespace IMLibrary.Controls
{
    /// <summary>
    /// Tool strip button that acts as a tab: while IsSelected it is drawn checked, in
    /// SelectedFont and SelectedTextColor; under the mouse its text turns HotTextColor.
    /// </summary>
    public class TabStripButton : ToolStripButton
    {
        private bool selected;
        private bool over;
        private Font normalFont;
        private Color normalColor;

        public Color HotTextColor { get; set; }

        public Color SelectedTextColor { get; set; }

        public Font SelectedFont { get; set; }

        public bool IsSelected
        {
            get { return selected; }
            set { selected = value; Checked = value; Apply(); }
        }

        private void Apply()
        {
            if (normalFont == null)
            {
                normalFont = Font;
                normalColor = ForeColor;
            }
            Font = selected && SelectedFont != null ? SelectedFont : normalFont;
            ForeColor = selected ? SelectedTextColor : over ? HotTextColor : normalColor;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            over = true;
            Apply();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            over = false;
            Apply();
            base.OnMouseLeave(e);
        }
    }
}
