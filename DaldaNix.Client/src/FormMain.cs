/*
 * Drives the main window of a chat client: a login panel fills the form until the server confirms
 * the login, and then the title panel and the contact and room lists replace it. One MsgClient is
 * shared through Global. Each of its events is marshalled onto the UI thread with Invoke and
 * handled by one Client_* method, which updates the Global caches of users, rooms and groups, the
 * two toolboxes, and any open talk or settings window. Messages that arrive while no talk window
 * is open are queued in Global.RecMsgs, and the tray icon blinks until that queue is empty.
 * Clicking the tray icon opens the first queued entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IMLibrary.Controls.Toolbox;
using System.Drawing.Drawing2D;
using Daldanix;
using Daldanix.FileTransmit;
using Daldanix.APPClient;
using System.IO;
using IMLibrary.Security;

namespace DaldaNix
{
    public partial class FormMain : IMLibrary.Controls.ExControls.FormEx
    {
        /// <summary>
        /// 用来修改状态栏闪烁图片的状态
        /// </summary>
        private bool isNullImage = false;
        
        /// <summary>
        /// 登录是否成功
        /// </summary>
        private bool IsSuccessLogin = false;

        /// <summary>
        /// 消息客户端
        /// </summary>
        private MsgClient Client = new MsgClient("127.0.0.1", 8989);

        /// <summary>
        /// 状态栏图片闪烁定时器
        /// </summary>
        private System.Timers.Timer timerFlicker = new System.Timers.Timer(500);

        /// <summary>
        /// 状态栏闪烁图片
        /// </summary>
        private Image FlickerImage = null;

        /// <summary>
        /// 状态栏闪烁空白图标
        /// </summary>
        private Icon FlickerNullIcon = Icon.FromHandle(new Bitmap(16, 16).GetHicon());

        /// <summary>
        /// 显示创建房间的界面
        /// </summary>
        private FormCreateRoom crForm = null;

        /// <summary>
        /// 显示用户注册的界面
        /// </summary>
        private FormCreateUser RegisterForm = null;

        /// <summary>
        /// 显示用户查找的界面
        /// </summary>
        FormQuery queryform = null;

        /// <summary>
        /// 显示好友分类的工具箱
        /// </summary>
        Toolbox toolboxUsers = null;

        /// <summary>
        /// 显示群/组分类的工具箱
        /// </summary>
        Toolbox toolboxRooms = null;

        /// <summary>
        /// 初始化窗体
        /// </summary>
        public FormMain()
        {
            // InitializeComponent has to run first because every following line reads or
            // subscribes to controls it creates. The toolboxes are built and the client events
            // hooked here, once per form, so later handlers can rely on both existing.
            InitializeComponent();
            // The toolstrip takes the form's runtime back colour, replacing the fixed colour set
            // in the designer.
            this.ToolStrip1.FormBackColor = this.BackColor;
            this.ToolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(ToolStrip1_ItemClicked);
            // IniUsersListBox must run before FormMain_Load, which passes toolboxUsers and
            // toolboxRooms to Global.IniBaseGroup. It must also run before any group or friend
            // event that adds tabs to these toolboxes.
            IniUsersListBox();
            IniMsgClient();
            // Cancelling from the login panel drops the connection instead of waiting for the
            // login reply.
            this.pLogin.Cancel += (s, e) => Client.Disconnect();
            this.pLogin.Login += new Controls.PanelLogin.EventHandler(pLogin_Login);
            this.pLogin.Register += new Controls.PanelLogin.EventHandler(pLogin_Register);
            this.FormClosing += new FormClosingEventHandler(FormMain_FormClosing);
            this.ButStatus.ShowTypeChanged += new Controls.ButtonShowType.EventHandler(ButStatus_ShowTypeChanged);
            // A System.Timers.Timer starts disabled. Message handlers set Enabled to true, and
            // TimerFlicker_Elapsed turns it off again once Global.RecMsgs is empty.
            timerFlicker.Elapsed += new System.Timers.ElapsedEventHandler(TimerFlicker_Elapsed);
        }
        /// <summary>
        /// 打开注册窗口
        /// </summary>
        private void pLogin_Register(object sender, EventArgs e)
        {
            // The main form is hidden while the modal registration dialog is up and is shown again
            // after it closes, whatever the outcome.
            this.Hide();
            // A new form is built only when none exists or the last one was disposed. Each form
            // instance therefore gets one CreateMsgAfter subscription, and a request is sent once
            // per submit.
            if (RegisterForm == null || RegisterForm.IsDisposed)
            {
                RegisterForm = new FormCreateUser();
                RegisterForm.CreateMsgAfter+=(s,r)=>
                {
                    // The registration data goes to the server. The reply is handled by
                    // Client_RecivedUserRegister, which writes RegisterForm.UserID.
                    Client.UserRegister(r);
                };
            }
            RegisterForm.ShowDialog();
            // UserID stays 0 unless the server's reply was handled before the dialog closed. A
            // non-zero ID is pushed into the login panel so the new account can be used at once.
            if (RegisterForm.UserID != 0)
            {
                pLogin.setNewUserID(RegisterForm.UserID);
            }
            this.Show();
        }

        private void ToolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Buttons are matched by their display Text, so a button renamed in the designer no
            // longer reaches its case. The personal-info button has no case and falls to default.
            switch (e.ClickedItem.Text)
            {
                case "创建群":
                    // The create-room form is reused while it is alive. Its result arrives later
                    // in Client_RecivedCreateRoom, which writes to crForm.
                    if (crForm == null || crForm.IsDisposed) crForm = new FormCreateRoom();
                    crForm.Show();
                    crForm.Activate();
                    break;
                case "查找":
                    // Query results come back through Client_RecivedQueryUsers and
                    // Client_RecivedQueryRooms. They fill this same instance only while it is not
                    // disposed.
                    if (queryform == null || queryform.IsDisposed)
                    {
                        queryform = new FormQuery();
                        queryform.CreateMsgAfter += (s, q) => Client.Query(q);
                    }
                    queryform.Show();
                    queryform.Activate();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 准备登录
        /// </summary>
        private void pLogin_Login(object sender, EventArgs e)
        {
            // All login fields are copied into the shared Global.loginInfo before the request goes
            // out. ButStatus_ShowTypeChanged later reconnects from these stored values, not from
            // the panel.
            Global.loginInfo.UserID = pLogin.loginInfo.UserID;
            Global.loginInfo.IsSavePassword = pLogin.loginInfo.IsSavePassword;
            Global.loginInfo.IsAutoLogin = pLogin.loginInfo.IsAutoLogin;
            Global.loginInfo.ShowType = pLogin.loginInfo.ShowType;
            Global.loginInfo.Password = pLogin.loginInfo.Password;
            // The stored password is 3DES-encrypted, so it is decrypted only for the ReadyLogin
            // call. The result is handled by the Client_Logined or Client_LoginFailed handlers
            // wired in IniMsgClient.
            Client.ReadyLogin(Global.loginInfo.UserID, Encryption.Decrypt3DES(Global.loginInfo.Password), Global.loginInfo.ShowType);
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Until login succeeds, only the login panel is shown. Client_Logined reverses these
            // two visibilities.
            panelTitle.Visible = false;//标题
            pLogin.Dock = DockStyle.Fill;//布局登录窗口
            pLogin.LoadLoginUsers();//加载登录用户列表
            // Positioning example: with a working area 1040 pixels high and a form 500 pixels
            // high, Top is (1040 - 500) / 2 = 270, so the form is centred vertically. Left puts
            // the form's right edge on the right edge of the working area.
            this.Width = 260;
            this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;//这一段让程序的
            this.Left = Screen.PrimaryScreen.WorkingArea.Width - this.Width;//初始显示位置为右下角

            //初始化基本分组
            Global.IniBaseGroup(toolboxUsers, toolboxRooms);
            // Global.MsgClient lets other windows send through the same connection this form owns.
            Global.MsgClient = Client;
        }
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the main form always ends the connection, whether or not the login
            // succeeded.
            Client.Disconnect();
        }

        private void IniMsgClient()
        {
            // Every client event is forwarded with Control.Invoke. Invoke runs the handler on the
            // UI thread and blocks the raising thread until it returns, so handlers can touch
            // controls and the Global collections directly. The form's window handle has to exist
            // when these events fire.
            Client.Disconnected += (s, e) => this.Invoke(new OnRecivedMsg(Client_Disconnected), s, e);//客户端断开连接
            Client.ConnectOutTime += (s, e) => this.Invoke(new OnRecivedMsg(Client_ConnectOutTime), s, e);//连接超时
            Client.RecivedUserRegister += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedUserRegister), s, e);//我注册的用户信息
            Client.Logined += (s, e) => this.Invoke(new OnRecivedMsg(Client_Logined), s, e);//登录成功，用户信息
            Client.LoginElse += (s, e) => this.Invoke(new OnRecivedMsg(Client_LoginElse), s, e);//在另一地点登录
            Client.LoginFailed += (s, e) => this.Invoke(new OnRecivedMsg(Client_LoginFailed), s, e);//登录失败
            Client.RecivedBlacklists += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedBlacklists), s, e);//收到我用户黑名单用户信
            Client.RecivedElseData += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedElseData), s, e);//收到其他数据
            Client.RecivedFriendBaseInfos += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedFriendBaseInfos), s, e);//我的好友基本信息
            Client.RecivedFriendPresences += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedFriendPresences), s, e);//我的好友在线状态
            Client.RecivedGroups += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedGroups), s, e);//好友组信息
            Client.RecivedRoomBaseInfos += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedRoomBaseInfos), s, e);//我的房间基本信息
            Client.RecivedRoomFriendPresences += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedRoomFriendPresences), s, e);//房间用户在线状态
            Client.RecivedRoomGroups += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedRoomGroups), s, e);//房间分组信息
            Client.RecivedSystemMsg += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedSystemMsg), s, e);//收到系统管理的消息
            Client.RecivedUserMsg += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedUserMsg), s, e);//收到用户消息
            Client.RecivedRoomMsg += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedRoomMsg), s, e);//收到群/组用户消息
            Client.RecivedCreateRoom += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedCreateRoom), s, e);//收到创建房间反馈
            Client.RecivedRoomData += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedRoomData), s, e);//收到房间用户列表
            Client.RecivedSetRoomManger += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedSetRoomManger), s, e);//收到管理员设置
            Client.RecivedSetRoomUserCard += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedSetRoomUserCard), s, e);//收到房间用户修改名片
            Client.RecivedSetRoomBaseInfo += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedSetRoomBaseInfo), s, e);//收到设置房间基本信息
            Client.RecivedDelRoomUser += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedDelRoomUser), s, e);//收到用户退出群/组(踢出群/组也算退出)
            Client.RecivedExitRoom += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedExitRoom), s, e);//(别人踢出，或对方退出)
            Client.RecivedQueryUsers += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedQueryUsers), s, e);//查找
            Client.RecivedQueryRooms += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedQueryRooms), s, e);//查找群
            Client.RecivedRequestAddFriend += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedRequestAddFriend), s, e);
            Client.RecivedInviteAddRoom += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedInviteAddRoom), s, e);
            Client.RecivedRequestAddRoom += (s, e) => this.Invoke(new OnRecivedMsg(Client_RecivedRequestAddRoom), s, e);

        }

        private void Client_RecivedRequestAddRoom(object sender, MsgClientEventArgs e)
        {
            // Payloads that are not an InviteMsg are dropped without queuing anything. A valid one
            // is queued with the fourth notify image, and notifyIcon1_Click later opens it as a
            // RequestAddRoom response form.
            P.InviteMsg obj = e.Obj as P.InviteMsg;
            if (obj != null)
            {
                Global.AddRecMsgs(e.From, MsgType.requestAddRoom, imageListNotify.Images[3], obj);
                timerFlicker.Enabled = true;
            }
        }
        private void Client_RecivedInviteAddRoom(object sender, MsgClientEventArgs e)
        {
            // Room invitations follow the same flow as join requests, but notifyIcon1_Click opens
            // them as an InviteAddRoom response.
            P.InviteMsg obj = e.Obj as P.InviteMsg;
            if (obj != null)
            {
                Global.AddRecMsgs(e.From, MsgType.inviteAddRoom, imageListNotify.Images[3], obj);
                timerFlicker.Enabled = true;
            }
        }
        private void Client_RecivedRequestAddFriend(object sender, MsgClientEventArgs e)
        {
            // Friend requests are queued the same way and opened as a RequestAddFriend response.
            P.InviteMsg obj = e.Obj as P.InviteMsg;
            if (obj != null)
            {
                Global.AddRecMsgs(e.From, MsgType.requestAddFriend, imageListNotify.Images[3], obj);
                timerFlicker.Enabled = true;
            }
        }
        private void Client_RecivedQueryRooms(object sender, MsgClientEventArgs e)
        {
            // Results are dropped if the search window has been closed. AddQueryRooms receives
            // null when the payload is not a List of QueryRoom.
            if (queryform != null && !queryform.IsDisposed) queryform.AddQueryRooms(e.Obj as List<P.QueryRoom>);
        }

        private void Client_RecivedQueryUsers(object sender, MsgClientEventArgs e)
        {
            // User results follow the same rule, and the list is null when the payload has another
            // type.
            if (queryform != null && !queryform.IsDisposed) queryform.AddQueryUsers(e.Obj as List<P.QueryUser>);
        }

        private void Client_RecivedSetRoomBaseInfo(object sender, MsgClientEventArgs e)
        {
            P.RoomBaseInfo info = e.Obj as P.RoomBaseInfo;
            if (info != null)
            {
                // Only rooms already in Global are updated. Four fields are copied into the
                // existing BaseInfo object rather than replacing it, so its other fields keep
                // their cached values.
                uint id = info.RoomID;
                ExRoom room = Global.GetRoom(id);
                if (room != null)
                {
                    room.BaseInfo.RoomName = info.RoomName;
                    room.BaseInfo.Notice = info.Notice;
                    room.BaseInfo.Remark = info.Remark;
                    room.BaseInfo.AddCondition = info.AddCondition;
                    // Open settings and talk windows for the room are updated after the cache,
                    // each only if Global returns one.
                    FormSetRoom f = Global.GetFormSetRoom(id);
                    if (f != null) f.SetRoomBaseInfo(info);
                    FormTalkRoom ft = Global.GetRoomTalkForm(id);
                    if (ft != null) ft.SetRoomBaseInfo(info);
                }
            }
        }

        private void Client_RecivedSetRoomUserCard(object sender, MsgClientEventArgs e)
        {
            P.RoomUser info = e.Obj as P.RoomUser;
            if (info != null)
            {
                uint id = info.RoomID;
                // The cached RoomUser is looked up by room ID and user ID. Unknown users are
                // ignored, and only the card text is copied.
                P.RoomUser user = Global.GetRoomUser(id, info.UserID);
                if (user != null)
                {
                    user.UserCard = info.UserCard;
                    FormSetRoom f = Global.GetFormSetRoom(id);
                    if (f != null) f.SetRoomUserCard(info.UserID, info.UserCard);
                    FormTalkRoom ft = Global.GetRoomTalkForm(id);
                    if (ft != null)
                    {
                        ft.SetUserCard(user.UserID, user.UserCard);
                    }
                }
            }
        }

        private void Client_RecivedDelRoomUser(object sender, MsgClientEventArgs e)
        {
            P.RoomUser info = e.Obj as P.RoomUser;
            if (info != null)
            {
                // Rooms not in Global are ignored. Open windows drop the user first, and the
                // cached room list drops the user last.
                uint id = info.RoomID;
                ExRoom room = Global.GetRoom(id);
                if (room != null)
                {
                    
                    FormSetRoom f = Global.GetFormSetRoom(id);
                    if (f != null) f.DelRoomUser(info.UserID);
                    FormTalkRoom ft = Global.GetRoomTalkForm(id);
                    if (ft != null)
                    {
                        ft.DelUser(info.UserID);
                    }
                    room.DelUser(info.UserID);
                }
            }
        }
        /// <summary>
        /// 别人踢出或对方退出
        /// </summary>
        private void Client_RecivedExitRoom(object sender, MsgClientEventArgs e)
        {
            // The whole room is removed from this client in order: its list item, then its talk
            // window (closed and disposed), and finally its Global entry through DelRoom.
            P.RoomUser info = e.Obj as P.RoomUser;
            uint id = info.RoomID;
            ExRoom room = Global.GetRoom(id);            
            if (room != null)
            {
                Global.TabMyRoom.Items.Remove(room.ToolboxItem);//从列表删除
                if (room.formTalk != null && !room.formTalk.IsDisposed)
                {
                    room.formTalk.Close();//关闭房间会话窗口
                    room.formTalk.Dispose();
                }
                Global.DelRoom(id);//删除房间及相关
            }
        }

        private void Client_RecivedSetRoomManger(object sender, MsgClientEventArgs e)
        {
            P.RoomUser info = e.Obj as P.RoomUser;
            if (info != null)
            {
                uint id = info.RoomID;
                // The admin flag is copied into the cached room user first, then pushed to the
                // open settings and talk windows.
                P.RoomUser user = Global.GetRoomUser(id, info.UserID);
                if (user != null)
                {
                    user.Admin = info.Admin;
                    FormSetRoom f = Global.GetFormSetRoom(id);
                    if (f != null) f.SetRoomManager(info.UserID, info.Admin);
                    FormTalkRoom ft = Global.GetRoomTalkForm(id);
                    if (ft != null)
                    {
                        ft.SetManager(user.UserID, user.Admin);
                    }
                }
            }
        }

        private void Client_RecivedCreateRoom(object sender, MsgClientEventArgs e)
        {
            // The server's reply carries the new room ID in e.From. It is set on the create-room
            // form together with the IsReturn flag, if that form was ever created.
            if (crForm != null)
            {
                crForm.RoomID = e.From;
                crForm.IsReturn = true;
            }
        }

        private void Client_RecivedUserMsg(object sender, MsgClientEventArgs e)
        {
            // Anything that is not an Element is ignored. Every branch below relies on user being
            // non-null.
            P.Element element = e.Obj as P.Element;
            if (element == null) return;
            // The sender is looked up by e.From. A sender who is not a friend is added as a
            // stranger, using the name and head ID carried in the element, so a talk window can be
            // shown for them.
            ExUser user = Global.GetUser(e.From);
            if (user == null) user = Global.AddStranger(element.From, element.FromName, element.FromHeadID);//如果是陌生人加其入列表
            // The branches are exclusive and tested in this order. A payload that matches none of
            // them is ignored, but by then the stranger has already been added.
            if (e.Obj is P.Message)
            {
                P.Message m = e.Obj as P.Message;
                // With no open talk window, the message is stored unread, the friend's list item
                // is flagged, an entry is queued in Global.RecMsgs with the friend's image, and
                // the tray icon blinks. With a window open, the message is shown at once and
                // stored as read.
                if (user.formTalk == null || user.formTalk.IsDisposed)
                {
                    user.ToolboxItem.HaveMessage = true;//有新消息
                    FlickerImage = user.ToolboxItem.NotSelectedImage;
                    Global.AddRecMsgs(user.UserID, MsgType.userMsg, user.ToolboxItem.NotSelectedImage, user);
                    OpeRecordDB.AddMsg(m, MsgType.userMsg, e.From, e.To, false);//保存消息，未读取
                    timerFlicker.Enabled = true;
                }
                else
                {
                    user.formTalk.AddMsg(m);//如果对话窗已打开，直接显示
                    OpeRecordDB.AddMsg(m, MsgType.userMsg, e.From, e.To, true);//保存消息，已读取
                }
            }
            else if (e.Obj is P.FileMsg)
            {
                P.FileMsg f = (P.FileMsg)e.Obj;
                // File offers always go through Global.ShowTalkForm, so the talk window is opened
                // and given the offer even if it was closed.
                FormTalkUser usf = Global.ShowTalkForm(user);
                usf.ReciveFileMsg(f);
            }
            else if (e.Obj is P.ImageFileMsg )
            {
                P.ImageFileMsg mi = (P.ImageFileMsg)e.Obj;
                // Received images are cached per logged-in user in a UserID\ArrivalImage folder
                // under the working directory, which is created on first use.
                DirectoryInfo di = new DirectoryInfo(Global.loginInfo.UserID+"\\ArrivalImage");
                if (!di.Exists) di.Create();
                // The cache file is named from the MD5 value with a .gif suffix, and
                // Path.GetFileName drops any directory part of that value. An image already on
                // disk is not fetched again.
                string imageFileName = Global.loginInfo.UserID + "\\ArrivalImage\\" + Path.GetFileName(mi.MD5) + ".gif";
                if (File.Exists(imageFileName)) return;
                TFileInfo fi = new TFileInfo(mi.MD5, mi.Extension);//创建文件对象
                fi.fullName = imageFileName;
                fi.Length = mi.Length;
                // An ImageClientV1 is created with this file description and the image server's
                // address and UDP port. Its Transmitted event marks the end of the transfer.
                ImageClientV1 imageUdpClient = new ImageClientV1(fi, Global.ImageServerIP, Global.ImageServerUdpPort, false, true);
                imageUdpClient.Transmitted += (s1, e1) =>//传输完成，在接收聊天面板中添加图片
                {
                    // The image is loaded and pushed into the talk window only if that window is
                    // open when the transfer ends. If the window was closed in the meantime,
                    // nothing is shown.
                    if (user.formTalk != null && !user.formTalk.IsDisposed)
                    {
                        imageUdpClient.Dispose();//释放占用的资源
                        Image imageFile = Image.FromFile(imageFileName);
                        user.formTalk.UpdateImage(mi.MD5, imageFile);
                    }
                };
            }
            else if (e.Obj is P.RemoteHelp)
            {
                P.RemoteHelp hp = (P.RemoteHelp)e.Obj;
                // A send-type request opens the talk window so the receiver sees it. Any other
                // operation type only reaches a window that is already open.
                if (hp.OprType == Daldanix.Enum.OprationType.send)
                {
                    FormTalkUser usf = Global.ShowTalkForm(user);
                    usf.SetRemoteHelp(hp);
                }
                else
                {
                    if (user.formTalk != null && !user.formTalk.IsDisposed)
                    {
                        user.formTalk.SetRemoteHelp(hp);//如果聊天会话框是打开的才处理
                    }
                }//收到远程协助请求及反馈
            }
            else if (e.Obj is P.AVMsg)
            {
                P.AVMsg av=(P.AVMsg)e.Obj;
                // Audio and video use the same rule: a send opens the window, and other operation
                // types reach only an open window.
                if (av.OprType == Daldanix.Enum.OprationType.send)
                {
                    FormTalkUser usf = Global.ShowTalkForm(user);
                    usf.SetAVControl(av);
                }
                else
                {
                    if (user.formTalk != null && !user.formTalk.IsDisposed)
                    {
                        user.formTalk.SetAVControl(av);//如果聊天会话框是打开的才处理
                    }
                }//收到音视频请求及反馈
            }
        }
        private void Client_RecivedSystemMsg(object sender, MsgClientEventArgs e)
        {

        }
        /// <summary>
        /// 收到群/组消息
        /// </summary>
        private void Client_RecivedRoomMsg(object sender, MsgClientEventArgs e)
        {
            // Room text messages follow the same unread/read split as user messages, keyed by the
            // room's ID. A message for a room not in Global is ignored.
            if (e.Obj is P.Message)
            {
                P.Message m = (P.Message)e.Obj;
                ExRoom room = Global.GetRoom(m.RoomID);
                if(room==null) return;
                if (room.formTalk == null || room.formTalk.IsDisposed)
                {
                    room.ToolboxItem.HaveMessage = true;//有新消息
                    FlickerImage = room.ToolboxItem.NotSelectedImage;
                    Global.AddRecMsgs(room.BaseInfo.RoomID, MsgType.roomMsg, room.ToolboxItem.NotSelectedImage, room);
                    OpeRecordDB.AddMsg(m, MsgType.roomMsg, e.From, room.BaseInfo.RoomID, false);//保存消息，未读取
                    timerFlicker.Enabled = true;
                }
                else
                {
                    room.formTalk.AddMsg(m);//如果对话窗已打开，直接显示
                    OpeRecordDB.AddMsg(m, MsgType.roomMsg, e.From, room.BaseInfo.RoomID, true);//保存消息，已读取
                }
            }
            else if (e.Obj is P.ImageFileMsg)
            {
                P.ImageFileMsg mi = (P.ImageFileMsg)e.Obj;
                ExRoom room = Global.GetRoom(mi.RoomID);
                if (room == null) return;
                // Room images share the per-user ArrivalImage cache and naming with user images.
                // An image whose MD5 already has a file there, from a chat or a room, is not
                // fetched again.
                DirectoryInfo di = new DirectoryInfo(Global.loginInfo.UserID + "\\ArrivalImage");
                if (!di.Exists) di.Create();
                string imageFileName = Global.loginInfo.UserID + "\\ArrivalImage\\" + Path.GetFileName(mi.MD5) + ".gif";
                if (File.Exists(imageFileName)) return;
                TFileInfo fi = new TFileInfo(mi.MD5, mi.Extension);//创建文件对象
                fi.fullName = imageFileName;
                fi.Length = mi.Length;
                ImageClientV1 imageUdpClient = new ImageClientV1(fi, Global.ImageServerIP, Global.ImageServerUdpPort, false, true);
                imageUdpClient.Transmitted += (s1, e1) =>//传输完成，在接收聊天面板中添加图片
                {
                    // The image is shown only if the room's talk window is open when the transfer
                    // ends.
                    if (room.formTalk != null && !room.formTalk.IsDisposed)
                    {
                        Image imageFile = Image.FromFile(imageFileName);
                        room.formTalk.UpdateImage(mi.MD5, imageFile);
                        imageUdpClient.Dispose();//释放占用的资源
                    }
                };
            }
        }
        /// <summary>
        /// 收到分组信息
        /// </summary>
        private void Client_RecivedRoomGroups(object sender, MsgClientEventArgs e)
        {
            // The payload is a mixed List<object>. Only RoomGroup entries are used, and other
            // entries are skipped.
            List<object> objs = e.Obj as List<object>;
            if (objs != null)
            {
                foreach (object obj in objs)
                {
                    if (obj is P.RoomGroup)
                    {
                        P.RoomGroup info = obj as P.RoomGroup;
                        ExGroup group = Global.GetRoomGroup(info.GroupID);
                        // isIn records whether the group was already known. Known groups only get
                        // their fields refreshed, while new ones also get a toolbox tab and a
                        // Global entry.
                        bool isIn = true;
                        if (group == null)
                        {
                            group = new ExGroup();
                            isIn = false;
                        }
                        group.GroupID = info.GroupID;
                        group.GroupName = info.GroupName;
                        group.IsSystem = info.IsSystem;
                        group.IsDel = false;
                        if (!isIn)
                        {
                            // An open add-group form receives the new group's name.
                            if (Global.AddRoomGroupForm != null) Global.AddRoomGroupForm.GroupName = group.GroupName;
                            Toolbox.Tab tab = toolboxRooms.AddGroup(group.GroupName);
                            tab.Tag = group;
                            tab.FlickerIcons();
                            group.ToolboxTab = tab;
                            Global.RoomGroups.Add(group.GroupID, group);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 收到群/组在线状态
        /// </summary>
        private void Client_RecivedRoomFriendPresences(object sender, MsgClientEventArgs e)
        {
        }
        /// <summary>
        /// 收到信息信息
        /// </summary>
        private void Client_RecivedRoomBaseInfos(object sender, MsgClientEventArgs e)
        {
            // Each RoomBaseInfo replaces the cached BaseInfo object as a whole. For a room already
            // known, the toolbox item built below is never attached, so its list text and images
            // are not refreshed here.
            List<object> objs = e.Obj as List<object>;
            if (objs != null)
            {
                foreach (object obj in objs)
                {
                    if (obj is P.RoomBaseInfo)
                    {
                        P.RoomBaseInfo info = obj as P.RoomBaseInfo;
                        ExRoom room = Global.GetRoom(info.RoomID);
                        bool isIn = true;
                        if (room == null)
                        {
                            room = new ExRoom();
                            isIn = false;
                        }
                        room.BaseInfo.RoomID = info.RoomID;
                        room.BaseInfo = info;
                        // Every room uses the shared "Room" head image, at 32x32 for the selected
                        // look and 20x20 otherwise.
                        Image bigHeadImage = Global.GetHeadImage("Room", ImageSize.P32X32);
                        Image smallHeadImage = Global.GetHeadImage("Room", ImageSize.P20X20);
                        string showText = room.BaseInfo.RoomName;
                        Toolbox.Item item = new Toolbox.Item(showText);
                        item.Image = smallHeadImage;
                        item.NotSelectedImage = smallHeadImage;
                        item.SelectedImage = bigHeadImage;
                        item.Tag = room;
                        item.IsOnline = true;
                        if (!isIn)
                        {
                            Global.Rooms.Add(room.BaseInfo.RoomID, room);
                            room.ToolboxItem = item;
                            // A new room goes into the tab of its group when Global knows that
                            // group, and otherwise into Global.TabMyRoom. Room groups therefore
                            // have to arrive before room infos for rooms to land in their group
                            // tabs.
                            ExGroup group = Global.GetRoomGroup(room.BaseInfo.GroupID);
                            if (group != null) group.ToolboxTab.Items.Add(item);
                            else Global.TabMyRoom.Items.Add(item);//加入工具箱
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 收到好友分组信息
        /// </summary>
        private void Client_RecivedGroups(object sender, MsgClientEventArgs e)
        {
            // Known friend groups only get their fields refreshed. New ones also get a tab and a
            // Global.Groups entry.
            List<object> objs = e.Obj as List<object>;
            if (objs != null)
            {
                foreach (object obj in objs)
                {
                    if (obj is P.Group )
                    {
                        P.Group info = obj as P.Group ;
                        ExGroup group = Global.GetGroup(info.GroupID);
                        bool isIn = true;
                        if (group == null)
                        {
                            group = new ExGroup();
                            isIn = false;
                        }
                        group.GroupID = info.GroupID;
                        group.GroupName = info.GroupName;
                        group.OrderID = info.OrderID;
                        group.SupGroupID = info.SupGroupID;
                        group.IsSystem = info.IsSystem;
                        group.IsDel = false;
                        if (!isIn)
                        {
                            // New tabs are inserted before the last two categories. Example: with
                            // five categories, Count - 2 = 3, so the new tab takes index 3 and the
                            // former tabs at 3 and 4 move to 4 and 5, staying at the end.
                            Toolbox.Tab tab = toolboxUsers.InsertGroup(group.GroupName, toolboxUsers.Categories.Count - 2);
                            // All three flags are set to false, so a server-provided group tab
                            // cannot be deleted or dragged and does not accept dropped items.
                            tab.AllowDelete = false;//允许删除
                            tab.AllowDrag = false;//允许拖动
                            tab.AllowDropItem = false;//允许拖入项
                            tab.Tag = group;
                            group.ToolboxTab = tab;
                            Global.Groups.Add(group.GroupID, group);
                            tab.FlickerIcons();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 收到好友在线状态
        /// </summary>
        private void Client_RecivedFriendPresences(object sender, MsgClientEventArgs e)
        {
            // Presence updates apply only to users already in Global.Users. Unknown IDs are
            // skipped.
            List<object> objs = e.Obj as List<object>;
            if (objs != null)
            {
                foreach (object obj in objs)
                {
                    if (obj is P.Presence)
                    {
                        P.Presence info = obj as P.Presence;
                        ExUser user = Global.GetUser(info.UserID);
                        if (user != null) user.ShowType = info.ShowType;
                    }
                }
            }
        }

        private void Client_RecivedFriendBaseInfos(object sender, MsgClientEventArgs e)
        {
            // For a known friend, the profile fields are refreshed but the list item is left
            // unchanged. Only a new friend gets a toolbox item and an initial ShowType.
            List<object> objs = e.Obj as List<object>;
            if (objs != null)
            {
                foreach (object obj in objs)
                {
                    if (obj is P.FriendBaseInfo)
                    {
                        P.FriendBaseInfo info = obj as P.FriendBaseInfo;
                        ExUser user = Global.GetUser(info.UserID);
                        bool isIn = true;
                        if (user == null)
                        {
                            user = new ExUser();
                            isIn = false;
                        }
                        user.UserID = info.UserID;
                        user.UserName = info.UserName;
                        user.HeadID = info.headID;
                        user.Signature = info.Signature;
                        user.RemarkName = info.RemarkName;
                        user.GroupID = info.GroupID;
                        user.OrderID = info.OrderID;
                        string fileName = user.HeadID.ToString();
                        if (!isIn)
                        {
                            Image bigHeadImage = Global.GetHeadImage(fileName, ImageSize.P32X32);
                            Image smallHeadImage = Global.GetHeadImage(fileName, ImageSize.P20X20);
                            // The item text is the remark name, falling back to the user name when
                            // the remark is null or empty.
                            string showText = user.RemarkName;
                            if (string.IsNullOrEmpty(showText)) showText = user.UserName;
                            Toolbox.Item item = new Toolbox.Item(showText);
                            item.Image = smallHeadImage;
                            item.NotSelectedImage = smallHeadImage;
                            item.SelectedImage = bigHeadImage;
                            item.Signature = user.Signature;
                            item.Tag = user;
                            user.ToolboxItem = item;
                            Global.Users.Add(user.UserID, user);
                            // A friend goes into the tab of its group when Global knows that
                            // group, and otherwise into Global.TabFriend. Groups therefore have to
                            // be processed before friend infos.
                            ExGroup group = Global.GetGroup(user.GroupID);
                            if (group != null) group.ToolboxTab.Items.Add(item);//把自己加到自己的组
                            else Global.TabFriend.Items.Add(item);//加入工具箱
                            user.ShowType = info.ShowType;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 收到其他信息
        /// </summary>
        private void Client_RecivedElseData(object sender, MsgClientEventArgs e)
        {

        }

        private void Client_RecivedBlacklists(object sender, MsgClientEventArgs e)
        {
            List<object> objs = e.Obj as List<object>;
            if (objs != null)
            {
                // Every category whose FactText equals the blacklist label receives one item per
                // UserBlacklist entry. If no category matches, nothing is added.
                int tabIndex = 0;
                for (; tabIndex < toolboxUsers.Categories.Count; tabIndex++)//找到黑名单分组
                    if (toolboxUsers.Categories[tabIndex].FactText == "黑名单")
                    {
                        foreach (object obj in objs)
                        {
                            if (obj is P.UserBlacklist)
                            {
                                P.UserBlacklist ub = obj as P.UserBlacklist;
                                Image bigHeadImage = Global.GetHeadImage("0", ImageSize.P32X32);
                                // Blacklist items show the user ID as text with head image "0".
                                // Their Tag is the UserBlacklist, so the contacts double-click
                                // handler finds no ExUser and opens nothing.
                                Toolbox.Item item = new Toolbox.Item(ub.UserID.ToString(), bigHeadImage);
                                item.NotSelectedImage = Global.GetHeadImage("0", ImageSize.P16X16);
                                item.SelectedImage = bigHeadImage;
                                item.Tag = ub;
                                toolboxUsers.Categories[tabIndex].Items.Add(item);
                            }
                        }//循环结束
                    }
            }
        }
        private void Client_LoginFailed(object sender, MsgClientEventArgs e)
        {
            // A failed login shows a message and calls HideCanlePanel on the login panel.
            Global.ShowMessage("登录失败，帐号或密码错误！");
            pLogin.HideCanlePanel();
        }
        private void Client_LoginElse(object sender, MsgClientEventArgs e)
        {
            // A login from elsewhere returns the window to the login view: the login panel is
            // shown again and the title panel is hidden.
            Global.ShowMessage("此帐号在别处登录，您被强制下线！");
            pLogin.HideCanlePanel();
            pLogin.Visible = true;
            panelTitle.Visible = false;
        }
        /// <summary>
        /// 登录成功，收到自身超级头文件信息
        /// </summary>
        private void Client_Logined(object sender, MsgClientEventArgs e)
        {
            // The Auth reply supplies the user ID and profile. These replace what was typed at
            // login and are saved through OpeRecordDB.SaveAuth.
            P.Auth auth = e.Obj as P.Auth;
            if (auth != null)
            {
                Global.loginInfo.UserID = auth.UserID.ToString();
                Global.loginInfo.HeadID = auth.HeadID;
                Global.loginInfo.IsCustomHead = auth.IsCustomHead;
                Global.loginInfo.UserName = auth.UserName;
                OpeRecordDB.SaveAuth(Global.loginInfo);//保存登录信息
                labelUserName.Text = auth.UserName+"(" + auth.UserID+")";
                // A folder named after the user ID under the working directory holds this user's
                // data, including the ArrivalImage cache and the message database.
                DirectoryInfo di = new DirectoryInfo(auth.UserID.ToString());
                if (!di.Exists) di.Create();//创建用户数据目录

                //复制消息记录数据库文件到自己的数据文件目录
                string dbFile = auth.UserID.ToString() + "\\Record.mdb";//目标文件
                // The template Record.db is copied only when the user has no database yet, so
                // existing history is kept. The static SQLite connection string is then pointed at
                // this user's file.
                if (!File.Exists(dbFile)) File.Copy("Record.db", dbFile);
                //修改消息记录存放
                DaldaNix.SQLiteData.SQLiteDBHelper.connectionString = "data source=" + dbFile;
            }
            //显示主界面
            this.IsSuccessLogin = true;
            // The UI switch runs even when the payload is not an Auth. The status button copies
            // its image, text and tag from the login panel's button, so both show the status
            // chosen at login.
            ButStatus.Image = pLogin.ButStatus.Image;
            ButStatus.HeaderText = pLogin.ButStatus.HeaderText;
            ButStatus.Tag = pLogin.ButStatus.Tag;
            MyHeadBut.Image = pLogin.pictureBox1.Image;
            pLogin.Visible = false;
            panelTitle.Visible = true;

        }
        /// <summary>
        /// 收到注册的信息
        /// </summary>
        private void Client_RecivedUserRegister(object sender, MsgClientEventArgs e)
        {
            // The server-assigned ID is stored only while the registration dialog is alive.
            // pLogin_Register reads it after the dialog closes.
            if (RegisterForm != null && !RegisterForm.IsDisposed)
            {
                P.UserRegister user = e.Obj as P.UserRegister;
                if (user != null)
                {
                    RegisterForm.IsReturn = true;
                    RegisterForm.UserID = user.UserID;
                }
            }
        }
        /// <summary>
        /// 收到房间的所有用户信息，原始数据发送方式每个房间一次
        /// </summary>
        private void Client_RecivedRoomData(object sender, MsgClientEventArgs e)
        {
            List<object> objs = e.Obj as List<object>;
            if (objs != null)
            {
                foreach (object obj in objs)
                {
                    if (obj is P.RoomUser)
                    {
                        P.RoomUser info = obj as P.RoomUser;
                        // Rooms are reached through the Global.Rooms indexer, so this room's base
                        // info must have been received first. Each user is added to the cached
                        // room and, when the room's talk window is open, to that window too.
                        Global.Rooms[info.RoomID].AddUser(info);
                        if (Global.Rooms[info.RoomID].formTalk != null && !Global.Rooms[info.RoomID].formTalk.IsDisposed) Global.Rooms[info.RoomID].formTalk.addUser(info);
                    }
                }
            }
        }

        /// <summary>
        /// The delegate matches the Client_* handler signature, so each handler can be wrapped and
        /// passed to Control.Invoke with its sender and arguments.
        /// </summary>
        private delegate void OnRecivedMsg(object sender, MsgClientEventArgs e);

        private void Client_ConnectOutTime(object sender, MsgClientEventArgs e)
        {
            // A timeout only reports the problem and restores the login panel's buttons.
            Global.ShowMessage("连接服务器超时，请检查网络是否正常！");
            pLogin.HideCanlePanel();
        }

        private void Client_Disconnected(object sender, MsgClientEventArgs e)
        {
            // IsSuccessLogin is set only by Client_Logined. It decides whether a disconnect
            // returns to the login panel or only shows the offline status.
            if (!IsSuccessLogin)
            {
                pLogin.HideCanlePanel();
                pLogin.Visible = true;
            }
            else
            {
                ButStatus.SetShowType(Daldanix.Enum.ShowType.Offline);
            }//如果没有登录成功，让暂停按钮隐藏，登录按钮显示
        }

        /// <summary>
        /// 创建联系人工具箱
        /// </summary>
        private void IniUsersListBox()
        {
            // The contacts toolbox goes into the first tab page and the rooms toolbox into the
            // second. IniListBox runs only after each toolbox has been added to its page.
            toolboxUsers = new Toolbox(false);
            this.toolboxUsers.DragItemBefore += new Toolbox.DragItemBeforeEventHandler(toolboxUsers_DragItemBefore);//做合法性检查
            // Double-click opens a talk window only when the selected item's Tag is an ExUser.
            toolboxUsers.DoubleClick+=(s,e)=>
            {
                if (toolboxUsers.SelectedItem != null)
                {
                    Toolbox.Item item = toolboxUsers.SelectedItem;
                    ExUser user=item.Tag as ExUser ;
                    if (user != null) Global.ShowTalkForm(user);
                }
            };
            tabPageEx1.Controls.Add(toolboxUsers);
            this.toolboxUsers.IniListBox();
            // Every row in the contacts list takes the toolbox's selected-item height.
            this.toolboxUsers.ItemHeight = toolboxUsers.SelectItemHeight;
            toolboxRooms = new Toolbox(false);
            toolboxRooms.DoubleClick += (s, e) =>
            {
                if (toolboxRooms.SelectedItem != null)
                {
                    Toolbox.Item item = toolboxRooms.SelectedItem;
                    ExRoom room = item.Tag as ExRoom;
                    if (room != null) Global.ShowTalkForm(room);
                }
            };
            tabPageEx2.Controls.Add(toolboxRooms);
            this.toolboxRooms.IniListBox();
        }
        /// <summary>
        /// 监测移动是否合法
        /// </summary>
        private void toolboxUsers_DragItemBefore(object sender, ToolboxEventArgs e)
        {
            if (e.Tab != null)
            {
                // A tab without an ExGroup tag is checked against a new ExGroup instead of null.
                // Group ID -10 is the value both checks treat as the blacklist.
                ExGroup group=e.Tab.Tag is ExGroup?(ExGroup)e.Tab.Tag : new ExGroup() ;
                if (group.GroupID == -10)//目标是黑名单
                {
                    // Only Yes lets the drag proceed. No, Cancel (the default button) and closing
                    // the box all cancel it. The source check below runs independently, so one
                    // drag can raise two prompts.
                    if (MessageBox.Show("确定要将用户移至黑名单吗？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) != DialogResult.Yes)
                        e.Cancel = true;
                }
                // The source group is taken from the tab that owns the dragged item.
                Toolbox.Tab fromTab = e.Item.Owner as Toolbox.Tab;
                ExGroup fromGroup = fromTab.Tag is ExGroup ? (ExGroup)fromTab.Tag : new ExGroup();
                if (fromGroup.GroupID == -10)//如果从黑名单处拖动
                {
                    if (MessageBox.Show("确定要将用户从黑名单添加为好友吗？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) != DialogResult.Yes)
                        e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// 在线状态按钮改变事件
        /// </summary>
        private void ButStatus_ShowTypeChanged(object sender, EventArgs e)
        {
            // Any status other than Offline logs in again with the saved credentials when the
            // connection is down, or sends the new status over the live connection. Choosing
            // Offline disconnects.
            if (ButStatus.ShowType != Daldanix.Enum.ShowType.Offline)
            {
                if (!Client.IsConnection) Client.ReadyLogin(Global.loginInfo.UserID, Encryption.Decrypt3DES(Global.loginInfo.Password), ButStatus.ShowType);
                else Client.SetChangeShowType(ButStatus.ShowType);
            }
            else
            {
                Client.Disconnect();
            }
        }

        /// <summary>
        /// 改变消息提示图片
        /// </summary>
        private void TimerFlicker_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Each 500 ms tick alternates between the blank icon and the first queued entry's
            // image. With one queued entry and isNullImage false, one tick shows the image and
            // sets the flag, and the next shows the blank icon, giving a one-second blink cycle.
            if (Global.RecMsgs.Count > 0)
            {
                if (isNullImage)
                {
                    notifyIcon1.Icon = FlickerNullIcon;
                    isNullImage = false;
                }
                else
                {
                    notifyIcon1.Icon = Global.RecMsgs[0].image;
                    isNullImage = true;
                }
            }
            else
            {
                // Once the queue is empty, the normal icon is restored and the timer stops itself
                // until a handler enables it again.
                notifyIcon1.Icon = global::DaldaNix.Properties.Resources.community;
                timerFlicker.Enabled = false;//关闭定时器
            }
        }
        /// <summary>
        /// 任务栏图标单击
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            // Only the first queued entry is handled per click.
            if (Global.RecMsgs.Count > 0)
            {
                switch (Global.RecMsgs[0].msgType)
                {
                    case MsgType.requestAddFriend:
                    FormRespondAddFriendorRoom f1 = new FormRespondAddFriendorRoom(FormRespondAddFriendorRoom.AddType.RequestAddFriend, Global.RecMsgs[0].Tag as P.InviteMsg);
                        f1.Show();
                        f1.Activate();
                        // Request and invite entries are removed from the queue once their
                        // response form is open. This handler does not remove user or room message
                        // entries; it only opens their talk window.
                        Global.RecMsgs.Remove(Global.RecMsgs[0]); break;
                    case MsgType.inviteAddRoom:
                    FormRespondAddFriendorRoom f2 = new FormRespondAddFriendorRoom(FormRespondAddFriendorRoom.AddType.InviteAddRoom, Global.RecMsgs[0].Tag as P.InviteMsg);
                        f2.Show();
                        f2.Activate();
                        Global.RecMsgs.Remove(Global.RecMsgs[0]); break;
                    case MsgType.requestAddRoom:
                    FormRespondAddFriendorRoom f3 = new FormRespondAddFriendorRoom(FormRespondAddFriendorRoom.AddType.RequestAddRoom, Global.RecMsgs[0].Tag as P.InviteMsg);
                        f3.Show();
                        f3.Activate();
                        Global.RecMsgs.Remove(Global.RecMsgs[0]); break;
                    case MsgType.userMsg: ExUser user=Global.GetUser(Global.RecMsgs[0].ID);if(user!=null)Global.ShowTalkForm(user); break;
                    case MsgType.roomMsg: ExRoom room = Global.GetRoom(Global.RecMsgs[0].ID); if (room != null) Global.ShowTalkForm(room); break;
                    default:break;
                }
            }
        }
        /// <summary>
        /// 任务栏图标单击双击
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // While a registration dialog is alive, double-clicking the tray icon brings that
            // dialog forward instead of the main form. Otherwise the main form is restored, made
            // TopMost and shown.
            if (RegisterForm != null && !RegisterForm.IsDisposed)
            {
                RegisterForm.Show();
                RegisterForm.Activate();
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                this.TopMost = true;
                this.Show();//从系统隐藏区返回
            }
        }
    }
}
