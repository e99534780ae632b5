/*
 * Reads and writes the local SQLite record through SQLiteDBHelper: saved login accounts in
 * LoginInfo, and chat messages in Msg with each message stored as XML text. Values are passed by
 * position as @p0, @p1 and so on, so argument order must match the placeholders.
 */
using System;
using System.Collections.Generic;
using Daldanix.Enum;
using Daldanix.Factory;
using DaldaNix.SQLiteData;

namespace DaldaNix
{
    /// <summary>
    /// 本地记录：保存的登录帐号与消息记录
    /// </summary>
    public static class OpeRecordDB
    {
        /// <summary>
        /// 保存登录信息；不记住密码时不保存密码
        /// </summary>
        public static void SaveAuth(P.LoginInfo info)
        {
            // The values fill the table's columns by position, so their order must follow the
            // LoginInfo column order. A row that collides on a unique key is replaced rather than
            // duplicated, and a null password is stored as NULL.
            SQLiteDBHelper.ExecuteNonQuery("INSERT OR REPLACE INTO LoginInfo VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)",
                info.UserID, info.IsSavePassword ? info.Password : null, info.IsSavePassword, info.IsAutoLogin, (int)info.ShowType, info.HeadID, info.IsCustomHead, info.UserName);
        }

        public static List<P.LoginInfo> GetLoginInfos()
        {
            List<P.LoginInfo> list = new List<P.LoginInfo>();
            // UserID is read back as a string, while NULL Password or UserName comes back as null.
            // The flag and number columns go through Convert, so they accept whatever numeric type
            // SQLite returns.
            foreach (object[] r in SQLiteDBHelper.ExecuteQuery("SELECT UserID, Password, IsSavePassword, IsAutoLogin, ShowType, HeadID, IsCustomHead, UserName FROM LoginInfo"))
                list.Add(new P.LoginInfo
                {
                    UserID = (string)r[0],
                    Password = r[1] as string,
                    IsSavePassword = Convert.ToBoolean(r[2]),
                    IsAutoLogin = Convert.ToBoolean(r[3]),
                    ShowType = (ShowType)Convert.ToInt32(r[4]),
                    HeadID = Convert.ToInt32(r[5]),
                    IsCustomHead = Convert.ToBoolean(r[6]),
                    UserName = r[7] as string
                });
            return list;
        }

        public static void DeleteAuth(string userID)
        {
            SQLiteDBHelper.ExecuteNonQuery("DELETE FROM LoginInfo WHERE UserID=@p0", userID);
        }

        /// <summary>
        /// 保存消息
        /// </summary>
        public static void AddMsg(P.Message msg, MsgType msgType, uint from, uint to, bool isRead)
        {
            SQLiteDBHelper.ExecuteNonQuery("INSERT INTO Msg (MsgType, FromID, ToID, IsRead, DateTime, Content) VALUES (@p0,@p1,@p2,@p3,@p4,@p5)",
                (int)msgType, from, to, isRead, msg.DateTime, XML.ConvertToString(msg));
        }

        /// <summary>
        /// 取出并标为已读：好友 id 发来的或群 id 中的未读消息
        /// </summary>
        public static List<P.Message> GetUnreadMsgs(MsgType msgType, uint id)
        {
            // Room messages are matched by ToID, the room, and user messages by FromID, the
            // sender; for example, roomMsg with id 5 filters on ToID=5. The same filter is reused
            // by the update that marks the rows read.
            string where = " WHERE IsRead=0 AND MsgType=@p0 AND " + (msgType == MsgType.roomMsg ? "ToID" : "FromID") + "=@p1";
            List<P.Message> list = new List<P.Message>();
            foreach (object[] r in SQLiteDBHelper.ExecuteQuery("SELECT Content FROM Msg" + where + " ORDER BY ID", (int)msgType, id))
                list.Add(XML.ConvertToObject((string)r[0]) as P.Message);
            SQLiteDBHelper.ExecuteNonQuery("UPDATE Msg SET IsRead=1" + where, (int)msgType, id);
            return list;
        }
    }
}
