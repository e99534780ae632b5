/*
 * Supplies the window-button images as properties that each return a new blank 16 by 16 bitmap on
 * every read.
 */
using System.Drawing;

namespace IMLibrary.Controls.Win8form
{
    /// <summary>
    /// 资源：空白占位图片
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Restore { get { return Blank(); } }
        internal static Bitmap Move { get { return Blank(); } }
        internal static Bitmap Size { get { return Blank(); } }
        internal static Bitmap Minimizes { get { return Blank(); } }
        internal static Bitmap Maximizes { get { return Blank(); } }
        internal static Bitmap Closes { get { return Blank(); } }
        internal static Bitmap close1 { get { return Blank(); } }

        /// <summary>
        /// Each call builds a new Bitmap, so two reads never return the same object and each caller
        /// holds the image it receives.
        /// </summary>
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }
    }
}
