/*
 * Wraps the P2P_Server base class in this namespace and passes an optional port straight to it.
 */
using IMLibrary.Server;

namespace Daldanix.Server
{
    public class P2PServer : P2P_Server
    {
        public P2PServer(int port)
            : base(port)
        {

        }
        public P2PServer()
            : base()
        {
        }
    }
}
