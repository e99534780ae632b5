// Stand-in for a video camera (a device these machines lack), used by IMLibrary.AV.AVComponent.
// Each Grab returns a frame computed from the time: a colour that turns, a ball that circles
// once every two seconds and the clock time with the milliseconds, so that frames taken one
// after the other differ.
using System;
using System.Drawing;

namespace Camera
{
    public class VideoCamera
    {
        public Bitmap Grab(int width, int height)
        {
            DateTime now = DateTime.Now;
            double t = (now - now.Date).TotalMilliseconds / 1000;
            Bitmap frame = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(frame))
            using (Font font = new Font(FontFamily.GenericSansSerif, height / 10f))
            {
                int hue = (int)(t * 20) % 256;
                g.Clear(Color.FromArgb(hue, 128, 255 - hue));
                double a = t * Math.PI;
                int r = height / 6;
                g.FillEllipse(Brushes.White, (float)(width / 2 + Math.Cos(a) * width / 3 - r), (float)(height / 2 + Math.Sin(a) * height / 3 - r), 2 * r, 2 * r);
                g.DrawString(now.ToString("HH:mm:ss.fff"), font, Brushes.Black, 4, 4);
            }
            return frame;
        }
    }
}
