/*
 * Windows Forms control for one file transfer in a chat window. The constructor chosen sets the
 * mode: sending over P2P with an offline fallback, either side of a P2P transfer, or downloading
 * an offline file. Progress from the P2P or offline client is moved onto the UI thread through UI,
 * and the control's own events are raised the same way through OnEvent. A sender starts when
 * RequestNATIntroduction is called, and a receiver starts when the user clicks the receive link.
 * CancelTransmit stops whichever client is active and drops it.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Daldanix.FileTransmit
{
    /// <summary>
    /// 聊天窗口中的一个文件传输：文件名、大小、进度、接收/离线发送/取消。
    /// 发送方与接收方经 P2P 传输；发送方可改为离线发送（上传到离线文件服务器），接收方再从服务器下载。
    /// 事件在界面线程上触发（控件句柄已创建时）。
    /// </summary>
    public partial class FileTransmitV1 : UserControl
    {
        public TFileInfo TFileInfo;

        /// <summary>
        /// Only one of p2p and offline is in use at a time; the offline link cancels P2P before it
        /// creates the offline client.
        /// </summary>
        P2PFileTransmitBaseV1 p2p = null;
        OfflineFileClientV1 offline = null;
        string offlineIP;
        int offlinePort;

        /// <summary>
        /// 本地用户取消（或拒绝）传输
        /// </summary>
        public event TransmitEventHandler TransmitCancel;
        /// <summary>
        /// 已在 P2P 服务器注册，e.ServerID 为本机主机ID
        /// </summary>
        public event TransmitEventHandler ServerRegistered;
        public event TransmitEventHandler Transmitted;
        /// <summary>
        /// 发送方改为离线发送
        /// </summary>
        public event TransmitEventHandler OfflineFile;
        /// <summary>
        /// 离线文件已上传到服务器
        /// </summary>
        public event TransmitEventHandler OfflineFileTransmited;

        /// <summary>
        /// 发送文件
        /// </summary>
        public FileTransmitV1(string fileName, string md5, string offlineIP, string p2pIP, int offlinePort, int p2pPort)
        {
            InitializeComponent();
            FileInfo info = new FileInfo(fileName);
            TFileInfo = new TFileInfo(md5, info.Extension);
            TFileInfo.fullName = info.FullName;
            TFileInfo.Name = info.Name;
            TFileInfo.Length = info.Length;
            TFileInfo.IsSend = true;
            this.offlineIP = offlineIP;
            this.offlinePort = offlinePort;
            IniP2P(new P2PFileTransmitBaseV1(TFileInfo, p2pIP, p2pPort, true));
            linkLabelOffline.Visible = true;
            ShowFile("等待对方接收...");
        }

        /// <summary>
        /// 经 P2P 传输文件，isServer 为应答的一方（接收方）
        /// </summary>
        public FileTransmitV1(TFileInfo tFileInfo, string p2pIP, int p2pPort, bool isServer)
        {
            InitializeComponent();
            TFileInfo = tFileInfo;
            if (isServer)
                TFileInfo.fullName = Path.GetFullPath(Path.Combine("ReceivedFile", Path.GetFileName(TFileInfo.Name)));
            // The responding side is not the sender, so IsSend is the inverse of isServer.
            IniP2P(new P2PFileTransmitBaseV1(TFileInfo, p2pIP, p2pPort, !isServer));
            linkLabelRec.Visible = isServer;
            ShowFile(isServer ? "对方发送文件，请接收" : "等待对方接收...");
        }

        /// <summary>
        /// 从离线文件服务器接收文件
        /// </summary>
        public FileTransmitV1(TFileInfo tFileInfo, string offlineIP, int offlinePort)
        {
            InitializeComponent();
            TFileInfo = tFileInfo;
            TFileInfo.fullName = Path.GetFullPath(Path.Combine("ReceivedFile", Path.GetFileName(TFileInfo.Name)));
            this.offlineIP = offlineIP;
            this.offlinePort = offlinePort;
            linkLabelRec.Visible = true;
            ShowFile("对方发送离线文件，请接收");
        }

        private void ShowFile(string state)
        {
            TFileInfo.LengthStr = GetSizeStr(TFileInfo.Length);
            labelName.Text = TFileInfo.Name + " (" + TFileInfo.LengthStr + ")";
            labelState.Text = state;
        }

        private static string GetSizeStr(long length)
        {
            // Thresholds are powers of 1024. 1536 bytes gives "1.5KB", and 1048576 gives "1MB"
            // because the "0.#" format drops a trailing zero; gigabytes keep two decimals.
            if (length < 1024)
                return length + "B";
            if (length < 1024 * 1024)
                return (length / 1024.0).ToString("0.#") + "KB";
            if (length < 1024 * 1024 * 1024)
                return (length / 1024.0 / 1024).ToString("0.#") + "MB";
            return (length / 1024.0 / 1024 / 1024).ToString("0.##") + "GB";
        }

        private void IniP2P(P2PFileTransmitBaseV1 p)
        {
            p2p = p;
            p.ServerRegistered += (s, e) => OnEvent(ServerRegistered, e.ServerID);
            p.Connected += (s, e) => UI(() => labelState.Text = p.ConnectionType == IMLibrary.Net.Enum.ConnectionType.UdpDirect ? "已建立UDP直接！" : "已建立UDP中转连接！");
            p.Transmitting += (s, e) => UI(ShowProgress);
            p.Transmitted += (s, e) => { UI(ShowProgress); OnEvent(Transmitted, 0); };
        }

        private void IniOffline(OfflineFileClientV1 o)
        {
            offline = o;
            o.Transmitting += (s, e) => UI(ShowProgress);
            o.ElseTransmiting += (s, e) => UI(() => labelState.Text = "其他用户正在发送该文件");
            o.Transmitted += (s, e) =>
            {
                UI(ShowProgress);
                // Only an upload raises OfflineFileTransmited, and both directions then raise
                // Transmitted.
                if (o.IsSend)
                    OnEvent(OfflineFileTransmited, 0);
                OnEvent(Transmitted, 0);
            };
            o.Start();
        }

        private void ShowProgress()
        {
            // Uses integer math on longs, capped at 100 to match the ProgressBar's default
            // Maximum, so 512 of 2048 bytes shows 25. For a zero-length file the bar is left as it
            // is, which avoids dividing by zero.
            if (TFileInfo.Length > 0)
                progressBar1.Value = (int)Math.Min(100, TFileInfo.CurrLength * 100 / TFileInfo.Length);
        }

        /// <summary>
        /// 在界面线程上执行（句柄未创建时直接执行）
        /// </summary>
        private void UI(MethodInvoker m)
        {
            // Before the handle exists the call cannot be marshalled, so the delegate runs on the
            // calling thread. After disposal the update is dropped. BeginInvoke does not wait, so
            // worker threads are not blocked by the UI.
            if (IsHandleCreated && InvokeRequired)
            {
                if (!IsDisposed)
                    BeginInvoke(m);
            }
            else
                m();
        }

        private void OnEvent(TransmitEventHandler handler, long serverID)
        {
            if (handler == null)
                return;
            // The arguments are built on the raising thread and the handler is read once, so a
            // subscriber added after this call misses this occurrence.
            fileTransmitEvnetArgs e = new fileTransmitEvnetArgs(TFileInfo);
            e.ServerID = serverID;
            UI(() => handler(this, e));
        }

        /// <summary>
        /// 请求 P2P 服务器介绍对方主机；发送方此时才注册，接收方在接收后
        /// </summary>
        public void RequestNATIntroduction(long hostID)
        {
            P2PFileTransmitBaseV1 p = p2p;
            // Returns if the transfer was cancelled, or if this is a receiving side that has not
            // started its server yet.
            if (p == null || (!p.IsStartServer && !p.IsSend))
                return;
            if (!p.IsStartServer)
                p.Start();
            p.RequestNATIntroduction(hostID);
        }

        /// <summary>
        /// 取消传输（不触发 TransmitCancel）
        /// </summary>
        public void CancelTransmit()
        {
            if (p2p != null)
            {
                p2p.CancelTransmit();
                // Nulling the fields makes a second call a no-op and makes RequestNATIntroduction
                // ignore later requests; Dispose in the designer part also calls this.
                p2p = null;
            }
            if (offline != null)
            {
                offline.CancelTransmit();
                offline = null;
            }
        }

        private void linkLabelRec_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelRec.Visible = false;
            labelState.Text = "正在连接...";
            // p2p is null after the offline-receive constructor, so in that case the click starts
            // a download from the offline server.
            if (p2p != null)
                p2p.StartFileTransmit(true);
            else
                IniOffline(new OfflineFileClientV1(TFileInfo, offlineIP, offlinePort, false));
        }

        private void linkLabelOffline_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelOffline.Visible = false;
            labelState.Text = "正在发送离线文件...";
            // P2P is stopped first. CancelTransmit does not raise TransmitCancel, so listeners see
            // OfflineFile instead.
            CancelTransmit();
            OnEvent(OfflineFile, 0);
            // Resetting the count makes the bar restart from zero for the upload.
            TFileInfo.CurrLength = 0;
            IniOffline(new OfflineFileClientV1(TFileInfo, offlineIP, offlinePort, true));
        }

        private void linkLabelCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CancelTransmit();
            OnEvent(TransmitCancel, 0);
        }
    }
}
