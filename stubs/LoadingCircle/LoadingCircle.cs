// Stand-in for MRG.Controls.UI.LoadingCircle, an outside WinForms control that no package
// registry serves. Only the members the client sets: a ring of NumberSpoke spokes from
// InnerCircleRadius to OuterCircleRadius, SpokeThickness wide, in shades of Color; while
// Active, the dark spoke moves on every RotationSpeed milliseconds.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
    public class LoadingCircle : Control
    {
        public enum StylePresets { MacOSX }

        private readonly Timer timer = new Timer();
        private int step;
        private StylePresets stylePreset;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            Color = Color.DarkGray;
            StylePreset = StylePresets.MacOSX;
            timer.Tick += (s, e) =>
            {
                step = (step + 1) % Math.Max(1, NumberSpoke);
                Invalidate();
            };
        }

        public Color Color { get; set; }

        public int InnerCircleRadius { get; set; }

        public int OuterCircleRadius { get; set; }

        public int NumberSpoke { get; set; }

        public int SpokeThickness { get; set; }

        public int RotationSpeed
        {
            get { return timer.Interval; }
            set { timer.Interval = Math.Max(1, value); }
        }

        public bool Active
        {
            get { return timer.Enabled; }
            set { timer.Enabled = value; Invalidate(); }
        }

        /// <summary>Sets the spoke count, sizes and speed of the named look.</summary>
        public StylePresets StylePreset
        {
            get { return stylePreset; }
            set
            {
                stylePreset = value;
                NumberSpoke = 12;
                SpokeThickness = 2;
                InnerCircleRadius = 5;
                OuterCircleRadius = 11;
                RotationSpeed = 100;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (NumberSpoke <= 0) return;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PointF centre = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < NumberSpoke; i++)
            {
                double angle = 2 * Math.PI * i / NumberSpoke;
                int age = (step - i + NumberSpoke) % NumberSpoke;
                int alpha = Active ? 255 - 200 * age / NumberSpoke : 60;
                using (Pen pen = new Pen(Color.FromArgb(alpha, Color), SpokeThickness))
                {
                    pen.StartCap = pen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(pen,
                        centre.X + (float)(Math.Cos(angle) * InnerCircleRadius), centre.Y + (float)(Math.Sin(angle) * InnerCircleRadius),
                        centre.X + (float)(Math.Cos(angle) * OuterCircleRadius), centre.Y + (float)(Math.Sin(angle) * OuterCircleRadius));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
