// compile-only placeholders until issues 12/13 land; to be deleted
using System;
using System.Windows.Forms;

namespace Daldanix.FileTransmit
{
    public class FileTransmitV1 : UserControl
    {
        public FileTransmitV1(string fileName, string md5, string offlineIP, string p2pIP, int offlinePort, int p2pPort) { }
        public FileTransmitV1(TFileInfo fileInfo, string p2pIP, int p2pPort, bool isP2P) { }
        public FileTransmitV1(TFileInfo fileInfo, string offlineIP, int offlinePort) { }
        public TFileInfo TFileInfo;
        public event TransmitEventHandler TransmitCancel, ServerRegistered, Transmitted, OfflineFile, OfflineFileTransmited;
        public void CancelTransmit() { }
        public void RequestNATIntroduction(long serverID) { }
    }

    public class ImageClientV1 : IDisposable
    {
        public ImageClientV1(TFileInfo fileInfo, string serverIP, int port, bool isSend, bool tcp) { }
        public event TransmitEventHandler Transmitted;
        public void Dispose() { }
    }
}

namespace IMLibrary.Net.Enum
{
    public enum ConnectionType { UdpDirect, UdpRelay }
}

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
