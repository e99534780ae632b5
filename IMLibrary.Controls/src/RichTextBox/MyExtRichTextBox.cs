using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace IMLibrary.Controls.RichTextBox
{
    /// <summary>
    /// Rich text box that holds images in its text. Each image takes one character of the text,
    /// a mark from the private use area that is its own, and is shown over that character. Text
    /// leaves the marks out; GetImageInfo gives "position,key;" for each image in text order,
    /// the position counting every earlier image as one character (in the text without its
    /// trailing white space, as it is sent). An image deleted with its mark is gone.
    /// </summary>
    public class MyExtRichTextBox : System.Windows.Forms.RichTextBox
    {
        private class Picture
        {
            public string Key;
            public PictureBox Box;
        }

        private readonly Dictionary<char, Picture> pictures = new Dictionary<char, Picture>();

        public MyExtRichTextBox()
        {
            VScroll += (s, e) => Place();
            HScroll += (s, e) => Place();
        }

        public override string Text
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (char c in base.Text)
                    if (!pictures.ContainsKey(c)) text.Append(c);
                return text.ToString();
            }
            set
            {
                // The base skips a value equal to Text, which leaves the marks out: without this
                // Clear kept a box that held images alone.
                if (value == Text && Text != base.Text) base.Text = null;
                base.Text = value;
            }
        }

        /// <summary>The length with the marks, as the caret and the selection count (Mono's counts Text).</summary>
        public override int TextLength
        {
            get { return base.Text.Length; }
        }

        /// <summary>Puts the image at the caret, in place of the selection, under the key.</summary>
        public void AddImage(string key, Image image)
        {
            string raw = base.Text;
            char mark = '\uE000';
            while (pictures.ContainsKey(mark) || raw.IndexOf(mark) >= 0) mark++;
            PictureBox box = new PictureBox();
            box.SizeMode = PictureBoxSizeMode.Zoom;
            box.BackColor = BackColor;
            box.Image = image;
            Controls.Add(box);
            pictures.Add(mark, new Picture { Key = key, Box = box });
            SelectedText = mark.ToString();
        }

        public string GetImageInfo()
        {
            StringBuilder info = new StringBuilder();
            string raw = base.Text;
            // the text goes out with its end trimmed: images after that end stand right after it
            int end = Text.TrimEnd(null).Length, images = 0;
            Picture p;
            for (int i = 0; i < raw.Length; i++)
                if (pictures.TryGetValue(raw[i], out p)) info.Append(Math.Min(i, end + images++)).Append(',').Append(p.Key).Append(';');
            return info.ToString();
        }

        /// <summary>The keys of the images in the text, each once.</summary>
        public List<string> GetExistImageMD5s()
        {
            List<string> keys = new List<string>();
            foreach (Picture p in pictures.Values)
                if (!keys.Contains(p.Key)) keys.Add(p.Key);
            return keys;
        }

        public Image GetImage(string key)
        {
            foreach (Picture p in pictures.Values)
                if (p.Key == key) return p.Box.Image;
            return null;
        }

        /// <summary>Shows the image in place of every image held under the key md5.</summary>
        public void UpdateImage(string md5, Image image)
        {
            foreach (Picture p in pictures.Values)
                if (p.Key == md5) p.Box.Image = image;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            string raw = base.Text;
            foreach (char mark in new List<char>(pictures.Keys))
                if (raw.IndexOf(mark) < 0)
                {
                    pictures[mark].Box.Dispose();
                    pictures.Remove(mark);
                }
            Place();
            base.OnTextChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Place();
        }

        /// <summary>Lays each image over its mark, scaled into the mark's character cell.</summary>
        private void Place()
        {
            string raw = base.Text;
            for (int i = 0; i < raw.Length; i++)
            {
                Picture p;
                if (!pictures.TryGetValue(raw[i], out p)) continue;
                Point at = GetPositionFromCharIndex(i);
                Point next = i + 1 < raw.Length ? GetPositionFromCharIndex(i + 1) : Point.Empty;
                int width = next.Y == at.Y && next.X > at.X ? next.X - at.X : TextRenderer.MeasureText(raw[i].ToString(), Font).Width;
                int below = GetFirstCharIndexFromLine(GetLineFromCharIndex(i) + 1);
                int height = below > i ? GetPositionFromCharIndex(below).Y - at.Y : Font.Height;
                p.Box.Bounds = new Rectangle(at.X, at.Y, Math.Max(4, width), Math.Max(4, height));
            }
        }
    }
}
