/*
 * Starts the server. It opens the database and seeds the user and room ID pools, then starts each
 * network service in turn on ports read from app settings and waits. Ctrl+C or a line on the
 * console releases the wait, and the services stop in the reverse of their start order.
 */
using System;
using System.Configuration;
using System.Threading;

namespace Daldanix.Server
{
    /// <summary>
    /// 服务器程序：按顺序启动各服务，Ctrl+C 或回车后倒序停止
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            // Every port and ID-range setting is parsed as an int; the ID ranges are then cast to
            // uint.
            Func<string, int> setting = key => int.Parse(settings[key]);

            // The database is opened before any server starts, so the schema exists on the first
            // run.
            DBAccess.Open(settings["DBFile"]);

            var offlineMessageServer = new OfflineMessageServer(setting("OfflineMessagePort"));
            offlineMessageServer.Start();
            Console.WriteLine("OfflineMessageServer: " + setting("OfflineMessagePort"));

            // 号码池为空时写入号码段；不空时把取出的号码放回
            uint id = CacheRegisterUser.GetUnusedID();
            // GetUnusedID gives 0 for an empty pool, which then gets the configured range. A
            // nonzero ID was taken out only to test the pool, and writing it back as a one-number
            // range returns it.
            if (id == 0) CacheRegisterUser.WriteNumber((uint)setting("UserIDStart"), (uint)setting("UserIDEnd"));
            else CacheRegisterUser.WriteNumber(id, id);
            id = CacheCreateRoom.GetUnusedID();
            if (id == 0) CacheCreateRoom.WriteNumber((uint)setting("RoomIDStart"), (uint)setting("RoomIDEnd"));
            else CacheCreateRoom.WriteNumber(id, id);

            var router = new RouterServer(setting("RouterPort")) { OfflineMessagePort = setting("OfflineMessagePort") };
            router.Start();
            Console.WriteLine("RouterServer: " + setting("RouterPort"));

            var agent = new AgentServer(settings["RouterIP"], setting("RouterPort"), settings["ServerID"], setting("AgentPort")) { OfflineMessagePort = setting("OfflineMessagePort") };
            agent.Start();
            Console.WriteLine("AgentServer: " + setting("AgentPort"));

            var register = new RegisterUserServer();
            register.Start(setting("RegisterPort"));
            Console.WriteLine("RegisterUserServer: " + setting("RegisterPort"));

            var offlineFile = new OfflineFileServer(setting("OfflineFilePort"));
            offlineFile.Start();
            Console.WriteLine("OfflineFileServer: " + setting("OfflineFilePort"));

            var image = new ImageServer(setting("ImagePort"));
            image.Start();
            Console.WriteLine("ImageServer: " + setting("ImagePort"));

            var p2p = new P2PServer(setting("P2PPort"));
            p2p.Start();
            Console.WriteLine("P2PServer: " + setting("P2PPort"));

            var stop = new ManualResetEvent(false);
            // Cancelling the event keeps the process alive, so the stop sequence below still runs.
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            // This is a background thread, so it never holds the process open. A null line,
            // meaning closed input, does not trigger a stop.
            new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();

            p2p.Stop();
            image.Stop();
            offlineFile.Stop();
            register.Stop();
            agent.Stop();
            router.Stop();
            offlineMessageServer.Stop();
            Console.WriteLine("stopped");
        }
    }
}
