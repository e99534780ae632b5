/*
 * Shows a chat room's details and member list, and turns the user's edits into command messages
 * instead of applying them itself. SetRoomData fills both tabs from an ExRoom and decides from the
 * local user's admin status whether edit and invite controls appear. Each change (base info,
 * member card, kick, admin toggle) is packaged as a P.RoomBaseInfo or P.RoomUser and handed out
 * through CreateMsgAfter with cmdType set. The host later calls SetRoomManager, SetRoomUserCard,
 * SetRoomBaseInfo or DelRoomUser to bring the view in line with the result. Member actions target
 * the row under the mouse, tracked in SelectItem by ListView1_MouseMove, not the ListView
 * selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IMLibrary.Controls.KRBTabControl;
using IMLibrary.Controls;
using IMLibrary.Controls.ExControls;
using GenericCommandLink;
using Daldanix.Enum;
using Daldanix;
namespace DaldaNix
{
    public partial class FormSetRoom : Form
    {
        /// <summary>
        /// Custom two-argument handler: the second argument is the outgoing message object, either
        /// a P.RoomBaseInfo or a P.RoomUser depending on the command.
        /// </summary>
        public delegate void EventHandler(object sender, object Msg);
        public event EventHandler CreateMsgAfter;
        /// <summary>
        /// Stores the command before raising the event, so a subscriber can read cmdType from the
        /// sender to tell which kind of message the object argument holds.
        /// </summary>
        private void OnCreateMsgAfter(CommandType cmd, object msg)
        {
            cmdType = cmd;
            if (this.CreateMsgAfter != null)
            {
                this.CreateMsgAfter(this, msg);
            }
        }
        /// <summary>
        /// Command of the most recent message raised through CreateMsgAfter; the form itself only
        /// writes it, from OnCreateMsgAfter.
        /// </summary>
        public CommandType cmdType { get; private set; }

        /// <summary>
        /// Invite window kept between clicks so that a second click re-shows it instead of opening
        /// another; it is rebuilt once it has been disposed.
        /// </summary>
        private FormInviteFriends formInviteFriends;

        /// <summary>
        /// Set only by SetRoomData when the local user's room entry has Admin; it gates the hover
        /// toolbar in ListView1_MouseMove.
        /// </summary>
        private bool SelfIsManager = false;   //本人是否是管理员
        private bool SelfIsCreater = false;   //本人是否是创建者
        /// <summary>
        /// Stays 0 until SetRoomData runs, and every Global lookup in this form uses it, so
        /// SetRoomData must come before any member action.
        /// </summary>
        private uint RoomID = 0;//当前群ID
        /// <summary>
        /// Snapshot from getRoombaseInfoString, taken when edit mode starts; saving compares
        /// against it to skip sending unchanged data.
        /// </summary>
        private string oldRoombaseInfoString = "";
        /// <summary>
        /// Row currently under the mouse, or null when the pointer is over empty space; toolbar
        /// actions and card editing all act on this row.
        /// </summary>
        private ListViewItem SelectItem = null;
        public FormSetRoom()
        {
            InitializeComponent();
            this.ListView1.MouseMove += new MouseEventHandler(this.ListView1_MouseMove);
            //锁定列，不让拖动和改变大小
            this.ListView1.ColumnWidthChanging += (s, e) =>
                {
                    e.NewWidth = this.ListView1.Columns[e.ColumnIndex].Width;
                    e.Cancel = true;
                };
            this.ListView1.SelectedIndexChanged += new System.EventHandler(ListView1_SelectedIndexChanged);
            this.ListView1.Click += new System.EventHandler(ListView1_Click);
            tsButDelUser.Click += new System.EventHandler(this.tsButDel_Click);
            tsButSetManager.Click += new System.EventHandler(this.tsButSetManager_Click);
            tsButDelManager.Click += new System.EventHandler(this.tsButDelManager_Click);
            tsButEditCard.Click += new System.EventHandler(this.tsButEditCard_Click);
            this.textBoxCard.KeyDown += new KeyEventHandler(this.textBoxCard_KeyDown);
            this.butInvAddRoomUser.Click += (s, e) => { showFormInviteFriends(); };
            this.linkLabelSave.Click += new System.EventHandler(linkLabelSave_Click);
            // Starts in read-only mode; SetRoomData later overrides the edit link's visibility
            // according to admin status.
            setControls(false);
        }

        private void linkLabelSave_Click(object sender, EventArgs e)
        {
            // An empty or whitespace-only name is rejected before any comparison or message is
            // built.
            if (textBoxRoomName.Text.Trim() == string.Empty)
            { Global.ShowMessage("群名不能为空！"); textBoxRoomName.Focus(); return; }
            // Example: name "A", remark name "", notice "N", remark "", second radio checked gives
            // "AN2"; if the snapshot is also "AN2" nothing is sent.
            string str = getRoombaseInfoString();
            if (str == oldRoombaseInfoString)
            {
                Console.WriteLine("群数据未变化，不会提交服务器。");
            }
            else
            {
                P.RoomBaseInfo r = new P.RoomBaseInfo();
                r.RoomID = this.RoomID;
                // Radio order maps to AddCondition 0, 1, 2, the reverse of the mapping SetRoomData
                // uses when loading.
                if (radioAddCondition1.Checked)
                    r.AddCondition = 0;
                else if (radioAddCondition2.Checked)
                    r.AddCondition = 1;
                else if (radioAddCondition3.Checked)
                    r.AddCondition = 2;
                r.RoomName = textBoxRoomName.Text.Trim();
                r.Notice = textBoxNotice.Text.Trim();
                r.Remark = textBoxRemark.Text.Trim();
                // The remark name box is hidden by the designer, but its text is still sent and
                // still counted in the change check.
                r.RemarkName = textBoxRemarkName.Text.Trim();
                OnCreateMsgAfter(CommandType.编辑群基础信息, r);
            }
        }

        #region 编辑名片
        /// <summary>
        /// Enter commits the card edit through the same path as clicking the list.
        /// </summary>
        void textBoxCard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                textBoxCardVisible();
            }
        }
        /// <summary>
        /// Any click on the list commits a pending card edit and hides the overlay box.
        /// </summary>
        void ListView1_Click(object sender, EventArgs e)
        {
            textBoxCardVisible();
        }
        /// <summary>
        /// Sends an edit only when the overlay is showing and the trimmed text differs from the
        /// value captured when editing began; the overlay is hidden either way. The list text is
        /// not updated here; SetRoomUserCard does that when the host applies the change.
        /// </summary>
        private void textBoxCardVisible()
        {
            if (this.textBoxCard.Visible)
                if (this.textBoxCard.Text.Trim() != this.textBoxCard.OldValue)
                {
                    P.RoomUser r = new P.RoomUser();
                    r.UserID = this.textBoxCard.UserID;
                    r.UserCard = this.textBoxCard.Text.Trim();
                    OnCreateMsgAfter(CommandType.编辑群名片, r);
                }
            this.textBoxCard.Visible = false;
        }
        void tsButEditCard_Click(object sender, EventArgs e)
        {
            if (SelectItem != null)
            {
                // Clicking edit again on the same member while the box is open keeps whatever has
                // been typed instead of resetting it.
                if (this.textBoxCard.Visible && Convert.ToUInt32(SelectItem.Tag) == this.textBoxCard.UserID)
                    return;
                // Overlays the text box exactly on the card column (sub-item 2) of the hovered
                // row, offsetting by the list's position because both controls share the tab page;
                // the -2 nudges it up onto the row.
                this.textBoxCard.Width = SelectItem.SubItems[2].Bounds.Width;
                this.textBoxCard.Height = SelectItem.Bounds.Height;
                this.textBoxCard.Top = this.ListView1.Top + SelectItem.Bounds.Y - 2;
                this.textBoxCard.Left = this.ListView1.Left + SelectItem.SubItems[2].Bounds.X;
                // OldValue holds the starting card text so textBoxCardVisible can tell whether
                // anything changed.
                this.textBoxCard.OldValue = SelectItem.SubItems[2].Text;
                this.textBoxCard.Text = SelectItem.SubItems[2].Text;
                // Tag holds the member's uint user ID, set when the row was created in
                // SetRoomData.
                this.textBoxCard.UserID = Convert.ToUInt32(SelectItem.Tag);
                this.textBoxCard.Visible = true;
                this.textBoxCard.Focus();
            }
            else this.textBoxCard.Visible = false;

        }
        #endregion

        private void linkLabelEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Snapshot is taken at the moment editing starts, so pressing save straight away finds
            // no difference and sends nothing.
            oldRoombaseInfoString = getRoombaseInfoString();//需在此赋值，这样可以保证编辑完立马点保存时，不处理。
            setControls(true);
        }
        /// <summary>
        /// Joins the trimmed field texts and a digit 1 to 3 for the checked join option into one
        /// string used only for change detection.
        /// </summary>
        private string getRoombaseInfoString()
        { 
        string s="";
        s+=textBoxRoomName.Text.Trim();
        s+=textBoxRemarkName.Text.Trim();
        s+=textBoxNotice.Text.Trim();
        s+=textBoxRemark.Text.Trim();
        if (radioAddCondition1.Checked)
            s+= "1";
        else if (radioAddCondition2.Checked)
            s+= "2";
        else if (radioAddCondition3.Checked)
            s+= "3";
        return s;
        }
        /// <summary>
        /// Clicking save always returns the page to read-only mode.
        /// </summary>
        private void linkLabelSave_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            setControls(false);
        }
        /// <summary>
        /// edit true unlocks the room name, notice, remark, remark name and join options and shows
        /// save instead of edit; false reverses it. The two links share a position, so only one is
        /// visible at a time.
        /// </summary>
        private void setControls(bool edit)
        {
            linkLabelSave.Visible = edit;
            linkLabelEdit.Visible = !edit;
            textBoxRoomName.ReadOnly = !edit;
            textBoxRoomName.BackColor = Color.White;
            textBoxNotice.ReadOnly = !edit;
            textBoxRemark.ReadOnly = !edit; 
            textBoxRemarkName.ReadOnly = !edit;
            radioAddCondition1.Enabled = edit;
            radioAddCondition2.Enabled = edit;
            radioAddCondition3.Enabled = edit;
            textBoxRoomName.Focus();
        }
        /// <summary>
        /// Loads one room into the form; expected to run once, because members are appended to the
        /// list without clearing it first.
        /// </summary>
        public void SetRoomData(ExRoom room)
        {
            this.RoomID = room.BaseInfo.RoomID;
            // Runs after RoomID is set because the title is built from that field.
            SetRoomBaseInfo(room.BaseInfo);//设置窗体标题
            //设置管理员
            P.RoomUser r = Global.GetRoomUser(RoomID, Global.MsgClient.MyAuth.UserID);
            // Admin status comes from Global.GetRoomUser, not from room.Users; if no entry is
            // found the user is treated as a non-admin.
            if (r != null && r.Admin)
            {
                SelfIsManager = true;
                this.linkLabelEdit.Visible = true;
                this.butInvAddRoomUser.Visible = true;
            }
            else
            {
                this.linkLabelEdit.Visible = false;
                this.butInvAddRoomUser.Visible = false;
            }
            //检查是否为群主的如下
            if (r != null && r.UserID == room.BaseInfo.CreateUserID)
                SelfIsCreater = true;
            this.textBoxRoomID.Text = this.RoomID.ToString();
            this.textBoxRoomName.Text = room.BaseInfo.RoomName;
            this.textBoxNotice.Text = room.BaseInfo.Notice;
            this.textBoxRemark.Text = room.BaseInfo.Remark;
            this.textBoxCreateUserID.Text = room.BaseInfo.CreateUserID.ToString();
            this.textBoxRemarkName.Text = room.BaseInfo.RemarkName;
            // Selecting the first option first makes it the fallback: AddCondition 1 moves to the
            // second, 2 to the third, and any other value leaves the first checked, since radio
            // buttons in the same group box uncheck one another.
            this.radioAddCondition1.Checked = true;//第一个单选框为两个都不选时的默认单选值
            if(room.BaseInfo.AddCondition==1)
                this.radioAddCondition2.Checked = true;
            else if(room.BaseInfo.AddCondition==2)
                this.radioAddCondition3.Checked = true;
            //设置用户列表
            foreach (P.RoomUser u in room.Users)
            {
                // Head images are cached in imageList1 keyed by HeadID text, so members sharing a
                // head add only one image.
                if (imageList1.Images[u.HeadID.ToString()] == null)
                    imageList1.Images.Add(u.HeadID.ToString(), Global.GetHeadImage(u.HeadID, ImageSize.P20X20));
                string text = u.UserName;
                // Members without a name are listed by their numeric ID.
                if (text == null || text == string.Empty)
                    text = u.UserID.ToString();
                ListViewItem item = new ListViewItem(text);
                item.ImageKey = u.HeadID.ToString();
                item.Tag = u.UserID;
                ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem();
                // Role column text: the creator is labelled as owner even if also an admin; plain
                // members get an empty cell.
                if (u.UserID == room.BaseInfo.CreateUserID)
                    subitem.Text = "群主";
                else if (u.Admin)
                    subitem.Text = "管理员";
                item.SubItems.Add(subitem);
                ListViewItem.ListViewSubItem subitem1 = new ListViewItem.ListViewSubItem();
                subitem1.Text = u.UserCard;
                item.SubItems.Add(subitem1);
                ListViewItem.ListViewSubItem subitem2 = new ListViewItem.ListViewSubItem();
                subitem2.Text = u.UserLevel.ToString();
                item.SubItems.Add(subitem2);
                ListViewItem.ListViewSubItem subitem3 = new ListViewItem.ListViewSubItem();
                subitem3.Text = u.LastTalkDate;
                item.SubItems.Add(subitem3);
                this.ListView1.Items.Add(item);
                // Creator and admins both get image 0 drawn in the role column, using the row's
                // index after it has been added to the list.
                if (u.UserID == room.BaseInfo.CreateUserID)
                {
                    ListViewSubEx listViewEx = new ListViewSubEx();
                    listViewEx.ShowImage(this.ListView1, item.Index, 1, imageList1, 0);
                }
                else if (u.Admin)
                {
                    ListViewSubEx listViewEx = new ListViewSubEx();
                    listViewEx.ShowImage(this.ListView1, item.Index, 1, imageList1, 0);
                }
            }
            setLabUsersCount();
            setLabManagersCount();
        }
        /// <summary>
        /// Clears the focus flag on the selected item whenever the selection changes.
        /// </summary>
        private void ListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ListView1.SelectedItems.Count > 0)
                this.ListView1.SelectedItems[0].Focused = false;//	获取或设置一个值，该值指示该项是否具有输入焦点。
        }
        private void ListView1_MouseMove(object sender, MouseEventArgs e)
        {
            //显示在鼠标移动到的项上
            SelectItem = this.ListView1.GetItemAt(e.X, e.Y);
            if (SelectItem == null)
            {
                this.panelLine.Visible = false;
                this.ToolStrip1.Visible = false;
            }
            else
            {
                // Non-managers never see the toolbar; only the underline is shown for them.
                if (SelfIsManager)
                {
                    tsButEditCard.Visible = true;
                    if (Global.MsgClient.MyAuth.UserID == GetSelectedItemUserID())
                    {//自已
                        // A manager gets no set, remove-admin or kick buttons on their own row,
                        // only card editing.
                        tsButSetManager.Visible = false;
                        tsButDelManager.Visible = false;
                        tsButDelUser.Visible = false;
                    }
                    else
                    {
                        P.RoomUser user = Global.GetRoomUser(RoomID, GetSelectedItemUserID());
                        // If the hovered member is missing from Global's room data, the method
                        // leaves the toolbar and underline where they were.
                        if (user == null)
                            return;
                        // Only the creator gets the admin toggle; for other managers those two
                        // buttons keep the hidden state from the designer or the own-row branch.
                        if (Global.IsRoomCreater(RoomID, Global.MsgClient.MyAuth.UserID))//自己是群主
                        {
                            if (user.Admin)//是管理员
                            {
                                tsButSetManager.Visible = false;
                                tsButDelManager.Visible = true;
                            }
                            else//不是管理员
                            {
                                tsButDelManager.Visible = false;
                                tsButSetManager.Visible = true;
                            }
                        }
                        tsButDelUser.Visible = true;//删除群员
                    }
                    this.ToolStrip1.Visible = true;
                    // Places the toolbar at the row's right edge and top, in tab-page coordinates.
                    this.ToolStrip1.Left = this.ListView1.Left + SelectItem.Bounds.Width;
                    this.ToolStrip1.Top = this.ListView1.Top + SelectItem.Position.Y;
                }
                else this.ToolStrip1.Visible = false;
                this.panelLine.Visible = true;
                this.panelLine.Left = this.ListView1.Left;
                this.panelLine.Width = SelectItem.Bounds.Width;
                // The one-pixel panel acts as an underline just below the hovered row.
                this.panelLine.Top = this.ListView1.Top + SelectItem.Position.Y + SelectItem.Bounds.Height;
            }
        }
        //踢人
        private void tsButDel_Click(object sender, EventArgs e)
        {
            if (SelectItem != null)
            {
                if (IsCreate())
                {
                    Global.ShowMessage("不能对群主进行操作！");
                    return;
                }
                P.RoomUser r = Global.GetRoomUser(RoomID, GetSelectedItemUserID());
                if (r == null)
                    return;
                if (Global.ShowYNCMessage("确定要删除用户  " + r.UserName + "(" + r.UserID + ")  吗？") == DialogResult.Yes)
                {
                    P.RoomUser msg = new P.RoomUser();
                    msg.UserID = r.UserID;
                    OnCreateMsgAfter(CommandType.删除群用户, msg);
                }
            }
        }
        /// <summary>
        /// Same checks as kicking; the message carries the ID with Admin set to true, and the host
        /// applies it through SetRoomManager.
        /// </summary>
        private void tsButSetManager_Click(object sender, EventArgs e)//选中项设置其为管理员
        {
            if (SelectItem != null)
            {
                if (IsCreate())
                {
                    Global.ShowMessage("不能对群主进行操作！");
                    return;
                }
                P.RoomUser r = Global.GetRoomUser(RoomID, GetSelectedItemUserID());
                if (r == null)
                    return;
                if (Global.ShowYNCMessage("确定要将用户  " + r.UserName + "(" + r.UserID + ")  设置为管理员吗？") == DialogResult.Yes)
                {
                    P.RoomUser msg = new P.RoomUser();
                    msg.UserID = r.UserID;
                    msg.Admin = true;
                    OnCreateMsgAfter(CommandType.设置群用户, msg);
                }
            }
        }
        /// <summary>
        /// Mirror of the set-admin handler, sending Admin false under the same command type.
        /// </summary>
        private void tsButDelManager_Click(object sender, EventArgs e)//删除管理员
        {
            if (SelectItem != null)
            {
                if (IsCreate())
                {
                    Global.ShowMessage("不能对群主进行操作！");
                    return;
                }        
                P.RoomUser r = Global.GetRoomUser(RoomID, GetSelectedItemUserID());
                if (r == null)
                    return;
                if (Global.ShowYNCMessage("确定要将管理员  " + r.UserName + "(" + r.UserID + ")  设置为普通成员吗？") == DialogResult.Yes)
                {
                    P.RoomUser msg = new P.RoomUser();
                    msg.UserID = r.UserID;
                    msg.Admin = false;
                    OnCreateMsgAfter(CommandType.设置群用户, msg);
                }
            }
        }
        //检查是否群主
        private bool IsCreate()
        {
            P.RoomUser r = Global.GetRoomUser(RoomID, GetSelectedItemUserID());
            if (r == null)
                return false;
            ExRoom room= Global.GetRoom(RoomID);
            if (room == null)
                return false;
            if (r.UserID == room.BaseInfo.CreateUserID)//1.群主不能操作群主。2.管理员不能操作群主。
                return true;
            return false;
        }
        /// <summary>
        /// Returns 0 when no row is under the mouse.
        /// </summary>
        private uint GetSelectedItemUserID()
        {
            if (SelectItem != null)
            {
                return Convert.ToUInt32(SelectItem.Tag);
            }
            return 0;        
        }
        private bool IsAdmin()
        {
            P.RoomUser r = Global.GetRoomUser(RoomID, GetSelectedItemUserID());
            if (r == null)
                return false;
            return r.Admin;
        }
        //弹出添加群成员的窗体
        private void showFormInviteFriends()
        {
            // A fresh invite window is told every current member ID so those users can be told
            // apart from new invitees.
            if (formInviteFriends == null || formInviteFriends.IsDisposed)
            {
                formInviteFriends = new FormInviteFriends();
                foreach (ListViewItem item in ListView1.Items)
                    formInviteFriends.AddRoomExsitUser(Convert.ToUInt32(item.Tag));
                // Invitations are sent when the invite window closes, and only if it returns a
                // non-empty ID string.
                formInviteFriends.FormClosing += (s, e) => 
                {
                    string usersID=formInviteFriends.GetInvitedUsersID();
                    if (usersID != null && usersID.Length > 0)
                        Global.MsgClient.InviteAddRoom(RoomID, usersID);
                };
            }
            // Activate brings a window that is already open to the front.
            formInviteFriends.Show();
            formInviteFriends.Activate();//进入激活状态，更准确的说激活的是该类对应的实例
        }

        #region 设置群中的用户信息
        /// <summary>
        /// Image index 0 marks an admin in the role column and -1 clears it; the manager count is
        /// then rebuilt.
        /// </summary>
        public void SetRoomManager(uint userID, bool isManager)
        {
            foreach (ListViewItem item in ListView1.Items)
                if (Convert.ToUInt32(item.Tag) == userID)
                {
                    if (isManager)
                    {
                        ListViewSubEx lis = new ListViewSubEx();
                        lis.ShowImage(this.ListView1, item.Index, 1, imageList1, 0);
                        item.SubItems[1].Text = "管理员";
                    }
                    else
                    {
                        ListViewSubEx lis = new ListViewSubEx();
                        lis.ShowImage(this.ListView1, item.Index, 1, imageList1, -1);
                        item.SubItems[1].Text = "";
                    }
                    setLabManagersCount();
                    break;
                }
        }
        public void SetRoomUserCard(uint userID, string userCard)
        {
            foreach (ListViewItem item in ListView1.Items)
                if (Convert.ToUInt32(item.Tag) == userID)
                {
                    // A null card is shown as an empty cell.
                    if(userCard==null)
                        userCard="";
                    item.SubItems[2].Text = userCard;
                    break;
                }
        }
        #endregion

        #region 设置群基础信息
        /// <summary>
        /// Title combines the given room name with the form's stored RoomID, not an ID from the
        /// argument.
        /// </summary>
        public void SetRoomBaseInfo(P.RoomBaseInfo roomBaseInfo)
        { this.Text = String.Format("{0}({1})群信息", roomBaseInfo.RoomName, RoomID); }
        
        #endregion

        //删除用户
        public void DelRoomUser(uint userID)
        {
            foreach (ListViewItem item in ListView1.Items)
                if (Convert.ToUInt32(item.Tag) == userID)
                {
                    this.ListView1.Items.Remove(item);
                    setLabUsersCount();
                    break;
                }
        }
        /// <summary>
        /// Example: 37 rows shows "37/500 人"; the 500 is a fixed literal.
        /// </summary>
        private void setLabUsersCount()
        { this.labUsersCount.Text = string.Format("{0}/{1} 人", ListView1.Items.Count, 500); }
        /// <summary>
        /// Admin status is read from Global.GetRoomUser for each row rather than from the role
        /// text, so the count follows that data; members it cannot find are not counted.
        /// </summary>
        private void setLabManagersCount()
        { 
            int count=0;
            foreach (ListViewItem item in ListView1.Items)
            {
                P.RoomUser u = Global.GetRoomUser(RoomID, Convert.ToUInt32(item.Tag));
                if (u != null && u.Admin)
                    count++;
            }
            this.labManagersCount.Text = string.Format("{0}/{1} 人", count, 15);
        }

        private void FormSetRoom_Load(object sender, EventArgs e)
        {
            // Matches the hover toolbar's background to the list so it blends with the row it sits
            // on.
            this.ToolStrip1.FormBackColor = this.ListView1.BackColor;
        }
    }
}
