// compile-only placeholders until issue 13 lands; to be deleted
using System;
using System.Windows.Forms;

namespace IMLibrary.AV
{
    public class AVComponent
    {
        public AVComponent(string serverIP, int port, bool isServer) { }
        public event Daldanix.FileTransmit.TransmitEventHandler ServerRegistered;
        public event EventHandler Connected;
        public IMLibrary.Net.Enum.ConnectionType ConnectionType { get; set; }
        public bool IsStartServer { get; set; }
        public void iniAV(PictureBox local, PictureBox remote) { }
        public void Start() { }
        public void RequestNATIntroduction(long serverID) { }
        public void CancelAV() { }
    }
}

namespace DaldaNix.Controls
{
    public class RemoteHelpControlV1 : UserControl
    {
        public delegate void EventHandler(object sender, P.RemoteHelp e);
        public RemoteHelpControlV1(string serverIP, int port, bool isServer) { }
        public event EventHandler ServerRegistered, Cancel;
        public void CancelRemoteHelp() { }
        public void setRemoteHostIDandScreen(string caption, long remoteHostID, int width, int height) { }
    }
}
