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
            FontStyle font = FontStyle.Regular;
            if (msg.FontBold) font = FontStyle.Bold;
            if (msg.FontItalic) font |= FontStyle.Italic;
            if (msg.FontStrikeout) font |= FontStyle.Strikeout;
            if (msg.FontUnderline) font |= FontStyle.Underline;
            Font f = new Font(msg.FontName, msg.FontSize, font);
            return f;
        }
    }
}
