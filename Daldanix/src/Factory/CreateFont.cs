/*
 * Builds the GDI+ colour and font for a message from its font fields, writing defaults back into
 * the message first: zero colour becomes opaque black, a null name becomes the built-in default
 * font name, and a size of zero or less becomes 9.
 */
using System.Drawing;

namespace Daldanix.Factory
{
    public class CreateFont
    {
        public static Color GetColor(P.Message msg)
        {
            if (msg.FontColor == 0) msg.FontColor = Color.Black.ToArgb();
            return Color.FromArgb(msg.FontColor);
        }

        public static Font GetFont(P.Message msg)
        {
            if (msg.FontName == null) msg.FontName = "宋体";
            if (msg.FontSize <= 0) msg.FontSize = 9;
            FontStyle style = FontStyle.Regular;
            // Regular is the zero flag, so assigning Bold here is the same as adding it; the later
            // flags are OR-ed on.
            if (msg.FontBold) style = FontStyle.Bold;
            if (msg.FontItalic) style |= FontStyle.Italic;
            if (msg.FontStrikeout) style |= FontStyle.Strikeout;
            if (msg.FontUnderline) style |= FontStyle.Underline;
            return new Font(msg.FontName, msg.FontSize, style);
        }
    }
}
