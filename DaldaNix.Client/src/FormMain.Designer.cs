namespace DaldaNix
{
    partial class FormMain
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            P.LoginInfo loginInfo1 = new P.LoginInfo();
            this.MyHeadBut = new IMLibrary.Controls.GlassButton();
            this.labelUserName = new System.Windows.Forms.Label();
            this.ımageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ToolStrip1 = new IMLibrary.Controls.Win8form.SharpToolStrip();
            this.tsButCreateRoom = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.ButStatus = new DaldaNix.Controls.ButtonShowType();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.imageListNotify = new System.Windows.Forms.ImageList(this.components);
            this.krbTabControl1 = new IMLibrary.Controls.KRBTabControl.KRBTabControl();
            this.tabPageEx1 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.tabPageEx2 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.tabPageEx3 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.pLogin = new DaldaNix.Controls.PanelLogin();
            this.ToolStrip1.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.krbTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MyHeadBut
            // 
            this.MyHeadBut.BackColor = System.Drawing.Color.Transparent;
            this.MyHeadBut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.MyHeadBut.GlowColor = System.Drawing.Color.Cyan;
            this.MyHeadBut.Image = ((System.Drawing.Image)(resources.GetObject("MyHeadBut.Image")));
            this.MyHeadBut.InnerBorderColor = System.Drawing.Color.Transparent;
            this.MyHeadBut.Location = new System.Drawing.Point(7, 12);
            this.MyHeadBut.Name = "MyHeadBut";
            this.MyHeadBut.OuterBorderColor = System.Drawing.Color.LightPink;
            this.MyHeadBut.ShineColor = System.Drawing.Color.Transparent;
            this.MyHeadBut.Size = new System.Drawing.Size(64, 64);
            this.MyHeadBut.TabIndex = 6;
            this.MyHeadBut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelUserName.Location = new System.Drawing.Point(75, 14);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(101, 12);
            this.labelUserName.TabIndex = 7;
            this.labelUserName.Text = "示例用户(10000001)";
            // 
            // ımageList1
            // 
            this.ımageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ımageList1.ImageStream")));
            this.ımageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.ımageList1.Images.SetKeyName(0, "610.png");
            this.ımageList1.Images.SetKeyName(1, "842.png");
            this.ımageList1.Images.SetKeyName(2, "843.png");
            this.ımageList1.Images.SetKeyName(3, "kontact_contacts-2.png");
            this.ımageList1.Images.SetKeyName(4, "user_business_boss.png");
            this.ımageList1.Images.SetKeyName(5, "user_silhouette.png");
            this.ımageList1.Images.SetKeyName(6, "userconfig-1.png");
            this.ımageList1.Images.SetKeyName(7, "user-plain-yellow.png");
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
            this.tsButCreateRoom,
            this.toolStripButton5,
            this.toolStripButton2});
            this.ToolStrip1.Location = new System.Drawing.Point(74, 51);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.SelectedBackColor = System.Drawing.Color.Cyan;
            this.ToolStrip1.SelectedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStrip1.Size = new System.Drawing.Size(101, 25);
            this.ToolStrip1.TabIndex = 14;
            // 
            // tsButCreateRoom
            // 
            this.tsButCreateRoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButCreateRoom.Image = ((System.Drawing.Image)(resources.GetObject("tsButCreateRoom.Image")));
            this.tsButCreateRoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButCreateRoom.Name = "tsButCreateRoom";
            this.tsButCreateRoom.Size = new System.Drawing.Size(23, 22);
            this.tsButCreateRoom.Text = "创建群";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton5.Text = "设置我的个人信息";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(52, 22);
            this.toolStripButton2.Text = "查找";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "DaldaNix";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // ButStatus
            // 
            this.ButStatus.BackColor = System.Drawing.Color.Transparent;
            this.ButStatus.DescriptionText = "";
            this.ButStatus.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButStatus.ForeColor = System.Drawing.Color.Gray;
            this.ButStatus.HeaderText = "在线";
            this.ButStatus.Image = ((System.Drawing.Bitmap)(resources.GetObject("ButStatus.Image")));
            this.ButStatus.ImageScalingSize = new System.Drawing.Size(11, 11);
            this.ButStatus.ImageVerticalAlign = GenericCommandLink.CommandLink.VerticalAlign.Middle;
            this.ButStatus.Location = new System.Drawing.Point(74, 28);
            this.ButStatus.Margin = new System.Windows.Forms.Padding(2);
            this.ButStatus.Name = "ButStatus";
            this.ButStatus.ShowType = Daldanix.Enum.ShowType.Online;
            this.ButStatus.Size = new System.Drawing.Size(118, 21);
            this.ButStatus.TabIndex = 15;
            this.ButStatus.Tag = Daldanix.Enum.ShowType.Online;
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.Transparent;
            this.panelTitle.Controls.Add(this.MyHeadBut);
            this.panelTitle.Controls.Add(this.labelUserName);
            this.panelTitle.Controls.Add(this.ButStatus);
            this.panelTitle.Controls.Add(this.ToolStrip1);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 26);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(242, 88);
            this.panelTitle.TabIndex = 16;
            // 
            // imageListNotify
            // 
            this.imageListNotify.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListNotify.ImageStream")));
            this.imageListNotify.TransparentColor = System.Drawing.Color.White;
            this.imageListNotify.Images.SetKeyName(0, "0");
            this.imageListNotify.Images.SetKeyName(1, "1");
            this.imageListNotify.Images.SetKeyName(2, "2");
            this.imageListNotify.Images.SetKeyName(3, "3");
            this.imageListNotify.Images.SetKeyName(4, "4");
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
            this.krbTabControl1.Controls.Add(this.tabPageEx3);
            this.krbTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.krbTabControl1.HeaderStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.TabHeaderStyle.Hatch;
            this.krbTabControl1.ImageList = this.ımageList1;
            this.krbTabControl1.IsCaptionVisible = false;
            this.krbTabControl1.IsShowCloseButton = false;
            this.krbTabControl1.IsShowScroller = false;
            this.krbTabControl1.IsUserInteraction = false;
            this.krbTabControl1.ItemSize = new System.Drawing.Size(0, 30);
            this.krbTabControl1.Location = new System.Drawing.Point(0, 114);
            this.krbTabControl1.Name = "krbTabControl1";
            this.krbTabControl1.SelectedIndex = 0;
            this.krbTabControl1.Size = new System.Drawing.Size(242, 386);
            this.krbTabControl1.TabBorderColor = System.Drawing.Color.LightSkyBlue;
            this.krbTabControl1.TabGradient.ColorEnd = System.Drawing.Color.WhiteSmoke;
            this.krbTabControl1.TabGradient.ColorStart = System.Drawing.Color.WhiteSmoke;
            this.krbTabControl1.TabGradient.TabPageSelectedTextColor = System.Drawing.Color.DimGray;
            this.krbTabControl1.TabGradient.TabPageTextColor = System.Drawing.Color.DimGray;
            this.krbTabControl1.TabHOffset = 5;
            this.krbTabControl1.TabIndex = 22;
            this.krbTabControl1.TabPageCloseIconColor = System.Drawing.Color.SlateBlue;
            this.krbTabControl1.UpDownStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.UpDown32Style.OfficeBlue;
            // 
            // tabPageEx1
            // 
            this.tabPageEx1.BackColor = System.Drawing.Color.White;
            this.tabPageEx1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabPageEx1.ImageIndex = 5;
            this.tabPageEx1.IsClosable = false;
            this.tabPageEx1.Location = new System.Drawing.Point(1, 31);
            this.tabPageEx1.Name = "tabPageEx1";
            this.tabPageEx1.Size = new System.Drawing.Size(240, 354);
            this.tabPageEx1.TabIndex = 0;
            this.tabPageEx1.Text = "联系人";
            // 
            // tabPageEx2
            // 
            this.tabPageEx2.BackColor = System.Drawing.Color.White;
            this.tabPageEx2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageEx2.ImageIndex = 2;
            this.tabPageEx2.IsClosable = false;
            this.tabPageEx2.Location = new System.Drawing.Point(1, 31);
            this.tabPageEx2.Name = "tabPageEx2";
            this.tabPageEx2.Size = new System.Drawing.Size(240, 354);
            this.tabPageEx2.TabIndex = 1;
            this.tabPageEx2.Text = "群/组";
            // 
            // tabPageEx3
            // 
            this.tabPageEx3.BackColor = System.Drawing.Color.White;
            this.tabPageEx3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageEx3.ImageIndex = 0;
            this.tabPageEx3.IsClosable = false;
            this.tabPageEx3.Location = new System.Drawing.Point(1, 31);
            this.tabPageEx3.Name = "tabPageEx3";
            this.tabPageEx3.Size = new System.Drawing.Size(240, 354);
            this.tabPageEx3.TabIndex = 2;
            this.tabPageEx3.Text = "会话";
            // 
            // pLogin
            // 
            this.pLogin.BackColor = System.Drawing.Color.Transparent;
            this.pLogin.Location = new System.Drawing.Point(104, 10);
            loginInfo1.HeadID = 0;
            loginInfo1.IsAutoLogin = false;
            loginInfo1.IsCustomHead = false;
            loginInfo1.IsSavePassword = false;
            loginInfo1.Password = null;
            loginInfo1.ShowType = Daldanix.Enum.ShowType.Online;
            loginInfo1.UserID = null;
            loginInfo1.UserName = null;
            this.pLogin.loginInfo = loginInfo1;
            this.pLogin.Name = "pLogin";
            this.pLogin.Size = new System.Drawing.Size(16, 10);
            this.pLogin.TabIndex = 23;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ClientSize = new System.Drawing.Size(242, 500);
            this.Controls.Add(this.pLogin);
            this.Controls.Add(this.krbTabControl1);
            this.Controls.Add(this.panelTitle);
            this.ForeColor = System.Drawing.Color.DimGray;
            this.MaximumSize = new System.Drawing.Size(500, 2000);
            this.MinimumSize = new System.Drawing.Size(235, 500);
            this.Name = "FormMain";
            this.Padding = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.Text = "DaldaNix";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.krbTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IMLibrary.Controls.GlassButton MyHeadBut;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.ImageList ımageList1;
        private IMLibrary.Controls.Win8form.SharpToolStrip ToolStrip1;
        private System.Windows.Forms.ToolStripButton tsButCreateRoom;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private DaldaNix.Controls.ButtonShowType ButStatus;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Panel panelTitle;
        public System.Windows.Forms.ImageList imageListNotify;
        private IMLibrary.Controls.KRBTabControl.KRBTabControl krbTabControl1;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx1;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx2;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx3;
        private DaldaNix.Controls.PanelLogin pLogin;
    }
}
