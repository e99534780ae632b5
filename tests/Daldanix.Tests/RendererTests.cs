using System.Drawing;
using System.Windows.Forms;
using IMLibrary.Controls.Win8form;
using Xunit;

namespace Daldanix.Tests
{
    public class RendererTests
    {
        [Fact]
        public void ToolStripAndMenuPaintUnderX()
        {
            using (var form = new Form { BackColor = Color.White })
            {
                var strip = new SharpToolStrip { FormBackColor = Color.Azure, SelectedBackColor = Color.Cyan };
                strip.Items.Add(new ToolStripButton("find"));
                strip.Items.Add(new ToolStripSeparator());
                form.Controls.Add(strip);
                var menu = new ContextMenuStrip { Renderer = new SharpMenuRenderer { IsDrawLine = false } };
                menu.Items.Add("one");
                menu.Items.Add(new ToolStripSeparator());
                using (var bmp = new Bitmap(200, 60))
                {
                    strip.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 30));
                    menu.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 60));
                }
                menu.Dispose();
            }
        }
    }
}
