/*
 * Runs the search window for finding users and groups: each search button fills a reusable P.Query
 * from the input controls, raises CreateMsgAfter so a listener can send it, then disables itself
 * and starts a timer. Results come back through AddQueryUsers or AddQueryRooms, which set a flag
 * that the timer reads to re-enable the button; otherwise the timer gives up once its tick counter
 * passes 40. Hovering over a result row stores it as the current selection and floats a small
 * toolbar and underline beside it. The toolbar's add button opens one add form per user or group,
 * tracked in lists on Global.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace DaldaNix
{
    //找人找群
    public partial class FormQuery : Form
    {
        /// <summary>
        /// One query object per tab lives as long as the form and is overwritten on each search, so
        /// fields a search does not set keep their earlier values.
        /// </summary>
        P.Query qUser = new P.Query();
        P.Query qRoom = new P.Query();
        /// <summary>
        /// Set false when a search is sent and true when results are added; the matching timer
        /// reads it to end the wait.
        /// </summary>
        bool isReturnQueryUsers = false;
        bool isReturnQueryRooms =false;
        /// <summary>
        /// Tick counters for the two waits; they are reset only when a wait ends.
        /// </summary>
        int QueryUsersCount = 0;
        int QueryRoomsCount = 0;

        public FormQuery()
        {
            InitializeComponent();

            // These name System.EventHandler in full because the nested delegate called
            // EventHandler declared below hides it inside this class.
            this.cmdFindRooms.Click += new System.EventHandler(cmdFindRooms_Click);
            this.cmdFindUsers.Click += new System.EventHandler(cmdFindUsers_Click);
            this.ListViewUsers.MouseMove += new MouseEventHandler(ListViewUsers_MouseMove);
            this.listViewRooms.MouseMove += new MouseEventHandler(listViewRooms_MouseMove);
            this.tsButAddRoom.Click += new System.EventHandler(tsButAddRoom_Click);
            this.tsButAddFriend.Click += new System.EventHandler(tsButAddFriend_Click);
            this.tsButShowUserCard.Click += new System.EventHandler(tsButShowUserCard_Click);
            this.tsButShowRoomCard.Click += new System.EventHandler(tsButShowRoomCard_Click);
            
        }

        #region 属性
        public int UsersPageCount { get; set; }
        public int RoomsPageCount { get; set; }
        #endregion

        #region 页面事件
        //找好友
        private void cmdFindUsers_Click(object sender, EventArgs e)
        {
            //查找好友
            this.ListViewUsers.Items.Clear();
            this.qUser.QueryClass = P.QueryClass.Friend;
            this.qUser.NameOrID = this.textBoxUserName.Text.Trim();

            // The mapping follows the item order of cBoxSex: 0 any, 1 male, 2 female. If
            // SelectedIndex is -1, no branch runs and Sex keeps its previous value.
            if (this.cBoxSex.SelectedIndex == 0) { this.qUser.Sex = P.QuerySex.All; }
            else if (this.cBoxSex.SelectedIndex == 1) { this.qUser.Sex = P.QuerySex.Boy; }
            else if (this.cBoxSex.SelectedIndex == 2) { this.qUser.Sex = P.QuerySex.Girl; }

            // Indexes follow the six items of cBoxAge in order; for example, index 3 ("23-30岁")
            // gives QueryAge.v23_30.
            if (this.cBoxAge.SelectedIndex == 0) { this.qUser.Age = P.QueryAge.All; }
            else if (this.cBoxAge.SelectedIndex == 1) { this.qUser.Age = P.QueryAge.z18; }
            else if (this.cBoxAge.SelectedIndex == 2) { this.qUser.Age = P.QueryAge.v18_22; }
            else if (this.cBoxAge.SelectedIndex == 3) { this.qUser.Age = P.QueryAge.v23_30; }
            else if (this.cBoxAge.SelectedIndex == 4) { this.qUser.Age = P.QueryAge.v31_40; }
            else if (this.cBoxAge.SelectedIndex == 5) { this.qUser.Age = P.QueryAge.v40g; }

            if (this.checkBoxOnline.Checked) { this.qUser.ShowType = true; }
            else { this.qUser.ShowType = false; }
            // Every new search starts from the first page.
            this.qUser.PageIndex = 0;
            this.UsersPageCount = 0;
            // The query is handed to the CreateMsgAfter subscribers. With none subscribed, nothing
            // is sent and the button stays disabled until the timer's counter passes 40.
            this.OnCreateMsgAfter(this.qUser);

            this.isReturnQueryUsers = false;
            // The button stays disabled until the timer sees a reply or gives up.
            this.cmdFindUsers.Enabled = false;
            this.timerQueryUsers.Enabled = true;
        }

        private void cmdFindRooms_Click(object sender, EventArgs e)
        {
            //查找群
            this.listViewRooms.Items.Clear();
            this.qRoom.QueryClass = P.QueryClass.Room;
            this.qRoom.NameOrID = this.textBoxRoomName.Text.Trim();
            this.qRoom.PageIndex = 0;
            this.RoomsPageCount = 0;
            // Room searches set only the class, text and page, so the other fields of qRoom are
            // left as they were.
            this.OnCreateMsgAfter(this.qRoom);

            this.isReturnQueryRooms = false;
            this.cmdFindRooms.Enabled = false;
            this.timerQueryRoom.Enabled = true;
        }
        #endregion

        #region 方法
        //添加查询得到的用户
        public void AddQueryUsers(List<P.QueryUser> qus)
        {
            // Marking the reply before adding rows lets the next timer tick re-enable the search
            // button, even when the list is empty.
            this.isReturnQueryUsers = true;
            foreach (P.QueryUser qu in qus)
            {
                // Head images are cached in imageListUsers under the HeadID text, so each distinct
                // head is loaded once and later rows reuse it by key; two users with HeadID 5 both
                // use key "5".
                if (this.imageListUsers.Images[qu.HeadID.ToString()] == null) this.imageListUsers.Images.Add(qu.HeadID.ToString(), Global.GetHeadImage(qu.HeadID, ImageSize.P20X20));

                ListViewItem item = new ListViewItem(qu.UserName); item.ImageKey = qu.HeadID.ToString();
                ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem(); subItem.Text = qu.UserID.ToString();
                item.SubItems.Add(subItem);
                // A true qu.Sex shows female; false shows male.
                ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem(); subItem2.Text = "男"; if (qu.Sex) subItem2.Text = "女";
                item.SubItems.Add(subItem2);
                ListViewItem.ListViewSubItem subItem3 = new ListViewItem.ListViewSubItem(); subItem3.Text = qu.Age.ToString();
                item.SubItems.Add(subItem3);
                // Any ShowType above zero shows as online.
                ListViewItem.ListViewSubItem subItem4 = new ListViewItem.ListViewSubItem(); subItem4.Text = "离线"; if (qu.ShowType > 0) subItem4.Text = "在线";
                item.SubItems.Add(subItem4);
                // The Tag keeps the whole result so the hover handler can read the ID and
                // AddCondition back from the row.
                item.Tag = qu;
                this.ListViewUsers.Items.Add(item);
            }
        }
        //添加查询得到的群
        public void AddQueryRooms(List<P.QueryRoom> qrs)
        {
            this.isReturnQueryRooms = true;
            foreach (P.QueryRoom qr in qrs)
            {

                // Index 0 of ımageList1 is the group icon set in the designer.
                ListViewItem item = new ListViewItem(qr.RoomName); item.ImageIndex = 0;
                ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem(); subItem.Text = qr.RoomID.ToString();
                item.SubItems.Add(subItem);
                // Shows current over maximum members; for example, UsersCount 35 and MaxUsersCount
                // 200 give "35/200".
                ListViewItem.ListViewSubItem subItem2 = new ListViewItem.ListViewSubItem(); subItem2.Text = string.Format("{0}/{1}", qr.UsersCount, qr.MaxUsersCount);
                item.SubItems.Add(subItem2); item.Tag = qr;
                this.listViewRooms.Items.Add(item);
            }
        }
        #endregion

        #region 内部方法
        private void FormQuery_Load(object sender, EventArgs e)
        {
            // Selecting the first item ("不限") on load makes the index mappings in
            // cmdFindUsers_Click match a branch on the first search.
            this.cBoxAge.SelectedIndex = 0;
            this.cBoxSex.SelectedIndex = 0; 
        }
        #endregion

        #region 定义事件,具体事件函数要能自动加入
        /// <summary>
        /// Signature for CreateMsgAfter; its name hides System.EventHandler within this class.
        /// </summary>
        public delegate void EventHandler(object sender, P.Query Msg);
        public event EventHandler CreateMsgAfter;//搜索用户或群

        private void OnCreateMsgAfter(P.Query msg)
        {
            // Subscribers run synchronously, before the calling click handler disables its button
            // and starts the timer.
            if (CreateMsgAfter != null) CreateMsgAfter(this, msg);
        }
        #endregion


        #region 属性
        /// <summary>
        /// Hover state is set by the MouseMove handlers and read by the toolbar buttons, so a
        /// button acts on the last row under the pointer.
        /// </summary>
        private ListViewItem SelectItemRoom = null;
        private ListViewItem SelectItemUser = null;
        private P.QueryRoom SelectRoom = null;
        private P.QueryUser SelectUser = null;
        #endregion

        #region 事件
        private void listViewRooms_MouseMove(object sender, MouseEventArgs e)
        {
            // GetItemAt takes client coordinates of the list view and returns null when no row is
            // under the pointer.
            this.SelectItemRoom = this.listViewRooms.GetItemAt(e.X, e.Y);

            if (this.SelectItemRoom == null)
            {
                this.panelLineRoom.Visible = false;
                ToolStripRoom.Visible = false; this.SelectRoom = null;
            }
            else
            {
                this.SelectRoom = this.SelectItemRoom.Tag as P.QueryRoom;
                // The add button appears only when Global does not already know the group and
                // AddCondition is not 2, the value the add handler treats as refusing joins.
                if (Global.GetRoom(this.SelectRoom.RoomID) == null && this.SelectRoom.AddCondition!=2)
                    this.tsButAddRoom.Visible = true;
                else
                    this.tsButAddRoom.Visible = false;
                // The toolbar is placed in the tab page's coordinates: the list's origin plus the
                // row offset. With the list at Top 70 and a row at Y 20, the toolbar's top is 90,
                // to the right of the row's width.
                this.ToolStripRoom.Left = this.listViewRooms.Left + this.SelectItemRoom.Bounds.Width;
                this.ToolStripRoom.Top = this.listViewRooms.Top + this.SelectItemRoom.Position.Y;
                this.ToolStripRoom.Visible = true;

                this.panelLineRoom.Visible = true;
                this.panelLineRoom.Left = this.listViewRooms.Left;
                this.panelLineRoom.Width = this.SelectItemRoom.Bounds.Width;
                // The underline sits just below the bottom edge of the hovered row.
                this.panelLineRoom.Top = this.listViewRooms.Top + this.SelectItemRoom.Position.Y + this.SelectItemRoom.Bounds.Height;
            }
        }

        private void ListViewUsers_MouseMove(object sender, MouseEventArgs e)
        {
            this.SelectItemUser = this.ListViewUsers.GetItemAt(e.X, e.Y);

            if (this.SelectItemUser == null)
            {
                this.panelLineUser.Visible = false;
                this.ToolStripUser.Visible = false; 
                this.SelectUser = null;
            }
            else
            {
                this.SelectUser = this.SelectItemUser.Tag as P.QueryUser;
                // Same rule as for groups: adding is offered only for users Global does not
                // already know and whose AddCondition is not 2.
                if (Global.GetUser(this.SelectUser.UserID) == null && this.SelectUser.AddCondition!=2) 
                    this.tsButAddFriend.Visible = true; 
                else
                    this.tsButAddFriend.Visible = false;
                this.ToolStripUser.Left = this.ListViewUsers.Left + this.SelectItemUser.Bounds.Width;
                this.ToolStripUser.Top = this.ListViewUsers.Top + this.SelectItemUser.Position.Y;
                this.ToolStripUser.Visible = true;

                this.panelLineUser.Left = this.ListViewUsers.Left;
                this.panelLineUser.Width = this.SelectItemUser.Bounds.Width;
                this.panelLineUser.Top = this.ListViewUsers.Top + this.SelectItemUser.Position.Y + this.SelectItemUser.Bounds.Height;
                this.panelLineUser.Visible = true;
            }
        }

        //查看群资料
        private void tsButShowRoomCard_Click(object sender, EventArgs e)
        {

        }
        //查看用户资料
        private void tsButShowUserCard_Click(object sender, EventArgs e)
        {

        }
        //加为好友
        private void tsButAddFriend_Click(object sender, EventArgs e)
        {
            // SelectUser is null after the pointer last moved off every row.
            if (this.SelectUser == null) return;
            if (this.SelectUser.AddCondition == 2)
            {
                Global.ShowMessage("对方拒绝任何人添加为好友！"); return;
            }
            // An add form already open for this user ID is reused and brought to the front instead
            // of opening a second one.
            FormAddFriendorRoom fm = Global.GetAddFriendFrm(this.SelectUser.UserID);
            if (fm == null)
            {
                fm = new FormAddFriendorRoom(this.SelectUser);
                Global.AddFriendFrms.Add(fm);
                // Removing the form when it closes keeps GetAddFriendFrm from returning a closed
                // form.
                fm.FormClosed += (System.Object s1, System.Windows.Forms.FormClosedEventArgs e1) =>
                {
                    Global.AddFriendFrms.Remove(fm);
                };
            }
            fm.Show(); fm.Activate();
        }
        //加为群成员
        private void tsButAddRoom_Click(object sender, EventArgs e)
        {
            if (this.SelectRoom == null) return;
            if (this.SelectRoom.AddCondition == 2)
            {
                Global.ShowMessage("对方拒绝任何人加入群！"); return;
            }
            // Same reuse pattern as tsButAddFriend_Click, keyed by RoomID in Global.AddRoomFrms.
            FormAddFriendorRoom fm = Global.GetAddRoomFrm(this.SelectRoom.RoomID);
            if (fm == null)
            {
                fm = new FormAddFriendorRoom(this.SelectRoom);
                Global.AddRoomFrms.Add(fm);
                fm.FormClosed += (System.Object s1, System.Windows.Forms.FormClosedEventArgs e1) =>
                {
                    Global.AddRoomFrms.Remove(fm);
                };
            }
            fm.Show(); fm.Activate();
        }
        #endregion

        //找好友超时
        private void timerQueryUsers_Tick(object sender, EventArgs e)
        {
            // The wait ends when results have arrived or the counter passes 40; at the timer's
            // default 100 ms interval that is roughly four seconds.
            if (this.isReturnQueryUsers || this.QueryUsersCount > 40)
            {
                this.timerQueryUsers.Enabled = false;
                this.cmdFindUsers.Enabled = true;
                this.QueryUsersCount = 0;
            }
            // The increment also runs on the tick that ends the wait, so the counter starts the
            // next search at 1.
            this.QueryUsersCount++;
        }
        //找群超时
        private void timerQueryRoom_Tick(object sender, EventArgs e)
        {
            // Same logic as timerQueryUsers_Tick, for group searches.
            if (this.isReturnQueryRooms || this.QueryRoomsCount > 40)
            {
                this.timerQueryRoom.Enabled = false;
                this.cmdFindRooms.Enabled = true;
                this.QueryRoomsCount = 0;
            }
            this.QueryRoomsCount++;
        }
    }
}
