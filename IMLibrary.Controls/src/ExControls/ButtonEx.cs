/*
 * Switches the button's BackgroundImage as the mouse enters, presses, releases and leaves.
 * ShowImage swaps the picture and falls back to NormalImage when the wanted image is null, so
 * setting only NormalImage gives a button that never changes. The over flag lets mouse up choose
 * between the hover and the rest image.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IMLibrary.Controls.ExControls
{
    /// <summary>
    /// Flat button drawn with one of three images: NormalImage at rest, MoveImage while the
    /// mouse is over it and DownImage while it is pressed; the text is drawn over the image.
    /// </summary>
    public class ButtonEx : Button
    {
        private Image normalImage, moveImage, downImage;
        /// <summary>
        /// True while the pointer is inside, so releasing the button shows the hover image only if
        /// the pointer is still over it.
        /// </summary>
        private bool over;

        public ButtonEx()
        {
            FlatStyle = FlatStyle.Flat;
            BackgroundImageLayout = ImageLayout.Stretch;
            // The flat border is hidden by default.
            IsShowBorder = false;
        }

        public Image NormalImage
        {
            get { return normalImage; }
            // NormalImage is shown at once; the other two images only take effect on the next
            // mouse event.
            set { normalImage = value; BackgroundImage = value; }
        }

        public Image MoveImage
        {
            get { return moveImage; }
            set { moveImage = value; }
        }

        public Image DownImage
        {
            get { return downImage; }
            set { downImage = value; }
        }

        public bool IsShowBorder
        {
            get { return FlatAppearance.BorderSize > 0; }
            // Maps to a 1 or 0 pixel flat border; the getter reports true for any positive border
            // size.
            set { FlatAppearance.BorderSize = value ? 1 : 0; }
        }

        private void ShowImage(Image image)
        {
            BackgroundImage = image ?? normalImage;
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            over = true;
            ShowImage(moveImage);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            over = false;
            ShowImage(normalImage);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ShowImage(downImage);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ShowImage(over ? moveImage : normalImage);
            base.OnMouseUp(e);
        }
    }
}
