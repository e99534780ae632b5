/*
 * Wraps a borderless TextBox and a Label in a control that paints its own white frame and optional
 * icon. The label carries the watermark and lies exactly over the text box; ShowWater shows it
 * only while the box is empty and unfocused and the watermark text is not empty. The box's text,
 * focus and key events are forwarded so callers can treat the control as the text box. OnLayout
 * places the box and label between the frame and the icon, so setting Icon or Multiline triggers a
 * new layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IMLibrary.Controls.ExControls
{
    /// <summary>
    /// A text box inside a bordered frame whose own background may be transparent. While the
    /// box is empty and has no focus it shows WaterText in WaterColor; an Icon sits at the
    /// right. UserID and OldValue are kept for the caller (the row being edited and the text it
    /// started with).
    /// </summary>
    public class TextBoxEx : UserControl
    {
        /// <summary>
        /// Most text properties below pass straight through to this inner box.
        /// </summary>
        private readonly TextBox box = new TextBox();
        private readonly Label water = new Label();
        private Image icon;

        public TextBoxEx()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            // The box has no border, so the frame drawn in OnPaint is the only border.
            box.BorderStyle = BorderStyle.None;
            box.BackColor = Color.White;
            water.BackColor = Color.White;
            water.AutoSize = false;
            water.ForeColor = Color.DarkGray;
            // The label covers the box, so a click on it must move focus into the box by hand.
            water.Click += (s, e) => box.Focus();
            // Raising this control's own TextChanged lets subscribers see edits made in the inner
            // box.
            box.TextChanged += (s, e) => { ShowWater(); OnTextChanged(e); };
            box.GotFocus += (s, e) => ShowWater();
            box.LostFocus += (s, e) => ShowWater();
            // Key events of the inner box are raised again as this control's key events.
            box.KeyDown += (s, e) => OnKeyDown(e);
            box.KeyUp += (s, e) => OnKeyUp(e);
            box.KeyPress += (s, e) => OnKeyPress(e);
            Controls.Add(water);
            Controls.Add(box);
            // Keeps the label above the box, whose bounds it shares.
            water.BringToFront();
        }

        /// <summary>
        /// These attributes put Text back into the property grid and designer serialization for
        /// this UserControl.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        public string WaterText
        {
            get { return water.Text; }
            // Visibility is recalculated at once, so setting an empty watermark hides the label.
            set { water.Text = value; ShowWater(); }
        }

        public Color WaterColor
        {
            get { return water.ForeColor; }
            set { water.ForeColor = value; }
        }

        public Image Icon
        {
            get { return icon; }
            // A new icon changes how much width the box gets, so the layout is redone.
            set { icon = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>Shows the hand cursor over the icon.</summary>
        public bool IconIsButton { get; set; }

        public char IsPasswordChat
        {
            get { return box.PasswordChar; }
            set { box.PasswordChar = value; }
        }

        public bool IsSystemPasswordChar
        {
            get { return box.UseSystemPasswordChar; }
            set { box.UseSystemPasswordChar = value; }
        }

        public string[] Lines
        {
            get { return box.Lines; }
            set { box.Lines = value; }
        }

        public int MaxLength
        {
            get { return box.MaxLength; }
            set { box.MaxLength = value; }
        }

        public bool Multiline
        {
            get { return box.Multiline; }
            // Multiline changes the box's height rule in OnLayout.
            set { box.Multiline = value; PerformLayout(); }
        }

        public bool ReadOnly
        {
            get { return box.ReadOnly; }
            set { box.ReadOnly = value; }
        }

        public ScrollBars ScrollBars
        {
            get { return box.ScrollBars; }
            set { box.ScrollBars = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return box.TextAlign; }
            set { box.TextAlign = value; }
        }

        public bool WordWrap
        {
            get { return box.WordWrap; }
            set { box.WordWrap = value; }
        }

        public string OldValue { get; set; }

        public uint UserID { get; set; }

        private void ShowWater()
        {
            // The label shows only when there is no text, no focus in the box and some watermark
            // text.
            water.Visible = box.Text.Length == 0 && !box.Focused && !string.IsNullOrEmpty(water.Text);
        }

        private Rectangle IconBounds
        {
            get
            {
                // The icon is a square 6 pixels shorter than the control, 3 pixels in from the top
                // and right: height 30 and width 200 give a 24-pixel square at X 173. Without an
                // icon the rectangle has no width.
                int side = icon == null ? 0 : Height - 6;
                return new Rectangle(Width - 3 - side, 3, side, side);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus given to the control is passed on to the inner box.
            box.Focus();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // The box stops 2 pixels before the icon, or 4 pixels before the frame when there is
            // none: with the 173 icon above, the box ends at 171.
            int right = icon == null ? Width - 4 : IconBounds.Left - 2;
            // A multiline box fills the inside with a 4-pixel margin; a single-line box keeps its
            // preferred height and is centred vertically.
            if (box.Multiline)
                box.Bounds = new Rectangle(4, 4, right - 4, Height - 8);
            else
                box.Bounds = new Rectangle(4, (Height - box.PreferredHeight) / 2, right - 4, box.PreferredHeight);
            // The watermark label takes the box's bounds, so its text appears where typed text
            // would.
            water.Bounds = box.Bounds;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width - 1 and Height - 1 keep the right and bottom frame lines inside the control.
            Rectangle frame = new Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.FillRectangle(Brushes.White, frame);
            e.Graphics.DrawRectangle(Pens.Silver, frame);
            if (icon != null) e.Graphics.DrawImage(icon, IconBounds);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The hand shows only when IconIsButton is set, an icon exists and the pointer is
            // inside its rectangle.
            Cursor = IconIsButton && icon != null && IconBounds.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
        }
    }
}
