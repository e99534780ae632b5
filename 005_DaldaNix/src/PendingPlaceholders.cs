// compile-only placeholders until issue 13 lands; to be deleted
using System;
using System.Windows.Forms;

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
