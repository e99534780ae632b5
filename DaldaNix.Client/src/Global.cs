/*
 * Shared client state and helpers used across the forms: the login info and the single MsgClient,
 * dictionaries of users, rooms and groups keyed by ID, pending-message entries, and open dialogs.
 * The lookup methods return null instead of throwing when an ID is missing. ShowTalkForm and
 * ShowFormSetRoom either reuse an open window or build a new one. They wire its outgoing messages
 * to MsgClient and the local record, and clear that contact's pending entries. MsgClient.MyAuth
 * must be set before the window methods run, because they read its UserID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Daldanix.APPClient;
using IMLibrary.Controls.Toolbox;

namespace DaldaNix
{
    /// <summary>
    /// 全局：登录信息、联系人与群列表、窗口管理、服务器设置
    /// </summary>
    public static class Global
    {
        #region 设置
        /// <summary>
        /// 服务器端口（都在本机 127.0.0.1）：图片 9003，离线文件 9002，P2P 9004；代理 8989 见 FormMain，注册 9001 见 MsgClient
        /// </summary>
        public static string ImageServerIP = "127.0.0.1";
        public static int ImageServerUdpPort = 9003;
        public static string OfflineFileServerIP = "127.0.0.1";
        public static int OfflineFileServerPort = 9002;
        public static string P2PServerIP = "127.0.0.1";
        public static int P2PServerPort = 9004;
        #endregion

        #region 状态
        public static P.LoginInfo loginInfo = new P.LoginInfo();
        /// <summary>
        /// Starts null; every method here that reads MyAuth needs it assigned and logged in first.
        /// </summary>
        public static MsgClient MsgClient;
        public static Dictionary<uint, ExUser> Users = new Dictionary<uint, ExUser>();
        public static Dictionary<uint, ExRoom> Rooms = new Dictionary<uint, ExRoom>();
        public static Dictionary<int, ExGroup> Groups = new Dictionary<int, ExGroup>();
        public static Dictionary<int, ExGroup> RoomGroups = new Dictionary<int, ExGroup>();
        /// <summary>
        /// 待处理的消息（任务栏图标闪烁）
        /// </summary>
        public static List<ReceiveMsg> RecMsgs = new List<ReceiveMsg>();
        /// <summary>
        /// Assigned by IniBaseGroup; AddStranger adds to TabStranger, so IniBaseGroup must run
        /// first.
        /// </summary>
        public static Toolbox.Tab TabFriend, TabStranger, TabMyRoom;
        public static List<FormAddFriendorRoom> AddFriendFrms = new List<FormAddFriendorRoom>();
        public static List<FormAddFriendorRoom> AddRoomFrms = new List<FormAddFriendorRoom>();
        /// <summary>
        /// 添加群分组的窗口：客户端没有打开它的地方，始终为 null
        /// </summary>
        public static ExGroup AddRoomGroupForm = null;
        /// <summary>
        /// Holds one settings window per room. Each form's FormClosed handler removes its entry, so
        /// a key present here means that form is still open.
        /// </summary>
        private static Dictionary<uint, FormSetRoom> SetRoomForms = new Dictionary<uint, FormSetRoom>();
        #endregion

        #region 查找
        public static ExUser GetUser(uint userID)
        {
            ExUser user;
            Users.TryGetValue(userID, out user);
            return user;
        }

        public static ExRoom GetRoom(uint roomID)
        {
            ExRoom room;
            Rooms.TryGetValue(roomID, out room);
            return room;
        }

        public static ExGroup GetGroup(int groupID)
        {
            ExGroup group;
            Groups.TryGetValue(groupID, out group);
            return group;
        }

        public static ExGroup GetRoomGroup(int groupID)
        {
            ExGroup group;
            RoomGroups.TryGetValue(groupID, out group);
            return group;
        }

        /// <summary>
        /// Returns null without calling GetUser when the room is unknown.
        /// </summary>
        public static P.RoomUser GetRoomUser(uint roomID, uint userID)
        {
            ExRoom room = GetRoom(roomID);
            return room == null ? null : room.GetUser(userID);
        }

        public static bool IsRoomCreater(uint roomID, uint userID)
        {
            ExRoom room = GetRoom(roomID);
            return room != null && room.BaseInfo.CreateUserID == userID;
        }

        /// <summary>
        /// A disposed window is treated as absent, so a closed chat window is rebuilt on the next
        /// ShowTalkForm.
        /// </summary>
        public static FormTalkRoom GetRoomTalkForm(uint roomID)
        {
            ExRoom room = GetRoom(roomID);
            return room == null || room.formTalk == null || room.formTalk.IsDisposed ? null : room.formTalk;
        }

        public static FormSetRoom GetFormSetRoom(uint roomID)
        {
            FormSetRoom f;
            SetRoomForms.TryGetValue(roomID, out f);
            return f;
        }

        public static FormAddFriendorRoom GetAddFriendFrm(uint userID)
        {
            return AddFriendFrms.Find(f => f.ID == userID);
        }

        public static FormAddFriendorRoom GetAddRoomFrm(uint roomID)
        {
            return AddRoomFrms.Find(f => f.ID == roomID);
        }

        /// <summary>
        /// 头像：空白占位图片
        /// </summary>
        public static Image GetHeadImage(string key, ImageSize size)
        {
            // The ImageSize value is cast to int and used as both width and height. The key is not
            // used, so every head is a new blank bitmap.
            return new Bitmap((int)size, (int)size);
        }

        public static Image GetHeadImage(int headID, ImageSize size)
        {
            return GetHeadImage(headID.ToString(), size);
        }
        #endregion

        #region 操作
        public static void ShowMessage(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowYNCMessage(string msg)
        {
            return MessageBox.Show(msg, "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
        }

        /// <summary>
        /// 加入待处理消息，同一来源同一类只留一项
        /// </summary>
        public static void AddRecMsgs(uint id, MsgType msgType, Image image, object tag)
        {
            // Matches on both ID and type, so a user message and a room message sharing a numeric
            // ID stay separate entries.
            ReceiveMsg m = RecMsgs.Find(r => r.ID == id && r.msgType == msgType);
            if (m == null)
            {
                m = new ReceiveMsg { ID = id, msgType = msgType, Tag = tag };
                // A null image falls back to a blank 16x16 bitmap; either way the image is scaled
                // to 16x16 and turned into an icon.
                m.image = Icon.FromHandle(new Bitmap(image ?? new Bitmap(16, 16), 16, 16).GetHicon());
                RecMsgs.Add(m);
            }
            // Runs for new and existing entries alike: the latest tag replaces the old one, and
            // each call adds one to msgCount. Three calls for the same ID and type therefore leave
            // one entry whose count has risen by three.
            m.Tag = tag;
            m.msgCount++;
        }

        /// <summary>
        /// 基本分组：我的好友、陌生人、黑名单(分组ID -10)，我的群
        /// </summary>
        public static void IniBaseGroup(Toolbox users, Toolbox rooms)
        {
            TabFriend = users.AddGroup("我的好友");
            TabStranger = users.AddGroup("陌生人");
            // The blacklist tab is not kept in a field; only its Tag carries the group object.
            users.AddGroup("黑名单").Tag = new ExGroup { GroupID = -10, GroupName = "黑名单" };
            TabMyRoom = rooms.AddGroup("我的群");
            TabFriend.FlickerIcons();
            TabStranger.FlickerIcons();
            TabMyRoom.FlickerIcons();
        }

        /// <summary>
        /// 陌生人发来消息时加入陌生人分组
        /// </summary>
        public static ExUser AddStranger(uint userID, string userName, int headID)
        {
            ExUser user = new ExUser { UserID = userID, UserName = userName, HeadID = headID };
            Toolbox.Item item = new Toolbox.Item(userName + "(" + userID + ")");
            item.Image = item.NotSelectedImage = GetHeadImage(headID, ImageSize.P20X20);
            item.SelectedImage = GetHeadImage(headID, ImageSize.P32X32);
            item.Tag = user;
            user.ToolboxItem = item;
            // Dictionary.Add throws if the ID is already present, so callers must check GetUser
            // first, as the RoomUser overload of ShowTalkForm does.
            Users.Add(userID, user);
            TabStranger.Items.Add(item);
            user.ShowType = Daldanix.Enum.ShowType.Online;
            return user;
        }

        public static void DelRoom(uint roomID)
        {
            // Closing the settings form fires its FormClosed handler, which removes it from
            // SetRoomForms. Removing an unknown room ID does nothing.
            FormSetRoom f = GetFormSetRoom(roomID);
            if (f != null) f.Close();
            Rooms.Remove(roomID);
        }

        /// <summary>
        /// 打开与好友的聊天窗口，显示未读消息；窗口发出的消息经 MsgClient 发给好友
        /// </summary>
        public static FormTalkUser ShowTalkForm(ExUser user)
        {
            FormTalkUser f = user.formTalk;
            if (f == null || f.IsDisposed)
            {
                f = user.formTalk = new FormTalkUser();
                f.UserID = MsgClient.MyAuth.UserID;
                f.UserName = loginInfo.UserName;
                f.Text = string.Format("与{0}({1})聊天", user.UserName, user.UserID);
                // Every element the window creates is sent to the friend, but only P.Message
                // instances are saved locally, and they are stored as already read.
                f.CreateMsgAfter += (s, msg) =>
                {
                    MsgClient.SendMessage(msg, user.UserID);
                    if (msg is P.Message) OpeRecordDB.AddMsg((P.Message)msg, MsgType.userMsg, f.UserID, user.UserID, true);
                };
                f.Show();//先建窗口：Mono 的 RichTextBox 建句柄时丢掉此前设的字体与颜色
                // GetUnreadMsgs also marks these rows read, so each one is shown once. This step
                // runs only when the window is newly built.
                foreach (P.Message m in OpeRecordDB.GetUnreadMsgs(MsgType.userMsg, user.UserID)) f.AddMsg(m);
            }
            // Runs whether the window is new or reused, clearing the pending entry and the
            // contact's message flag.
            RecMsgs.RemoveAll(r => r.ID == user.UserID && r.msgType == MsgType.userMsg);
            if (user.ToolboxItem != null) user.ToolboxItem.HaveMessage = false;
            f.Show();
            f.Activate();
            return f;
        }

        /// <summary>
        /// 打开群聊天窗口，向服务器要群成员列表
        /// </summary>
        public static void ShowTalkForm(ExRoom room)
        {
            uint roomID = room.BaseInfo.RoomID;
            FormTalkRoom f = GetRoomTalkForm(roomID);
            if (f == null)
            {
                f = room.formTalk = new FormTalkRoom();
                f.RoomID = roomID;
                f.UserID = MsgClient.MyAuth.UserID;
                f.UserName = loginInfo.UserName;
                f.SetRoomInfo(room.BaseInfo);
                // The new window starts with the members already cached on the room. The
                // RoomUserList request below asks the server for the current list, and MsgClient
                // raises the reply as RecivedRoomData.
                foreach (P.RoomUser u in room.Users) f.addUser(u);
                f.CreateMsgAfter += (s, msg) =>
                {
                    MsgClient.SendRoomMessage(msg, roomID);
                    if (msg is P.Message) OpeRecordDB.AddMsg((P.Message)msg, MsgType.roomMsg, f.UserID, roomID, true);
                };
                f.Show();//同上
                foreach (P.Message m in OpeRecordDB.GetUnreadMsgs(MsgType.roomMsg, roomID)) f.AddMsg(m);
                MsgClient.Send(Daldanix.Enum.CommandType.RoomUserList, roomID, null);
            }
            RecMsgs.RemoveAll(r => r.ID == roomID && r.msgType == MsgType.roomMsg);
            if (room.ToolboxItem != null) room.ToolboxItem.HaveMessage = false;
            f.Show();
            f.Activate();
        }

        /// <summary>
        /// 从群成员列表打开私聊
        /// </summary>
        public static void ShowTalkForm(P.RoomUser roomUser)
        {
            // Clicking oneself in the member list does nothing; a member who is not a known user
            // is added as a stranger first.
            if (roomUser == null || roomUser.UserID == MsgClient.MyAuth.UserID) return;
            ExUser user = GetUser(roomUser.UserID);
            ShowTalkForm(user ?? AddStranger(roomUser.UserID, roomUser.UserName, roomUser.HeadID));
        }

        /// <summary>
        /// 打开群设置窗口；它的命令译为服务器命令，成员命令补上群ID
        /// </summary>
        public static void ShowFormSetRoom(uint roomID)
        {
            FormSetRoom f = GetFormSetRoom(roomID);
            if (f == null)
            {
                f = new FormSetRoom();
                f.SetRoomData(GetRoom(roomID));
                f.CreateMsgAfter += (s, msg) =>
                {
                    P.RoomUser user = msg as P.RoomUser;
                    // Member commands carry a P.RoomUser, which gets the room ID filled in before
                    // sending; other payloads are sent unchanged.
                    if (user != null) user.RoomID = roomID;
                    // f.cmdType is cast to an index into SetRoomCommands, so a value of 2 sends
                    // DelUserFromRoom.
                    MsgClient.Send(SetRoomCommands[(int)f.cmdType], roomID, msg);
                };
                // Removing the entry on close lets the next call build a fresh form instead of
                // showing a disposed one.
                f.FormClosed += (s, e) => SetRoomForms.Remove(roomID);
                SetRoomForms.Add(roomID, f);
            }
            f.Show();
            f.Activate();
        }

        /// <summary>
        /// 依 CommandType 的次序：编辑群基础信息、编辑群名片、删除群用户、设置群用户
        /// </summary>
        private static readonly Daldanix.Enum.CommandType[] SetRoomCommands = { Daldanix.Enum.CommandType.SetRoomBaseInfo,
            Daldanix.Enum.CommandType.SetUserVcard, Daldanix.Enum.CommandType.DelUserFromRoom, Daldanix.Enum.CommandType.SetUserAdminRole };
        #endregion
    }
}
