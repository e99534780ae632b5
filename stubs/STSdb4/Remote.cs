// Stand-in for STSdb4's remote engine server (part of the STSdb4 stand-in, see Database.cs): serves
// one engine over TCP. Each request is an object[] { command, table, key, value }, each answer an
// object[] { result }, both length-prefixed and written by BinaryFormatter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using STSdb4.Database;

namespace STSdb4.Remote
{
    public class StorageEngineServer
    {
        readonly Engine engine;
        readonly TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();

        internal StorageEngineServer(Engine engine, int port)
        {
            this.engine = engine;
            listener = new TcpListener(IPAddress.Any, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
                foreach (var client in clients) client.Close();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                while (true)
                    Write(stream, new[] { engine.Run(Read(stream)) });
            }
            catch (Exception) { }
            client.Close();
            lock (clients) clients.Remove(client);
        }

        internal static void Write(Stream stream, object[] message)
        {
            var data = new MemoryStream();
            new BinaryFormatter().Serialize(data, message);
            var w = new BinaryWriter(stream);
            w.Write((int)data.Length);
            w.Write(data.ToArray());
            w.Flush();
        }

        internal static object[] Read(Stream stream)
        {
            var r = new BinaryReader(stream);
            return (object[])new BinaryFormatter().Deserialize(new MemoryStream(r.ReadBytes(r.ReadInt32())));
        }
    }
}
