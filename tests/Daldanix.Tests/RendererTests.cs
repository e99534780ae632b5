/*
 * Paints a custom tool strip and a context menu with the custom renderer into a bitmap, then
 * samples single pixels to check the colours drawn. The strip is placed on a white form. Both
 * controls draw into the same bitmap in turn, so the menu's drawing overwrites the strip's pixels
 * before the second pair of checks.
 */
using System.Drawing;
using System.Windows.Forms;
using IMLibrary.Controls.Win8form;
using Xunit;

namespace Daldanix.Tests
{
    public class RendererTests
    {
        [Fact]
        public void ToolStripAndMenuPaintTheirColours()
        {
            using (var form = new Form { BackColor = Color.White })
            {
                // FormBackColor and SelectedBackColor are given colours distinct from the form's
                // white, so a sampled pixel shows which one was used.
                var strip = new SharpToolStrip { FormBackColor = Color.Azure, SelectedBackColor = Color.Cyan };
                strip.Items.Add(new ToolStripButton("find"));
                strip.Items.Add(new ToolStripSeparator());
                form.Controls.Add(strip);
                var menu = new ContextMenuStrip { Renderer = new SharpMenuRenderer { IsDrawLine = false } };
                menu.Items.Add("one");
                menu.Items.Add(new ToolStripSeparator());
                using (var bmp = new Bitmap(200, 60))
                {
                    // Pixel (1,1) lies in the strip's background, which is expected to be
                    // FormBackColor rather than the parent form's white.
                    strip.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 30));
                    Assert.Equal(Color.Azure.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
                    menu.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 60));
                    // the dark outline and the white margin inside it
                    Assert.Equal(Color.FromArgb(77, 77, 77).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.FromArgb(254, 254, 254).ToArgb(), bmp.GetPixel(1, 1).ToArgb());
                }
                // The menu was never added to the form, so the form's disposal does not cover it
                // and it is disposed separately.
                menu.Dispose();
            }
        }
    }
}
