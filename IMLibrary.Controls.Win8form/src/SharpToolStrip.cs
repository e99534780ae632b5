/*
 * A ToolStrip that holds four colours for hovered and pressed items plus a FormBackColor, all read
 * by SharpToolRenderer at paint time. The constructor sets default greys, installs
 * SharpToolRenderer, hides the grip, and places the strip undocked at (0,28). FormBackColor is
 * copied into the renderer at construction and on every set.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace IMLibrary.Controls.Win8form
{
    public class SharpToolStrip : ToolStrip
    {
        /// <summary>
        /// The four selection colours do not call Invalidate when set, so a change shows at the
        /// next repaint.
        /// </summary>
        private Color selectedbordercolor;
        [Browsable(true)]
        [Category("SharpToolStrip")]
        public Color SelectedBorderColor
        {
            get { return selectedbordercolor; }
            set { selectedbordercolor = value; }
        }


        private Color selectedbackcolor;
        [Browsable(true)]
        [Category("SharpToolStrip")]
        public Color SelectedBackColor
        {
            get { return selectedbackcolor; }
            set { selectedbackcolor = value; }
        }

        private Color clickedbordercolor;
        [Browsable(true)]
        [Category("SharpToolStrip")]
        public Color ClickedBorderColor
        {
            get { return clickedbordercolor; }
            set { clickedbordercolor = value; }
        }

        private Color clickedbackcolor;
        [Browsable(true)]
        [Category("SharpToolStrip")]
        public Color ClickedBackColor
        {
            get { return clickedbackcolor; }
            set { clickedbackcolor = value; }
        }

        private Color formBackColor = Color.WhiteSmoke;

        /// <summary>
        /// 窗口背景色
        /// </summary>
        [Browsable(true)]
        [Category("SharpToolStrip")]
        public Color FormBackColor
        {
            set
            {
                formBackColor = value;
                // Casts Renderer to SharpToolRenderer, so this setter throws if any other renderer
                // type has been assigned. Invalidate repaints the strip with the new colour.
                if (Renderer != null) ((SharpToolRenderer)Renderer).FormBackColor = formBackColor;
                this.Invalidate();
            }
            get
            {
                return formBackColor;
            }
        }

        public SharpToolStrip()
        {
            selectedbackcolor = Color.FromArgb(255, 240, 240, 240);
            selectedbordercolor = Color.FromArgb(255, 200, 200, 200);
            clickedbackcolor = Color.FromArgb(255, 220, 220, 220);
            clickedbordercolor = Color.FromArgb(255, 180, 180, 180);
            // Must be assigned before the final statement copies formBackColor (WhiteSmoke unless
            // changed) into it.
            Renderer = new SharpToolRenderer();
            GripStyle = ToolStripGripStyle.Hidden;
            Location = new Point(0, 28);
            Dock = DockStyle.None;
            ((SharpToolRenderer)Renderer).FormBackColor = formBackColor;
        }
    }
}
