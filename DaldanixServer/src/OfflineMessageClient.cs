/*
 * Stores and drains per-user offline messages in a remote STSdb engine reached through
 * OpenConnection. Each user has a table named OfflineMessage plus the user ID, keyed by
 * DateTime.Now ticks at save time. GetOfflineMessages returns the whole table and then empties it.
 * Before OpenConnection, or after CloseConnection, saves are silently dropped and reads return
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using STSdb4.Database;

namespace Daldanix.Server
{
    public class OfflineMessageClient
    {
        IStorageEngine engine = null;
        public void SaveOfflineMsg(uint userID, Byte[] msgData)
        {
            if (engine == null)
                return;
            var table = engine.OpenXTable<long, byte[]>("OfflineMessage" + userID);
            // If tick 500 is already taken the message is stored at 501, so both messages saved in
            // the same tick survive.
            long time = DateTime.Now.Ticks;
            while (table.Exists(time)) time++;//同一时刻的消息不覆盖前一条
            table[time] = msgData;
            engine.Commit();
        }

        public KeyValuePair<long, byte[]>[] GetOfflineMessages(uint userID)
        {
            if (engine == null)
                return null;
            var table = engine.OpenXTable<long, byte[]>("OfflineMessage" + userID);
            // Messages are copied out before Clear and the clear is committed, so a later call
            // does not return them again.
            KeyValuePair<long, byte[]>[] data = table.ToArray<KeyValuePair<long, byte[]>>();
            table.Clear();
            engine.Commit();
            return data;
        }

        /// <summary>
        /// Connects once; the default port matches OfflineMessageServer's default.
        /// </summary>
        public void OpenConnection(string hostIP ="localhost" , int port =2005)
        {
            if (engine == null)
                engine = STSdb.FromNetwork(hostIP, port);
        }

        public void CloseConnection()
        {
            if (engine != null)
            {
                engine.Commit();
                engine.Close();
                engine = null;
            }
        }
    }
}
