using System;
using System.Drawing;

namespace IMLibrary.Controls.EmotionPanel
{
    /// <summary>
    /// One face of an EmotionContainer: its image, with the text shown as its tool tip.
    /// </summary>
    public class EmotionItem
    {
        public EmotionItem(string key, string text, Image image)
        {
            Text = text;
            Image = image;
        }

        internal string Text { get; private set; }

        public Image Image { get; set; }
    }

    public class EmotionItemMouseClickEventArgs : EventArgs
    {
        internal EmotionItemMouseClickEventArgs(EmotionItem item)
        {
            Item = item;
        }

        public EmotionItem Item { get; private set; }
    }

    public delegate void EmotionItemMouseEventHandler(object sender, EmotionItemMouseClickEventArgs e);
}
