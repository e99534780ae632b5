namespace DaldaNix
{
    partial class FormQuery
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormQuery));
            this.krbTabControl1 = new IMLibrary.Controls.KRBTabControl.KRBTabControl();
            this.tabPageEx2 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.ToolStripUser = new IMLibrary.Controls.Win8form.SharpToolStrip();
            this.tsButAddFriend = new System.Windows.Forms.ToolStripButton();
            this.tsButShowUserCard = new System.Windows.Forms.ToolStripButton();
            this.panelLineUser = new System.Windows.Forms.Panel();
            this.ListViewUsers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.imageListUsers = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxUserName = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.cmdFindUsers = new GenericCommandLink.CommandLink();
            this.checkBoxOnline = new IMLibrary.Controls.ExControls.CheckBoxEx();
            this.cBoxAge = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cBoxSex = new System.Windows.Forms.ComboBox();
            this.tabPageEx1 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.ToolStripRoom = new IMLibrary.Controls.Win8form.SharpToolStrip();
            this.tsButAddRoom = new System.Windows.Forms.ToolStripButton();
            this.tsButShowRoomCard = new System.Windows.Forms.ToolStripButton();
            this.panelLineRoom = new System.Windows.Forms.Panel();
            this.listViewRooms = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.ımageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBoxRoomName = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.cmdFindRooms = new GenericCommandLink.CommandLink();
            this.timerQueryUsers = new System.Windows.Forms.Timer(this.components);
            this.timerQueryRoom = new System.Windows.Forms.Timer(this.components);
            this.krbTabControl1.SuspendLayout();
            this.tabPageEx2.SuspendLayout();
            this.ToolStripUser.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageEx1.SuspendLayout();
            this.ToolStripRoom.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // krbTabControl1
            // 
            this.krbTabControl1.AllowDrop = true;
            this.krbTabControl1.BackgroundHatcher.BackColor = System.Drawing.Color.PaleTurquoise;
            this.krbTabControl1.BackgroundHatcher.HatchStyle = "DottedDiamond";
            this.krbTabControl1.BackgroundHatcher.HatchType = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
            this.krbTabControl1.BorderColor = System.Drawing.Color.Transparent;
            this.krbTabControl1.Controls.Add(this.tabPageEx2);
            this.krbTabControl1.Controls.Add(this.tabPageEx1);
            this.krbTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.krbTabControl1.HeaderStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.TabHeaderStyle.Elephant;
            this.krbTabControl1.ImageList = this.ımageList1;
            this.krbTabControl1.IsCaptionVisible = false;
            this.krbTabControl1.IsShowCloseButton = false;
            this.krbTabControl1.IsShowScroller = false;
            this.krbTabControl1.IsUserInteraction = false;
            this.krbTabControl1.ItemSize = new System.Drawing.Size(0, 40);
            this.krbTabControl1.Location = new System.Drawing.Point(0, 0);
            this.krbTabControl1.Name = "krbTabControl1";
            this.krbTabControl1.SelectedIndex = 0;
            this.krbTabControl1.Size = new System.Drawing.Size(532, 412);
            this.krbTabControl1.TabBorderColor = System.Drawing.Color.LightSkyBlue;
            this.krbTabControl1.TabGradient.ColorEnd = System.Drawing.Color.WhiteSmoke;
            this.krbTabControl1.TabGradient.ColorStart = System.Drawing.Color.WhiteSmoke;
            this.krbTabControl1.TabGradient.TabPageSelectedTextColor = System.Drawing.Color.DimGray;
            this.krbTabControl1.TabGradient.TabPageTextColor = System.Drawing.Color.DimGray;
            this.krbTabControl1.TabHOffset = 5;
            this.krbTabControl1.TabIndex = 19;
            this.krbTabControl1.TabPageCloseIconColor = System.Drawing.Color.SlateBlue;
            this.krbTabControl1.UpDownStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.UpDown32Style.DropDown;
            // 
            // tabPageEx2
            // 
            this.tabPageEx2.BackColor = System.Drawing.Color.White;
            this.tabPageEx2.Controls.Add(this.ToolStripUser);
            this.tabPageEx2.Controls.Add(this.panelLineUser);
            this.tabPageEx2.Controls.Add(this.ListViewUsers);
            this.tabPageEx2.Controls.Add(this.panel1);
            this.tabPageEx2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabPageEx2.ImageIndex = 1;
            this.tabPageEx2.IsClosable = false;
            this.tabPageEx2.Location = new System.Drawing.Point(1, 41);
            this.tabPageEx2.Name = "tabPageEx2";
            this.tabPageEx2.Size = new System.Drawing.Size(530, 370);
            this.tabPageEx2.TabIndex = 1;
            this.tabPageEx2.Text = "找 人";
            // 
            // ToolStripUser
            // 
            this.ToolStripUser.BackColor = System.Drawing.Color.Transparent;
            this.ToolStripUser.ClickedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ToolStripUser.ClickedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStripUser.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolStripUser.FormBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(240)))));
            this.ToolStripUser.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStripUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButAddFriend,
            this.tsButShowUserCard});
            this.ToolStripUser.Location = new System.Drawing.Point(440, 166);
            this.ToolStripUser.Name = "ToolStripUser";
            this.ToolStripUser.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ToolStripUser.SelectedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStripUser.Size = new System.Drawing.Size(26, 25);
            this.ToolStripUser.TabIndex = 77;
            this.ToolStripUser.Visible = false;
            // 
            // tsButAddFriend
            // 
            this.tsButAddFriend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButAddFriend.Image = ((System.Drawing.Image)(resources.GetObject("tsButAddFriend.Image")));
            this.tsButAddFriend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButAddFriend.Name = "tsButAddFriend";
            this.tsButAddFriend.Size = new System.Drawing.Size(23, 22);
            this.tsButAddFriend.Text = "加为好友";
            this.tsButAddFriend.Visible = false;
            // 
            // tsButShowUserCard
            // 
            this.tsButShowUserCard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButShowUserCard.Image = ((System.Drawing.Image)(resources.GetObject("tsButShowUserCard.Image")));
            this.tsButShowUserCard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButShowUserCard.Name = "tsButShowUserCard";
            this.tsButShowUserCard.Size = new System.Drawing.Size(23, 22);
            this.tsButShowUserCard.Text = "查看用户资料";
            // 
            // panelLineUser
            // 
            this.panelLineUser.BackColor = System.Drawing.Color.DarkGoldenrod;
            this.panelLineUser.Location = new System.Drawing.Point(12, 358);
            this.panelLineUser.Name = "panelLineUser";
            this.panelLineUser.Size = new System.Drawing.Size(170, 1);
            this.panelLineUser.TabIndex = 76;
            this.panelLineUser.Visible = false;
            // 
            // ListViewUsers
            // 
            this.ListViewUsers.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.ListViewUsers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.ListViewUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewUsers.FullRowSelect = true;
            this.ListViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ListViewUsers.HideSelection = false;
            this.ListViewUsers.LabelWrap = false;
            this.ListViewUsers.Location = new System.Drawing.Point(0, 70);
            this.ListViewUsers.MultiSelect = false;
            this.ListViewUsers.Name = "ListViewUsers";
            this.ListViewUsers.Size = new System.Drawing.Size(530, 300);
            this.ListViewUsers.SmallImageList = this.imageListUsers;
            this.ListViewUsers.TabIndex = 75;
            this.ListViewUsers.UseCompatibleStateImageBehavior = false;
            this.ListViewUsers.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "昵称";
            this.columnHeader1.Width = 180;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "帐号";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "性别";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "年龄";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "状态";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader5.Width = 80;
            // 
            // imageListUsers
            // 
            this.imageListUsers.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUsers.ImageStream")));
            this.imageListUsers.TransparentColor = System.Drawing.Color.Magenta;
            this.imageListUsers.Images.SetKeyName(0, "group1.ico");
            this.imageListUsers.Images.SetKeyName(1, "user.ico");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textBoxUserName);
            this.panel1.Controls.Add(this.cmdFindUsers);
            this.panel1.Controls.Add(this.checkBoxOnline);
            this.panel1.Controls.Add(this.cBoxAge);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.cBoxSex);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(530, 70);
            this.panel1.TabIndex = 72;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUserName.BackColor = System.Drawing.Color.Transparent;
            this.textBoxUserName.Icon = null;
            this.textBoxUserName.IconIsButton = false;
            this.textBoxUserName.IsPasswordChat = '\0';
            this.textBoxUserName.IsSystemPasswordChar = false;
            this.textBoxUserName.Lines = new string[0];
            this.textBoxUserName.Location = new System.Drawing.Point(12, 11);
            this.textBoxUserName.MaxLength = 20;
            this.textBoxUserName.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxUserName.Multiline = false;
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.OldValue = null;
            this.textBoxUserName.ReadOnly = false;
            this.textBoxUserName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxUserName.Size = new System.Drawing.Size(331, 24);
            this.textBoxUserName.TabIndex = 58;
            this.textBoxUserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxUserName.UserID = ((uint)(0u));
            this.textBoxUserName.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxUserName.WaterText = "帐号/昵称/手机/邮箱";
            this.textBoxUserName.WordWrap = true;
            // 
            // cmdFindUsers
            // 
            this.cmdFindUsers.BackColor = System.Drawing.Color.Transparent;
            this.cmdFindUsers.DescriptionText = "";
            this.cmdFindUsers.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdFindUsers.HeaderText = "查找";
            this.cmdFindUsers.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdFindUsers.Image")));
            this.cmdFindUsers.Location = new System.Drawing.Point(420, 15);
            this.cmdFindUsers.Name = "cmdFindUsers";
            this.cmdFindUsers.Size = new System.Drawing.Size(100, 40);
            this.cmdFindUsers.TabIndex = 71;
            // 
            // checkBoxOnline
            // 
            this.checkBoxOnline.AutoSize = true;
            this.checkBoxOnline.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxOnline.Location = new System.Drawing.Point(347, 19);
            this.checkBoxOnline.Name = "checkBoxOnline";
            this.checkBoxOnline.Size = new System.Drawing.Size(48, 16);
            this.checkBoxOnline.TabIndex = 59;
            this.checkBoxOnline.Text = "在线";
            this.checkBoxOnline.UseVisualStyleBackColor = false;
            // 
            // cBoxAge
            // 
            this.cBoxAge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxAge.FormattingEnabled = true;
            this.cBoxAge.Items.AddRange(new object[] {
            "不限",
            "18岁以下",
            "18-22岁",
            "23-30岁",
            "31-40岁",
            "40岁以上"});
            this.cBoxAge.Location = new System.Drawing.Point(213, 41);
            this.cBoxAge.Name = "cBoxAge";
            this.cBoxAge.Size = new System.Drawing.Size(128, 20);
            this.cBoxAge.TabIndex = 69;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(10, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 60;
            this.label1.Text = "性别";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.DimGray;
            this.label7.Location = new System.Drawing.Point(178, 44);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 70;
            this.label7.Text = "年龄";
            // 
            // cBoxSex
            // 
            this.cBoxSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxSex.FormattingEnabled = true;
            this.cBoxSex.Items.AddRange(new object[] {
            "不限",
            "男",
            "女"});
            this.cBoxSex.Location = new System.Drawing.Point(45, 41);
            this.cBoxSex.Name = "cBoxSex";
            this.cBoxSex.Size = new System.Drawing.Size(128, 20);
            this.cBoxSex.TabIndex = 67;
            // 
            // tabPageEx1
            // 
            this.tabPageEx1.BackColor = System.Drawing.Color.White;
            this.tabPageEx1.Controls.Add(this.ToolStripRoom);
            this.tabPageEx1.Controls.Add(this.panelLineRoom);
            this.tabPageEx1.Controls.Add(this.listViewRooms);
            this.tabPageEx1.Controls.Add(this.panel2);
            this.tabPageEx1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabPageEx1.ImageIndex = 0;
            this.tabPageEx1.IsClosable = false;
            this.tabPageEx1.Location = new System.Drawing.Point(1, 41);
            this.tabPageEx1.Name = "tabPageEx1";
            this.tabPageEx1.Size = new System.Drawing.Size(530, 370);
            this.tabPageEx1.TabIndex = 0;
            this.tabPageEx1.Text = "找 群";
            // 
            // ToolStripRoom
            // 
            this.ToolStripRoom.BackColor = System.Drawing.Color.Transparent;
            this.ToolStripRoom.ClickedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ToolStripRoom.ClickedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStripRoom.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolStripRoom.FormBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(240)))));
            this.ToolStripRoom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStripRoom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButAddRoom,
            this.tsButShowRoomCard});
            this.ToolStripRoom.Location = new System.Drawing.Point(241, 173);
            this.ToolStripRoom.Name = "ToolStripRoom";
            this.ToolStripRoom.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ToolStripRoom.SelectedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStripRoom.Size = new System.Drawing.Size(26, 25);
            this.ToolStripRoom.TabIndex = 78;
            this.ToolStripRoom.Visible = false;
            // 
            // tsButAddRoom
            // 
            this.tsButAddRoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButAddRoom.Image = ((System.Drawing.Image)(resources.GetObject("tsButAddRoom.Image")));
            this.tsButAddRoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButAddRoom.Name = "tsButAddRoom";
            this.tsButAddRoom.Size = new System.Drawing.Size(23, 22);
            this.tsButAddRoom.Text = "加入群";
            this.tsButAddRoom.Visible = false;
            // 
            // tsButShowRoomCard
            // 
            this.tsButShowRoomCard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButShowRoomCard.Image = ((System.Drawing.Image)(resources.GetObject("tsButShowRoomCard.Image")));
            this.tsButShowRoomCard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButShowRoomCard.Name = "tsButShowRoomCard";
            this.tsButShowRoomCard.Size = new System.Drawing.Size(23, 22);
            this.tsButShowRoomCard.Text = "查看群资料";
            // 
            // panelLineRoom
            // 
            this.panelLineRoom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.panelLineRoom.Location = new System.Drawing.Point(144, 358);
            this.panelLineRoom.Name = "panelLineRoom";
            this.panelLineRoom.Size = new System.Drawing.Size(170, 1);
            this.panelLineRoom.TabIndex = 77;
            this.panelLineRoom.Visible = false;
            // 
            // listViewRooms
            // 
            this.listViewRooms.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewRooms.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewRooms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader9,
            this.columnHeader11});
            this.listViewRooms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewRooms.FullRowSelect = true;
            this.listViewRooms.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewRooms.HideSelection = false;
            this.listViewRooms.LabelWrap = false;
            this.listViewRooms.Location = new System.Drawing.Point(0, 70);
            this.listViewRooms.MultiSelect = false;
            this.listViewRooms.Name = "listViewRooms";
            this.listViewRooms.Size = new System.Drawing.Size(530, 300);
            this.listViewRooms.SmallImageList = this.ımageList1;
            this.listViewRooms.TabIndex = 76;
            this.listViewRooms.UseCompatibleStateImageBehavior = false;
            this.listViewRooms.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "群名称";
            this.columnHeader6.Width = 180;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "群帐号";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader9.Width = 120;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "人数";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader11.Width = 160;
            // 
            // ımageList1
            // 
            this.ımageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ımageList1.ImageStream")));
            this.ımageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.ımageList1.Images.SetKeyName(0, "group1.ico");
            this.ımageList1.Images.SetKeyName(1, "user.ico");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.textBoxRoomName);
            this.panel2.Controls.Add(this.cmdFindRooms);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(530, 70);
            this.panel2.TabIndex = 73;
            // 
            // textBoxRoomName
            // 
            this.textBoxRoomName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRoomName.BackColor = System.Drawing.Color.Transparent;
            this.textBoxRoomName.Icon = null;
            this.textBoxRoomName.IconIsButton = false;
            this.textBoxRoomName.IsPasswordChat = '\0';
            this.textBoxRoomName.IsSystemPasswordChar = false;
            this.textBoxRoomName.Lines = new string[0];
            this.textBoxRoomName.Location = new System.Drawing.Point(11, 24);
            this.textBoxRoomName.MaxLength = 20;
            this.textBoxRoomName.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxRoomName.Multiline = false;
            this.textBoxRoomName.Name = "textBoxRoomName";
            this.textBoxRoomName.OldValue = null;
            this.textBoxRoomName.ReadOnly = false;
            this.textBoxRoomName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxRoomName.Size = new System.Drawing.Size(378, 24);
            this.textBoxRoomName.TabIndex = 59;
            this.textBoxRoomName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxRoomName.UserID = ((uint)(0u));
            this.textBoxRoomName.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxRoomName.WaterText = "群号/群名/群说明";
            this.textBoxRoomName.WordWrap = true;
            // 
            // cmdFindRooms
            // 
            this.cmdFindRooms.BackColor = System.Drawing.Color.Transparent;
            this.cmdFindRooms.DescriptionText = "";
            this.cmdFindRooms.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdFindRooms.HeaderText = "查找";
            this.cmdFindRooms.Image = ((System.Drawing.Bitmap)(resources.GetObject("cmdFindRooms.Image")));
            this.cmdFindRooms.Location = new System.Drawing.Point(420, 15);
            this.cmdFindRooms.Name = "cmdFindRooms";
            this.cmdFindRooms.Size = new System.Drawing.Size(100, 40);
            this.cmdFindRooms.TabIndex = 72;
            // 
            // timerQueryUsers
            // 
            this.timerQueryUsers.Tick += new System.EventHandler(this.timerQueryUsers_Tick);
            // 
            // timerQueryRoom
            // 
            this.timerQueryRoom.Tick += new System.EventHandler(this.timerQueryRoom_Tick);
            // 
            // FormQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 412);
            this.Controls.Add(this.krbTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "找人，找群";
            this.Load += new System.EventHandler(this.FormQuery_Load);
            this.krbTabControl1.ResumeLayout(false);
            this.tabPageEx2.ResumeLayout(false);
            this.tabPageEx2.PerformLayout();
            this.ToolStripUser.ResumeLayout(false);
            this.ToolStripUser.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPageEx1.ResumeLayout(false);
            this.tabPageEx1.PerformLayout();
            this.ToolStripRoom.ResumeLayout(false);
            this.ToolStripRoom.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IMLibrary.Controls.KRBTabControl.KRBTabControl krbTabControl1;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx2;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx1;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxUserName;
        private IMLibrary.Controls.ExControls.CheckBoxEx checkBoxOnline;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cBoxAge;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cBoxSex;
        private GenericCommandLink.CommandLink cmdFindUsers;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxRoomName;
        private GenericCommandLink.CommandLink cmdFindRooms;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList ımageList1;
        private System.Windows.Forms.ListView ListViewUsers;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ListView listViewRooms;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader11;
       
        private System.Windows.Forms.ImageList imageListUsers;
        private System.Windows.Forms.Panel panelLineUser;
        private System.Windows.Forms.Panel panelLineRoom;
        private System.Windows.Forms.Timer timerQueryUsers;
        private IMLibrary.Controls.Win8form.SharpToolStrip ToolStripUser;
        private System.Windows.Forms.ToolStripButton tsButAddFriend;
        private System.Windows.Forms.ToolStripButton tsButShowUserCard;
        private IMLibrary.Controls.Win8form.SharpToolStrip ToolStripRoom;
        private System.Windows.Forms.ToolStripButton tsButAddRoom;
        private System.Windows.Forms.ToolStripButton tsButShowRoomCard;
        private System.Windows.Forms.Timer timerQueryRoom;
       


    }
}
