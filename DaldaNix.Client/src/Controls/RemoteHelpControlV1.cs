/*
 * Runs one side of a remote-assistance session over a P2PClientV1 link. The helper (isServer)
 * starts the link when the user clicks accept, then reports its host ID and screen size through
 * ServerRegistered. setRemoteHostIDandScreen takes such an ID and size, scales its own frames to
 * fit, and asks for a NAT introduction. After Connected, the helped side sends a JPEG of its
 * primary screen every ScreenTime ms. The helper shows each frame and sends back mouse and key
 * orders, which the helped side replays. P2P callbacks reach the controls through UI.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Daldanix.Enum;
using DesktopInput;
using IMLibrary.AV;
using IMLibrary.BinaryPacket;
using IMLibrary.NetClient;

namespace DaldaNix.Controls
{
    /// <summary>
    /// 远程协助：请求的一方（被协助方）的屏幕经 P2P 连接发给接受的一方（isServer，协助方）并显示在那里；
    /// 协助方在画面上的鼠标和按键作为 RemoteDesketOrder 发回，在被协助方执行。
    /// 协助方接受后注册，ServerRegistered 带上它的主机ID和屏幕大小；被协助方由 setRemoteHostIDandScreen 连接它。
    /// </summary>
    public partial class RemoteHelpControlV1 : UserControl
    {
        /// <summary>
        /// 取屏幕的间隔（毫秒）
        /// </summary>
        const int ScreenTime = 300;

        readonly P2PClientV1 p2p;
        System.Threading.Timer timer = null;
        /// <summary>
        /// The primary screen bounds are read once. screen.X and screen.Y offset both the captured
        /// area and the replayed cursor positions.
        /// </summary>
        Rectangle screen = Screen.PrimaryScreen.Bounds;
        /// <summary>
        /// 发送的画面与屏幕之比（画面不大于协助方的屏幕）
        /// </summary>
        float scale = 1;

        public RemoteHelpControlV1(string serverIP, int port, bool isServer)
        {
            InitializeComponent();
            p2p = new P2PClientV1(serverIP, port, isServer);
            p2p.ServerRegistered += (s, e) =>
            {
                // Only the helper reports its registration. Its own screen size bounds the frame
                // size the other side will send.
                if (isServer)
                    UI(() => OnEvent(ServerRegistered, new P.RemoteHelp(OprationType.ServerRegistered) { RemoteHostID = e.ServerID, ScreenWidth = screen.Width, ScreenHeight = screen.Height }));
            };
            p2p.Connected += (s, e) =>
            {
                UI(() => labelState.Text = p2p.ConnectionType == IMLibrary.Net.Enum.ConnectionType.UdpDirect ? "已建立UDP直接！" : "已建立UDP中转连接！");
                // Only the helped side starts the capture timer. SendScreen then runs on a
                // thread-pool thread, once at once and then every ScreenTime ms.
                if (!isServer)
                    timer = new System.Threading.Timer(SendScreen, null, 0, ScreenTime);
            };
            p2p.RecivedData += (s, e) =>
            {
                // At the helper, incoming data is an encoded screen frame. At the helped side, it
                // is a serialized RemoteDesketOrder.
                if (isServer)
                {
                    Image image = AVComponent.Decode(e.Data);
                    UI(() => AVComponent.Show(picScreen, image));
                }
                else
                {
                    RemoteDesketOrder order = new RemoteDesketOrder(e.Data);
                    UI(() => Apply(order));
                }
            };
            linkLabelRec.Visible = isServer;
            labelState.Text = isServer ? "对方请求远程协助，请接受" : "等待对方接受...";
        }

        public delegate void EventHandler(object sender, P.RemoteHelp e);

        /// <summary>
        /// 协助方已在 P2P 服务器注册：RemoteHostID 为其主机ID，ScreenWidth、ScreenHeight 为其屏幕大小
        /// </summary>
        public event EventHandler ServerRegistered;

        /// <summary>
        /// 本地用户结束远程协助
        /// </summary>
        public event EventHandler Cancel;

        private void OnEvent(EventHandler handler, P.RemoteHelp e)
        {
            if (handler != null)
                handler(this, e);
        }

        private void linkLabelRec_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelRec.Visible = false;
            labelState.Text = "正在连接...";
            p2p.Start();
        }

        private void linkLabelCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CancelRemoteHelp();
            OnEvent(Cancel, new P.RemoteHelp(OprationType.Cancel));
        }

        /// <summary>
        /// 被协助方：连接协助方 remoteHostID，发给它的画面不大于它的屏幕 width x height
        /// </summary>
        public void setRemoteHostIDandScreen(string caption, long remoteHostID, int width, int height)
        {
            labelCaption.Text = caption;
            labelState.Text = "正在连接...";
            // Example: a 1920x1080 screen sending to a 1366x768 helper gives ratios 0.7115 and
            // 0.7111, so scale is 0.7111 and frames are 1365x768. The outer Math.Min with 1 stops
            // a larger helper screen from enlarging frames.
            scale = Math.Min(1, Math.Min((float)width / screen.Width, (float)height / screen.Height));
            p2p.Start();
            p2p.RequestNATIntroduction(remoteHostID);
        }

        public void CancelRemoteHelp()
        {
            // timer is null on the helper, and on the helped side before Connected.
            if (timer != null)
                timer.Dispose();
            p2p.Stop();
        }

        /// <summary>
        /// 被协助方：取屏幕（画上鼠标），上一幅对方已收到时发出
        /// </summary>
        private void SendScreen(object state)
        {
            // A tick is skipped while the previous frame is still being sent, so frames don't pile
            // up; the next tick tries again.
            if (p2p.IsSending)
                return;
            using (Bitmap shot = new Bitmap(screen.Width, screen.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                {
                    g.CopyFromScreen(screen.Location, Point.Empty, screen.Size);
                    Point cursor = Cursor.Position;
                    // The default arrow is drawn at the pointer's position relative to the screen
                    // origin, so the helper can see where the mouse is.
                    Cursors.Default.Draw(g, new Rectangle(cursor.X - screen.X, cursor.Y - screen.Y, 32, 32));
                }
                // Resizing by scale keeps the frame no larger than the helper's screen.
                using (Bitmap sent = new Bitmap(shot, (int)(screen.Width * scale), (int)(screen.Height * scale)))
                {
                    MemoryStream ms = new MemoryStream();
                    sent.Save(ms, ImageFormat.Jpeg);
                    p2p.SendConnectData(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// 被协助方：执行协助方的鼠标或按键
        /// </summary>
        private void Apply(RemoteDesketOrder order)
        {
            if (order.orderType == RemoteDesketOrder.OrderType.KeyDown || order.orderType == RemoteDesketOrder.OrderType.KeyUp)
                InputDevice.Press(order.orderType + " " + (Keys)order.KeyCode);
            else
            {
                // Order coordinates are in frame pixels, and dividing by scale maps them back to
                // screen pixels. For example, X 683 with scale 0.7111 gives 960, plus screen.X.
                InputDevice.MoveCursor(screen.X + (int)(order.X / scale), screen.Y + (int)(order.Y / scale));
                // Button orders first move the cursor to the point and then press the named mouse
                // action there.
                if (order.orderType != RemoteDesketOrder.OrderType.MouseMove)
                    InputDevice.Press(order.orderType.ToString());
            }
        }

        /// <summary>
        /// 协助方：画面上的一点发给被协助方（画面的坐标）；移动只在上一个命令已送达时发出
        /// </summary>
        private void SendMouse(RemoteDesketOrder.OrderType type, MouseEventArgs e)
        {
            Image image = picScreen.Image;
            // Downs and ups are always sent once a frame is shown. Only moves are dropped while a
            // send is in progress, so clicks are not lost.
            if (image == null || (type == RemoteDesketOrder.OrderType.MouseMove && p2p.IsSending))
                return;
            // picScreen zooms the image by s and centres it. Subtracting the letterbox offset and
            // dividing by s gives frame pixels. For example, a 333x408 box with a 1365x768 frame
            // gives s 0.244, an image about 187 high and a top offset of about 110, so e.Y 204
            // becomes 384.
            float s = Math.Min((float)picScreen.Width / image.Width, (float)picScreen.Height / image.Height);
            RemoteDesketOrder order = new RemoteDesketOrder();
            order.orderType = type;
            order.X = (int)((e.X - (picScreen.Width - image.Width * s) / 2) / s);
            order.Y = (int)((e.Y - (picScreen.Height - image.Height * s) / 2) / s);
            p2p.SendConnectData(order.ToArray());
        }

        private void picScreen_MouseMove(object sender, MouseEventArgs e)
        {
            SendMouse(RemoteDesketOrder.OrderType.MouseMove, e);
        }

        private void picScreen_MouseDown(object sender, MouseEventArgs e)
        {
            // Taking focus lets later keystrokes reach this control's ProcessCmdKey.
            Focus();
            SendMouse(e.Button == MouseButtons.Right ? RemoteDesketOrder.OrderType.MouseRightDown : RemoteDesketOrder.OrderType.MouseLeftDown, e);
        }

        private void picScreen_MouseUp(object sender, MouseEventArgs e)
        {
            SendMouse(e.Button == MouseButtons.Right ? RemoteDesketOrder.OrderType.MouseRightUp : RemoteDesketOrder.OrderType.MouseLeftUp, e);
        }

        /// <summary>
        /// 协助方：画面显示后，本控件内的按键发给被协助方
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (picScreen.Image == null)
                return base.ProcessCmdKey(ref msg, keyData);
            foreach (RemoteDesketOrder.OrderType type in new[] { RemoteDesketOrder.OrderType.KeyDown, RemoteDesketOrder.OrderType.KeyUp })
            {
                RemoteDesketOrder order = new RemoteDesketOrder();
                order.orderType = type;
                // Masking with Keys.KeyCode drops the Shift, Ctrl and Alt bits, so only the bare
                // key code byte is sent. A down and an up are sent back to back for each key.
                order.KeyCode = (byte)(keyData & Keys.KeyCode);
                p2p.SendConnectData(order.ToArray());
            }
            // Returning true marks the key as handled, so it does not act on the local window.
            return true;
        }

        /// <summary>
        /// 在界面线程上执行（句柄未创建时直接执行）
        /// </summary>
        private void UI(MethodInvoker m)
        {
            // Before the handle exists, InvokeRequired cannot be relied on, so the delegate runs
            // on the calling thread. Once the control is disposed, cross-thread calls are dropped.
            if (IsHandleCreated && InvokeRequired)
            {
                if (!IsDisposed)
                    BeginInvoke(m);
            }
            else
                m();
        }
    }
}
