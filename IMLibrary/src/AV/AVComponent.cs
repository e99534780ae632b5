using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Camera;
using IMLibrary.NetClient;

namespace IMLibrary.AV
{
    /// <summary>
    /// 视频对话：开始后摄像头的画面显示在本地图片框并经 P2P 连接发给对方，对方的画面显示在远程图片框。
    /// 上一幅画面对方尚未收到时不发新的。事件在界面线程上触发（图片框句柄已创建时）。
    /// </summary>
    public class AVComponent
    {
        /// <summary>
        /// 发送的画面大小，取画面的间隔（毫秒）
        /// </summary>
        const int FrameWidth = 320, FrameHeight = 240, FrameTime = 200;

        readonly P2PClientV1 p2p;
        readonly VideoCamera camera = new VideoCamera();
        System.Threading.Timer timer = null;
        PictureBox local, remote;

        public AVComponent(string serverIP, int port, bool isServer)
        {
            p2p = new P2PClientV1(serverIP, port, isServer);
            // Events are passed through UI, so handlers run on the interface thread once the local
            // picture box has a handle; before that they run on the network thread.
            p2p.ServerRegistered += (s, e) => UI(() => { if (ServerRegistered != null) ServerRegistered(this, e); });
            p2p.Connected += (s, e) => UI(() => { if (Connected != null) Connected(this, e); });
            p2p.RecivedData += (s, e) =>
            {
                // Decoding happens here on the receive thread, so the interface thread only swaps
                // images. A payload that is not an image makes FromStream throw, and the listen
                // loop catches and prints that.
                Image frame = Decode(e.Data);
                UI(() => Show(remote, frame));
            };
        }

        /// <summary>
        /// 已在 P2P 服务器注册，e.ServerID 为本机主机ID
        /// </summary>
        public event EventHandler<UDPEventArgs> ServerRegistered;

        /// <summary>
        /// 已与对方建立连接（直连或中转）
        /// </summary>
        public event EventHandler<UDPEventArgs> Connected;

        public IMLibrary.Net.Enum.ConnectionType ConnectionType
        {
            get { return p2p.ConnectionType; }
        }

        public bool IsStartServer
        {
            get { return p2p.IsStartServer; }
        }

        /// <summary>
        /// 本地画面与对方画面的图片框
        /// </summary>
        public void iniAV(PictureBox local, PictureBox remote)
        {
            this.local = local;
            this.remote = remote;
        }

        /// <summary>
        /// 向 P2P 服务器注册并打开摄像头
        /// </summary>
        public void Start()
        {
            p2p.Start();
            if (timer == null)
                timer = new System.Threading.Timer(SendFrame, null, 0, FrameTime);
        }

        public void RequestNATIntroduction(long hostID)
        {
            p2p.RequestNATIntroduction(hostID);
        }

        public void CancelAV()
        {
            if (timer != null)
                timer.Dispose();
            p2p.Stop();
        }

        void SendFrame(object state)
        {
            // A frame is grabbed every FrameTime (200 ms, 5 per second) even while sending is
            // paused, so the local preview keeps moving.
            using (Bitmap frame = camera.Grab(FrameWidth, FrameHeight))
            {
                // Stop-and-wait: frames taken while the previous one is still unacknowledged are
                // not sent, only previewed.
                if (!p2p.IsSending)
                {
                    MemoryStream ms = new MemoryStream();
                    frame.Save(ms, ImageFormat.Jpeg);
                    p2p.SendConnectData(ms.ToArray());
                }
                // Scaled copy made before the using block disposes frame; the box then owns it.
                // Requires iniAV before Start, since local is read here.
                Bitmap small = new Bitmap(frame, local.Size);
                UI(() => Show(local, small));
            }
        }

        /// <summary>
        /// 收到的 JPEG 画面（复制为 Bitmap：Mono 的图片框不画从流读出的 JPEG）
        /// </summary>
        public static Image Decode(byte[] data)
        {
            // The copy keeps nothing tied to the stream.
            using (Image jpeg = Image.FromStream(new MemoryStream(data)))
                return new Bitmap(jpeg);
        }

        /// <summary>
        /// 图片框换上新画面，旧画面释放
        /// </summary>
        public static void Show(PictureBox box, Image image)
        {
            // Replace first, then dispose, so the box never holds a disposed image.
            Image old = box.Image;
            box.Image = image;
            if (old != null)
                old.Dispose();
        }

        /// <summary>
        /// 在界面线程上执行（句柄未创建时直接执行）
        /// </summary>
        void UI(MethodInvoker m)
        {
            // Runs inline when there is no handle or when already on the interface thread; a
            // disposed local drops the call.
            if (local != null && local.IsHandleCreated && local.InvokeRequired)
            {
                if (!local.IsDisposed)
                    local.BeginInvoke(m);
            }
            else
                m();
        }
    }
}
