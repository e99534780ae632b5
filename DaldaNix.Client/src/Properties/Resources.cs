/*
 * Supplies every resource image as a blank 16x16 bitmap and the icon from the same kind of blank
 * bitmap. Each property read builds a new object.
 */
using System.Drawing;

namespace DaldaNix.Properties
{
    /// <summary>
    /// 资源：空白占位图片与图标
    /// </summary>
    internal static class Resources
    {
        internal static Icon community { get { return Icon.FromHandle(Blank().GetHicon()); } }
        internal static Bitmap c1 { get { return Blank(); } }
        internal static Bitmap c2 { get { return Blank(); } }
        internal static Bitmap c3 { get { return Blank(); } }
        internal static Bitmap Wait { get { return Blank(); } }

        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }
    }
}
