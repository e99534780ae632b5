/*
 * Hosts the offline-message database: a file-backed STSdb engine served over the network on a port
 * that defaults to 2005, the same default OfflineMessageClient connects to. Start opens the file
 * and the server only when they are not already open. Stop shuts the server down first, then
 * commits and closes the engine, and nulls both so Start can reopen them.
 */
using STSdb4.Database;
using STSdb4.Remote;

namespace Daldanix.Server
{
    /// <summary>
    /// 2016-8-11
    /// 离线消息服务器
    /// </summary>
    public class OfflineMessageServer
    {
        int Port = 2005;
        IStorageEngine engine = null;
        StorageEngineServer server = null;
        public OfflineMessageServer(int port = 2005)
        {
            Port = port;
        }

        public void Start()
        {
            if (engine == null)
                engine = STSdb.FromFile("OfflineMessages.stsdb4");
            if (server == null)
                server = STSdb.CreateServer(engine, Port);
            server.Start();
        }

        public void Stop()
        {
            if (server!=null)
            {
                server.Stop();
                server = null;
            }
            if (engine != null)
            {
                engine.Commit();
                engine.Close();
                engine = null;
            }
        }
    }
}
