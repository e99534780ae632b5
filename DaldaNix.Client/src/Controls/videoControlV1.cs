/*
 * Wraps an AVComponent in a user control that shows local and remote video and passes its events
 * on to the hosting form. The constructor creates the component, subscribes to its registration
 * and connection events, then binds it to the two picture boxes. The receive link is shown only
 * when isServer is true. A server registration is re-raised as ServerRegistered carrying the host
 * ID, and the cancel link stops the session before raising Cancel. RequestNATIntroduction starts
 * the component first when it is not yet running.
 */
using System;
using System.Windows.Forms;
using Daldanix.Enum;
using P;
using IMLibrary.AV;

namespace DaldaNix.Controls
{
    public partial class videoControlV1 : UserControl
    {
        AVComponent AVComponent = null;

        public videoControlV1(string serverIP,int port, bool isServer = false)
        {
            InitializeComponent();

            AVComponent = new AVComponent(serverIP, port, isServer);

            AVComponent.ServerRegistered += (s, e) =>
            {
                OnServerRegistered(e.ServerID);
            };

            //P2P建立连接成功
            AVComponent.Connected += (s, e) =>
            {
                // Any other connection type leaves the label at its waiting text.
                if (AVComponent.ConnectionType == IMLibrary.Net.Enum.ConnectionType.UdpDirect)
                    label1.Text = "已建立UDP直接！";
                else if (AVComponent.ConnectionType == IMLibrary.Net.Enum.ConnectionType.UdpRelay)
                    label1.Text = "已建立UDP中转连接！";
            };

            AVComponent.iniAV(picLocal, picRemote);

            if (!isServer) linkLabelRec.Visible = false;
            else linkLabelRec.Visible = true;
        }

        public delegate void EventHandler(object sender, AVMsg e);

        public event EventHandler ServerRegistered;

        private void OnServerRegistered(long hostID)
        {
            // With no subscribers, no AVMsg is built and the host ID is dropped.
            if (ServerRegistered != null)
            {
                AVMsg msg = new AVMsg(OprationType.ServerRegistered);
                msg.RemoteHostID=hostID;
                this.ServerRegistered(this, msg);
            }
        }


        public event EventHandler Cancel;

        private void OnCancel()
        {
            if (Cancel != null)
            {
                AVMsg msg = new AVMsg(OprationType.Cancel);
                this.Cancel(this, msg);
            }
        }

        private void linkLabelCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The session is cancelled before subscribers learn of it through Cancel.
            CancelVideo();

            this.OnCancel();
        }

        private void linkLabelRec_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelRec.Visible = false;

            AVComponent.Start ();
        }

        #region 公共函数

        /// <summary>
        /// 请求穿透
        /// </summary>
        public void RequestNATIntroduction(long hostID)
        {
            // Start is called only when IsStartServer is false.
            if (!AVComponent.IsStartServer)
                AVComponent.Start();

            AVComponent.RequestNATIntroduction(hostID);
        }

        /// <summary>
        /// 取消视频
        /// </summary>
        public void CancelVideo()
        {
            AVComponent.CancelAV();
        }

        #endregion
    }
}
