namespace DaldaNix
{
    partial class FormSetRoom
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetRoom));
            this.krbTabControl1 = new IMLibrary.Controls.KRBTabControl.KRBTabControl();
            this.tabPageEx1 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.textBoxRemarkName = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.textBoxCreateUserID = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.textBoxRoomID = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.textBoxRoomName = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.textBoxNotice = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.textBoxRemark = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.label6 = new System.Windows.Forms.Label();
            this.linkLabelEdit = new System.Windows.Forms.LinkLabel();
            this.linkLabelSave = new System.Windows.Forms.LinkLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioAddCondition3 = new IMLibrary.Controls.ExControls.RadioButtonEx();
            this.radioAddCondition2 = new IMLibrary.Controls.ExControls.RadioButtonEx();
            this.radioAddCondition1 = new IMLibrary.Controls.ExControls.RadioButtonEx();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPageEx2 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.ToolStrip1 = new IMLibrary.Controls.Win8form.SharpToolStrip();
            this.tsButDelUser = new System.Windows.Forms.ToolStripButton();
            this.tsButSetManager = new System.Windows.Forms.ToolStripButton();
            this.tsButDelManager = new System.Windows.Forms.ToolStripButton();
            this.tsButEditCard = new System.Windows.Forms.ToolStripButton();
            this.textBoxCard = new IMLibrary.Controls.ExControls.TextBoxEx();
            this.panelLine = new System.Windows.Forms.Panel();
            this.ListView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.labManagersCount = new System.Windows.Forms.Label();
            this.labUsersCount = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.butInvAddRoomUser = new GenericCommandLink.CommandLink();
            this.label2 = new System.Windows.Forms.Label();
            this.krbTabControl1.SuspendLayout();
            this.tabPageEx1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageEx2.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // krbTabControl1
            // 
            this.krbTabControl1.AllowDrop = true;
            this.krbTabControl1.BackgroundHatcher.BackColor = System.Drawing.Color.PaleTurquoise;
            this.krbTabControl1.BackgroundHatcher.HatchStyle = "DottedDiamond";
            this.krbTabControl1.BackgroundHatcher.HatchType = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
            this.krbTabControl1.BorderColor = System.Drawing.Color.Transparent;
            this.krbTabControl1.Controls.Add(this.tabPageEx1);
            this.krbTabControl1.Controls.Add(this.tabPageEx2);
            this.krbTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.krbTabControl1.HeaderStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.TabHeaderStyle.Hatch;
            this.krbTabControl1.IsCaptionVisible = false;
            this.krbTabControl1.IsShowCloseButton = false;
            this.krbTabControl1.IsShowScroller = false;
            this.krbTabControl1.IsUserInteraction = false;
            this.krbTabControl1.ItemSize = new System.Drawing.Size(0, 30);
            this.krbTabControl1.Location = new System.Drawing.Point(0, 0);
            this.krbTabControl1.Name = "krbTabControl1";
            this.krbTabControl1.SelectedIndex = 1;
            this.krbTabControl1.Size = new System.Drawing.Size(544, 425);
            this.krbTabControl1.TabBorderColor = System.Drawing.Color.LightSkyBlue;
            this.krbTabControl1.TabGradient.ColorEnd = System.Drawing.Color.WhiteSmoke;
            this.krbTabControl1.TabGradient.ColorStart = System.Drawing.Color.WhiteSmoke;
            this.krbTabControl1.TabGradient.TabPageSelectedTextColor = System.Drawing.Color.DimGray;
            this.krbTabControl1.TabGradient.TabPageTextColor = System.Drawing.Color.DimGray;
            this.krbTabControl1.TabHOffset = 5;
            this.krbTabControl1.TabIndex = 32;
            this.krbTabControl1.TabPageCloseIconColor = System.Drawing.Color.SlateBlue;
            this.krbTabControl1.UpDownStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.UpDown32Style.OfficeOlive;
            // 
            // tabPageEx1
            // 
            this.tabPageEx1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabPageEx1.Controls.Add(this.textBoxRemarkName);
            this.tabPageEx1.Controls.Add(this.textBoxCreateUserID);
            this.tabPageEx1.Controls.Add(this.textBoxRoomID);
            this.tabPageEx1.Controls.Add(this.textBoxRoomName);
            this.tabPageEx1.Controls.Add(this.textBoxNotice);
            this.tabPageEx1.Controls.Add(this.textBoxRemark);
            this.tabPageEx1.Controls.Add(this.label6);
            this.tabPageEx1.Controls.Add(this.linkLabelEdit);
            this.tabPageEx1.Controls.Add(this.linkLabelSave);
            this.tabPageEx1.Controls.Add(this.groupBox1);
            this.tabPageEx1.Controls.Add(this.label7);
            this.tabPageEx1.Controls.Add(this.label5);
            this.tabPageEx1.Controls.Add(this.label1);
            this.tabPageEx1.Controls.Add(this.label3);
            this.tabPageEx1.Controls.Add(this.label4);
            this.tabPageEx1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabPageEx1.ImageIndex = 5;
            this.tabPageEx1.IsClosable = false;
            this.tabPageEx1.Location = new System.Drawing.Point(1, 31);
            this.tabPageEx1.Name = "tabPageEx1";
            this.tabPageEx1.Size = new System.Drawing.Size(542, 393);
            this.tabPageEx1.TabIndex = 0;
            this.tabPageEx1.Text = "基本信息";
            // 
            // textBoxRemarkName
            // 
            this.textBoxRemarkName.BackColor = System.Drawing.Color.Transparent;
            this.textBoxRemarkName.Icon = null;
            this.textBoxRemarkName.IconIsButton = false;
            this.textBoxRemarkName.IsPasswordChat = '\0';
            this.textBoxRemarkName.IsSystemPasswordChar = false;
            this.textBoxRemarkName.Lines = new string[0];
            this.textBoxRemarkName.Location = new System.Drawing.Point(72, 331);
            this.textBoxRemarkName.MaxLength = 20;
            this.textBoxRemarkName.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxRemarkName.Multiline = false;
            this.textBoxRemarkName.Name = "textBoxRemarkName";
            this.textBoxRemarkName.OldValue = null;
            this.textBoxRemarkName.ReadOnly = true;
            this.textBoxRemarkName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxRemarkName.Size = new System.Drawing.Size(441, 24);
            this.textBoxRemarkName.TabIndex = 58;
            this.textBoxRemarkName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxRemarkName.UserID = ((uint)(0u));
            this.textBoxRemarkName.Visible = false;
            this.textBoxRemarkName.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxRemarkName.WaterText = "20字以内";
            this.textBoxRemarkName.WordWrap = true;
            // 
            // textBoxCreateUserID
            // 
            this.textBoxCreateUserID.BackColor = System.Drawing.Color.White;
            this.textBoxCreateUserID.Icon = null;
            this.textBoxCreateUserID.IconIsButton = false;
            this.textBoxCreateUserID.IsPasswordChat = '\0';
            this.textBoxCreateUserID.IsSystemPasswordChar = false;
            this.textBoxCreateUserID.Lines = new string[0];
            this.textBoxCreateUserID.Location = new System.Drawing.Point(321, 32);
            this.textBoxCreateUserID.MaxLength = 20;
            this.textBoxCreateUserID.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxCreateUserID.Multiline = false;
            this.textBoxCreateUserID.Name = "textBoxCreateUserID";
            this.textBoxCreateUserID.OldValue = null;
            this.textBoxCreateUserID.ReadOnly = true;
            this.textBoxCreateUserID.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxCreateUserID.Size = new System.Drawing.Size(192, 24);
            this.textBoxCreateUserID.TabIndex = 57;
            this.textBoxCreateUserID.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxCreateUserID.UserID = ((uint)(0u));
            this.textBoxCreateUserID.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxCreateUserID.WaterText = "20字以内";
            this.textBoxCreateUserID.WordWrap = true;
            // 
            // textBoxRoomID
            // 
            this.textBoxRoomID.BackColor = System.Drawing.Color.White;
            this.textBoxRoomID.Icon = null;
            this.textBoxRoomID.IconIsButton = false;
            this.textBoxRoomID.IsPasswordChat = '\0';
            this.textBoxRoomID.IsSystemPasswordChar = false;
            this.textBoxRoomID.Lines = new string[0];
            this.textBoxRoomID.Location = new System.Drawing.Point(72, 32);
            this.textBoxRoomID.MaxLength = 20;
            this.textBoxRoomID.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxRoomID.Multiline = false;
            this.textBoxRoomID.Name = "textBoxRoomID";
            this.textBoxRoomID.OldValue = null;
            this.textBoxRoomID.ReadOnly = true;
            this.textBoxRoomID.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxRoomID.Size = new System.Drawing.Size(193, 24);
            this.textBoxRoomID.TabIndex = 56;
            this.textBoxRoomID.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxRoomID.UserID = ((uint)(0u));
            this.textBoxRoomID.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxRoomID.WaterText = "20字以内";
            this.textBoxRoomID.WordWrap = true;
            // 
            // textBoxRoomName
            // 
            this.textBoxRoomName.BackColor = System.Drawing.Color.Transparent;
            this.textBoxRoomName.Icon = null;
            this.textBoxRoomName.IconIsButton = false;
            this.textBoxRoomName.IsPasswordChat = '\0';
            this.textBoxRoomName.IsSystemPasswordChar = false;
            this.textBoxRoomName.Lines = new string[0];
            this.textBoxRoomName.Location = new System.Drawing.Point(72, 76);
            this.textBoxRoomName.MaxLength = 20;
            this.textBoxRoomName.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxRoomName.Multiline = false;
            this.textBoxRoomName.Name = "textBoxRoomName";
            this.textBoxRoomName.OldValue = null;
            this.textBoxRoomName.ReadOnly = false;
            this.textBoxRoomName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxRoomName.Size = new System.Drawing.Size(441, 24);
            this.textBoxRoomName.TabIndex = 55;
            this.textBoxRoomName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxRoomName.UserID = ((uint)(0u));
            this.textBoxRoomName.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxRoomName.WaterText = "20字以内";
            this.textBoxRoomName.WordWrap = true;
            // 
            // textBoxNotice
            // 
            this.textBoxNotice.BackColor = System.Drawing.Color.Transparent;
            this.textBoxNotice.Icon = null;
            this.textBoxNotice.IconIsButton = false;
            this.textBoxNotice.IsPasswordChat = '\0';
            this.textBoxNotice.IsSystemPasswordChar = false;
            this.textBoxNotice.Lines = new string[0];
            this.textBoxNotice.Location = new System.Drawing.Point(72, 113);
            this.textBoxNotice.MaxLength = 300;
            this.textBoxNotice.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxNotice.Multiline = true;
            this.textBoxNotice.Name = "textBoxNotice";
            this.textBoxNotice.OldValue = null;
            this.textBoxNotice.ReadOnly = false;
            this.textBoxNotice.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxNotice.Size = new System.Drawing.Size(441, 37);
            this.textBoxNotice.TabIndex = 54;
            this.textBoxNotice.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxNotice.UserID = ((uint)(0u));
            this.textBoxNotice.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxNotice.WaterText = "300字以内";
            this.textBoxNotice.WordWrap = true;
            // 
            // textBoxRemark
            // 
            this.textBoxRemark.BackColor = System.Drawing.Color.Transparent;
            this.textBoxRemark.Icon = null;
            this.textBoxRemark.IconIsButton = false;
            this.textBoxRemark.IsPasswordChat = '\0';
            this.textBoxRemark.IsSystemPasswordChar = false;
            this.textBoxRemark.Lines = new string[0];
            this.textBoxRemark.Location = new System.Drawing.Point(72, 170);
            this.textBoxRemark.MaxLength = 300;
            this.textBoxRemark.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxRemark.Multiline = true;
            this.textBoxRemark.Name = "textBoxRemark";
            this.textBoxRemark.OldValue = null;
            this.textBoxRemark.ReadOnly = false;
            this.textBoxRemark.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxRemark.Size = new System.Drawing.Size(441, 37);
            this.textBoxRemark.TabIndex = 53;
            this.textBoxRemark.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxRemark.UserID = ((uint)(0u));
            this.textBoxRemark.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxRemark.WaterText = "填写便于搜索！（300字以内）";
            this.textBoxRemark.WordWrap = true;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(271, 38);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 50;
            this.label6.Text = "创建者：";
            // 
            // linkLabelEdit
            // 
            this.linkLabelEdit.AutoSize = true;
            this.linkLabelEdit.Location = new System.Drawing.Point(478, 9);
            this.linkLabelEdit.Name = "linkLabelEdit";
            this.linkLabelEdit.Size = new System.Drawing.Size(35, 12);
            this.linkLabelEdit.TabIndex = 45;
            this.linkLabelEdit.TabStop = true;
            this.linkLabelEdit.Text = "编 辑";
            this.linkLabelEdit.Visible = false;
            this.linkLabelEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEdit_LinkClicked);
            // 
            // linkLabelSave
            // 
            this.linkLabelSave.AutoSize = true;
            this.linkLabelSave.Location = new System.Drawing.Point(478, 9);
            this.linkLabelSave.Name = "linkLabelSave";
            this.linkLabelSave.Size = new System.Drawing.Size(35, 12);
            this.linkLabelSave.TabIndex = 44;
            this.linkLabelSave.TabStop = true;
            this.linkLabelSave.Text = "保 存";
            this.linkLabelSave.Visible = false;
            this.linkLabelSave.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSave_LinkClicked);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.radioAddCondition3);
            this.groupBox1.Controls.Add(this.radioAddCondition2);
            this.groupBox1.Controls.Add(this.radioAddCondition1);
            this.groupBox1.Location = new System.Drawing.Point(73, 232);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(441, 58);
            this.groupBox1.TabIndex = 42;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "允许加入该群的方式";
            // 
            // radioAddCondition3
            // 
            this.radioAddCondition3.AutoSize = true;
            this.radioAddCondition3.BackColor = System.Drawing.Color.Transparent;
            this.radioAddCondition3.Location = new System.Drawing.Point(282, 26);
            this.radioAddCondition3.Name = "radioAddCondition3";
            this.radioAddCondition3.Size = new System.Drawing.Size(119, 16);
            this.radioAddCondition3.TabIndex = 37;
            this.radioAddCondition3.Text = "不允许任何人加入";
            this.radioAddCondition3.UseVisualStyleBackColor = false;
            // 
            // radioAddCondition2
            // 
            this.radioAddCondition2.AutoSize = true;
            this.radioAddCondition2.BackColor = System.Drawing.Color.Transparent;
            this.radioAddCondition2.Checked = true;
            this.radioAddCondition2.Location = new System.Drawing.Point(148, 26);
            this.radioAddCondition2.Name = "radioAddCondition2";
            this.radioAddCondition2.Size = new System.Drawing.Size(83, 16);
            this.radioAddCondition2.TabIndex = 36;
            this.radioAddCondition2.TabStop = true;
            this.radioAddCondition2.Text = "管理员审核";
            this.radioAddCondition2.UseVisualStyleBackColor = false;
            // 
            // radioAddCondition1
            // 
            this.radioAddCondition1.AutoSize = true;
            this.radioAddCondition1.BackColor = System.Drawing.Color.Transparent;
            this.radioAddCondition1.Location = new System.Drawing.Point(19, 26);
            this.radioAddCondition1.Name = "radioAddCondition1";
            this.radioAddCondition1.Size = new System.Drawing.Size(83, 16);
            this.radioAddCondition1.TabIndex = 35;
            this.radioAddCondition1.Text = "允许任何人";
            this.radioAddCondition1.UseVisualStyleBackColor = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 340);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 52;
            this.label7.Text = "备注群名：";
            this.label7.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 46;
            this.label5.Text = "群帐号：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 37;
            this.label1.Text = "群名称：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 170);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 38;
            this.label3.Text = "群介绍：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 39;
            this.label4.Text = "群通知：";
            // 
            // tabPageEx2
            // 
            this.tabPageEx2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabPageEx2.Controls.Add(this.ToolStrip1);
            this.tabPageEx2.Controls.Add(this.textBoxCard);
            this.tabPageEx2.Controls.Add(this.panelLine);
            this.tabPageEx2.Controls.Add(this.ListView1);
            this.tabPageEx2.Controls.Add(this.panel1);
            this.tabPageEx2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageEx2.ImageIndex = 2;
            this.tabPageEx2.IsClosable = false;
            this.tabPageEx2.Location = new System.Drawing.Point(1, 31);
            this.tabPageEx2.Name = "tabPageEx2";
            this.tabPageEx2.Size = new System.Drawing.Size(542, 393);
            this.tabPageEx2.TabIndex = 1;
            this.tabPageEx2.Text = "群成员";
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.ToolStrip1.ClickedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ToolStrip1.ClickedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolStrip1.FormBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(240)))));
            this.ToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButDelUser,
            this.tsButSetManager,
            this.tsButDelManager,
            this.tsButEditCard});
            this.ToolStrip1.Location = new System.Drawing.Point(380, 304);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ToolStrip1.SelectedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStrip1.Size = new System.Drawing.Size(49, 25);
            this.ToolStrip1.TabIndex = 49;
            this.ToolStrip1.Visible = false;
            // 
            // tsButDelUser
            // 
            this.tsButDelUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButDelUser.Image = ((System.Drawing.Image)(resources.GetObject("tsButDelUser.Image")));
            this.tsButDelUser.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButDelUser.Name = "tsButDelUser";
            this.tsButDelUser.Size = new System.Drawing.Size(23, 22);
            this.tsButDelUser.Text = "从本群中移除";
            // 
            // tsButSetManager
            // 
            this.tsButSetManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButSetManager.Image = ((System.Drawing.Image)(resources.GetObject("tsButSetManager.Image")));
            this.tsButSetManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButSetManager.Name = "tsButSetManager";
            this.tsButSetManager.Size = new System.Drawing.Size(23, 22);
            this.tsButSetManager.Text = "设置为管理员";
            this.tsButSetManager.Visible = false;
            // 
            // tsButDelManager
            // 
            this.tsButDelManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButDelManager.Image = ((System.Drawing.Image)(resources.GetObject("tsButDelManager.Image")));
            this.tsButDelManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButDelManager.Name = "tsButDelManager";
            this.tsButDelManager.Size = new System.Drawing.Size(23, 22);
            this.tsButDelManager.Text = "取消管理员";
            this.tsButDelManager.Visible = false;
            // 
            // tsButEditCard
            // 
            this.tsButEditCard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButEditCard.Image = ((System.Drawing.Image)(resources.GetObject("tsButEditCard.Image")));
            this.tsButEditCard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButEditCard.Name = "tsButEditCard";
            this.tsButEditCard.Size = new System.Drawing.Size(23, 22);
            this.tsButEditCard.Text = "设置群名片";
            // 
            // textBoxCard
            // 
            this.textBoxCard.BackColor = System.Drawing.Color.Transparent;
            this.textBoxCard.Icon = null;
            this.textBoxCard.IconIsButton = false;
            this.textBoxCard.IsPasswordChat = '\0';
            this.textBoxCard.IsSystemPasswordChar = false;
            this.textBoxCard.Lines = new string[0];
            this.textBoxCard.Location = new System.Drawing.Point(191, 58);
            this.textBoxCard.MaxLength = 50;
            this.textBoxCard.MinimumSize = new System.Drawing.Size(20, 24);
            this.textBoxCard.Multiline = false;
            this.textBoxCard.Name = "textBoxCard";
            this.textBoxCard.OldValue = null;
            this.textBoxCard.ReadOnly = false;
            this.textBoxCard.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textBoxCard.Size = new System.Drawing.Size(130, 24);
            this.textBoxCard.TabIndex = 47;
            this.textBoxCard.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBoxCard.UserID = ((uint)(0u));
            this.textBoxCard.Visible = false;
            this.textBoxCard.WaterColor = System.Drawing.Color.DarkGray;
            this.textBoxCard.WaterText = "";
            this.textBoxCard.WordWrap = true;
            // 
            // panelLine
            // 
            this.panelLine.BackColor = System.Drawing.Color.DarkGoldenrod;
            this.panelLine.Location = new System.Drawing.Point(3, 0);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(170, 1);
            this.panelLine.TabIndex = 51;
            this.panelLine.Visible = false;
            // 
            // ListView1
            // 
            this.ListView1.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.ListView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.ListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListView1.FullRowSelect = true;
            this.ListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ListView1.HideSelection = false;
            this.ListView1.LabelWrap = false;
            this.ListView1.Location = new System.Drawing.Point(0, 35);
            this.ListView1.MultiSelect = false;
            this.ListView1.Name = "ListView1";
            this.ListView1.Size = new System.Drawing.Size(542, 358);
            this.ListView1.SmallImageList = this.imageList1;
            this.ListView1.TabIndex = 50;
            this.ListView1.UseCompatibleStateImageBehavior = false;
            this.ListView1.View = System.Windows.Forms.View.Details;
            this.ListView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListView1_MouseMove);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "成员";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "角色";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "群名片";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 140;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "等级";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "最后发言时间";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader5.Width = 88;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "jumplist_useronline.ico");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labManagersCount);
            this.panel1.Controls.Add(this.labUsersCount);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.butInvAddRoomUser);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(542, 35);
            this.panel1.TabIndex = 45;
            // 
            // labManagersCount
            // 
            this.labManagersCount.AutoSize = true;
            this.labManagersCount.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labManagersCount.Location = new System.Drawing.Point(218, 14);
            this.labManagersCount.Name = "labManagersCount";
            this.labManagersCount.Size = new System.Drawing.Size(41, 12);
            this.labManagersCount.TabIndex = 31;
            this.labManagersCount.Text = "0/0 人";
            // 
            // labUsersCount
            // 
            this.labUsersCount.AutoSize = true;
            this.labUsersCount.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labUsersCount.Location = new System.Drawing.Point(46, 15);
            this.labUsersCount.Name = "labUsersCount";
            this.labUsersCount.Size = new System.Drawing.Size(41, 12);
            this.labUsersCount.TabIndex = 30;
            this.labUsersCount.Text = "0/0 人";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label8.Location = new System.Drawing.Point(11, 15);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 29;
            this.label8.Text = "成员：";
            // 
            // butInvAddRoomUser
            // 
            this.butInvAddRoomUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butInvAddRoomUser.DescriptionText = "";
            this.butInvAddRoomUser.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.butInvAddRoomUser.ForeColor = System.Drawing.Color.DimGray;
            this.butInvAddRoomUser.HeaderText = "添加成员";
            this.butInvAddRoomUser.Image = ((System.Drawing.Bitmap)(resources.GetObject("butInvAddRoomUser.Image")));
            this.butInvAddRoomUser.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.butInvAddRoomUser.ImageVerticalAlign = GenericCommandLink.CommandLink.VerticalAlign.Middle;
            this.butInvAddRoomUser.Location = new System.Drawing.Point(447, 3);
            this.butInvAddRoomUser.Name = "butInvAddRoomUser";
            this.butInvAddRoomUser.Size = new System.Drawing.Size(89, 29);
            this.butInvAddRoomUser.TabIndex = 28;
            this.butInvAddRoomUser.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label2.Location = new System.Drawing.Point(172, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "管理员：";
            // 
            // FormSetRoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 425);
            this.Controls.Add(this.krbTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(550, 453);
            this.Name = "FormSetRoom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "群信息";
            this.Load += new System.EventHandler(this.FormSetRoom_Load);
            this.krbTabControl1.ResumeLayout(false);
            this.tabPageEx1.ResumeLayout(false);
            this.tabPageEx1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageEx2.ResumeLayout(false);
            this.tabPageEx2.PerformLayout();
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private IMLibrary.Controls.KRBTabControl.KRBTabControl krbTabControl1;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkLabelSave;
        private System.Windows.Forms.LinkLabel linkLabelEdit;
        private System.Windows.Forms.Label label2;
        private GenericCommandLink.CommandLink butInvAddRoomUser;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labManagersCount;
        private System.Windows.Forms.Label labUsersCount;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ImageList imageList1;
        private IMLibrary.Controls.Win8form.SharpToolStrip ToolStrip1;
        private System.Windows.Forms.ToolStripButton tsButDelUser;
        private System.Windows.Forms.ListView ListView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ToolStripButton tsButSetManager;
        private System.Windows.Forms.ToolStripButton tsButDelManager;
        private System.Windows.Forms.Panel panelLine;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ToolStripButton tsButEditCard;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxCard;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxRoomName;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxNotice;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxRemark;
        private IMLibrary.Controls.ExControls.RadioButtonEx radioAddCondition3;
        private IMLibrary.Controls.ExControls.RadioButtonEx radioAddCondition2;
        private IMLibrary.Controls.ExControls.RadioButtonEx radioAddCondition1;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxCreateUserID;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxRoomID;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxRemarkName;
    }
}
