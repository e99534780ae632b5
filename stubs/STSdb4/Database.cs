// Stand-in for the STSdb4 embedded database (no registry serves it). Only the members the server
// calls: named tables in key order, kept in one file per engine; Commit writes every table to the
// file, so what was not committed is gone after a restart. Values are kept as XML (public
// properties), keys as they are; FromNetwork gives an engine whose table calls run on a remote
// StorageEngineServer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using STSdb4.Remote;

namespace STSdb4.Database
{
    public static class STSdb
    {
        public static IStorageEngine FromFile(string fileName)
        {
            return new FileEngine(fileName);
        }

        public static IStorageEngine FromNetwork(string host, int port)
        {
            return new RemoteEngine(host, port);
        }

        public static StorageEngineServer CreateServer(IStorageEngine engine, int port)
        {
            return new StorageEngineServer((Engine)engine, port);
        }
    }

    public interface IStorageEngine : IDisposable
    {
        ITable<TKey, TValue> OpenXTable<TKey, TValue>(string name);
        void Commit();
        void Close();
    }

    public interface ITable<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        TValue this[TKey key] { get; set; }
        bool Exists(TKey key);
        void Delete(TKey key);
        void Clear();
    }

    /// <summary>Every table call is one object[] { command, table, key, value } run by Run.</summary>
    abstract class Engine : IStorageEngine
    {
        internal abstract object Run(object[] call);

        public ITable<TKey, TValue> OpenXTable<TKey, TValue>(string name)
        {
            return new XTable<TKey, TValue>(this, name);
        }

        public void Commit()
        {
            Run(new object[] { "Commit" });
        }

        public abstract void Close();

        public void Dispose()
        {
            Close();
        }
    }

    class XTable<TKey, TValue> : ITable<TKey, TValue>
    {
        static readonly XmlSerializer Xml = new XmlSerializer(typeof(TValue));
        readonly Engine engine;
        readonly string name;

        public XTable(Engine engine, string name)
        {
            this.engine = engine;
            this.name = name;
        }

        object Run(string command, object key = null, string value = null)
        {
            return engine.Run(new object[] { command, name, key, value });
        }

        public TValue this[TKey key]
        {
            get
            {
                var xml = (string)Run("Get", key);
                if (xml == null) throw new KeyNotFoundException(name + ": " + key);
                return (TValue)Xml.Deserialize(new StringReader(xml));
            }
            set
            {
                var w = new StringWriter();
                Xml.Serialize(w, value);
                Run("Set", key, w.ToString());
            }
        }

        public bool Exists(TKey key) { return (bool)Run("Exists", key); }

        public void Delete(TKey key) { Run("Delete", key); }

        public void Clear() { Run("Clear"); }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return ((KeyValuePair<object, string>[])Run("Rows"))
                .Select(r => new KeyValuePair<TKey, TValue>((TKey)r.Key, (TValue)Xml.Deserialize(new StringReader(r.Value))))
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    class FileEngine : Engine
    {
        readonly string fileName;
        Dictionary<string, SortedDictionary<object, string>> tables = new Dictionary<string, SortedDictionary<object, string>>();

        public FileEngine(string fileName)
        {
            this.fileName = fileName;
            if (File.Exists(fileName))
                using (var file = File.OpenRead(fileName))
                    tables = (Dictionary<string, SortedDictionary<object, string>>)new BinaryFormatter().Deserialize(file);
        }

        internal override object Run(object[] call)
        {
            lock (this)
            {
                var command = (string)call[0];
                if (command == "Commit")
                {
                    using (var file = File.Create(fileName + ".tmp"))
                        new BinaryFormatter().Serialize(file, tables);
                    File.Delete(fileName);
                    File.Move(fileName + ".tmp", fileName);
                    return null;
                }
                SortedDictionary<object, string> rows;
                if (!tables.TryGetValue((string)call[1], out rows))
                    tables[(string)call[1]] = rows = new SortedDictionary<object, string>();
                string value;
                switch (command)
                {
                    case "Get": return rows.TryGetValue(call[2], out value) ? value : null;
                    case "Set": rows[call[2]] = (string)call[3]; return null;
                    case "Exists": return rows.ContainsKey(call[2]);
                    case "Delete": rows.Remove(call[2]); return null;
                    case "Clear": rows.Clear(); return null;
                    default: return rows.ToArray();
                }
            }
        }

        public override void Close() { }
    }

    class RemoteEngine : Engine
    {
        readonly TcpClient client;

        public RemoteEngine(string host, int port)
        {
            client = new TcpClient(host, port);
        }

        internal override object Run(object[] call)
        {
            lock (this)
            {
                var stream = client.GetStream();
                StorageEngineServer.Write(stream, call);
                return StorageEngineServer.Read(stream)[0];
            }
        }

        public override void Close()
        {
            client.Close();
        }
    }
}
