namespace DaldaNix
{
    partial class FormTalkRoom
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        { 
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing); 
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTalkRoom));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelTool = new System.Windows.Forms.Panel();
            this.ToolStrip1 = new IMLibrary.Controls.Win8form.SharpToolStrip();
            this.tsButChat = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsButFiles = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tButMeeting = new System.Windows.Forms.ToolStripButton();
            this.tsButSet = new System.Windows.Forms.ToolStripButton();
            this.panelChat = new System.Windows.Forms.Panel();
            this.panelMessage1 = new DaldaNix.Controls.PanelMessage();
            this.panelSend = new System.Windows.Forms.Panel();
            this.ButClose = new IMLibrary.Controls.GlassButton();
            this.ButSend = new IMLibrary.Controls.GlassButton();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.outlookPanelEx2 = new IMLibrary.Controls.OutlookPanelEx();
            this.listBoxUser = new IMLibrary.Controls.ListBoxEx();
            this.panelNotice = new System.Windows.Forms.Panel();
            this.outlookPanelEx1 = new IMLibrary.Controls.OutlookPanelEx();
            this.textBoxNotice = new System.Windows.Forms.TextBox();
            this.panelNoticeLeft = new System.Windows.Forms.Panel();
            this.tabStripButton1 = new IMLibrary.Controls.TabStripButton();
            this.panelFiles = new System.Windows.Forms.Panel();
            this.panelTool.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.panelChat.SuspendLayout();
            this.panelSend.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.outlookPanelEx2.SuspendLayout();
            this.panelNotice.SuspendLayout();
            this.outlookPanelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "manager");
            this.imageList1.Images.SetKeyName(1, "stock_draw-callouts.png");
            this.imageList1.Images.SetKeyName(2, "chat1.png");
            this.imageList1.Images.SetKeyName(3, "OpenFolder.ICO");
            // 
            // panelTool
            // 
            this.panelTool.BackColor = System.Drawing.Color.Transparent;
            this.panelTool.Controls.Add(this.ToolStrip1);
            this.panelTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTool.Location = new System.Drawing.Point(3, 26);
            this.panelTool.Name = "panelTool";
            this.panelTool.Size = new System.Drawing.Size(542, 39);
            this.panelTool.TabIndex = 17;
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.ToolStrip1.ClickedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ToolStrip1.ClickedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolStrip1.FormBackColor = System.Drawing.Color.SeaShell;
            this.ToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButChat,
            this.toolStripSeparator1,
            this.tsButFiles,
            this.toolStripSeparator2,
            this.tButMeeting,
            this.toolStripSeparator3,
            this.tsButSet});
            this.ToolStrip1.Location = new System.Drawing.Point(6, 7);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.SelectedBackColor = System.Drawing.Color.Cyan;
            this.ToolStrip1.SelectedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStrip1.Size = new System.Drawing.Size(284, 31);
            this.ToolStrip1.TabIndex = 15;
            this.ToolStrip1.Text = "sharpToolStrip1";
            // 
            // tsButChat
            // 
            this.tsButChat.Enabled = false;
            this.tsButChat.Image = ((System.Drawing.Image)(resources.GetObject("tsButChat.Image")));
            this.tsButChat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButChat.Name = "tsButChat";
            this.tsButChat.Size = new System.Drawing.Size(60, 28);
            this.tsButChat.Text = "聊天";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // tsButFiles
            // 
            this.tsButFiles.Image = ((System.Drawing.Image)(resources.GetObject("tsButFiles.Image")));
            this.tsButFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButFiles.Name = "tsButFiles";
            this.tsButFiles.Size = new System.Drawing.Size(60, 28);
            this.tsButFiles.Text = "文件";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
            // 
            // tButMeeting
            // 
            this.tButMeeting.Image = ((System.Drawing.Image)(resources.GetObject("tButMeeting.Image")));
            this.tButMeeting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButMeeting.Name = "tButMeeting";
            this.tButMeeting.Size = new System.Drawing.Size(84, 28);
            this.tButMeeting.Text = "多人视频";
            // 
            // tsButSet
            // 
            this.tsButSet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButSet.Image = ((System.Drawing.Image)(resources.GetObject("tsButSet.Image")));
            this.tsButSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButSet.Name = "tsButSet";
            this.tsButSet.Size = new System.Drawing.Size(28, 28);
            this.tsButSet.Text = "设置";
            // 
            // panelChat
            // 
            this.panelChat.Controls.Add(this.panelMessage1);
            this.panelChat.Controls.Add(this.panelSend);
            this.panelChat.Controls.Add(this.panelCenter);
            this.panelChat.Controls.Add(this.panelRight);
            this.panelChat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChat.Location = new System.Drawing.Point(3, 65);
            this.panelChat.Name = "panelChat";
            this.panelChat.Size = new System.Drawing.Size(542, 382);
            this.panelChat.TabIndex = 18;
            // 
            // panelMessage1
            // 
            this.panelMessage1.BackColor = System.Drawing.Color.Transparent;
            this.panelMessage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMessage1.Location = new System.Drawing.Point(0, 0);
            this.panelMessage1.Name = "panelMessage1";
            this.panelMessage1.Size = new System.Drawing.Size(364, 351);
            this.panelMessage1.TabIndex = 23;
            // 
            // panelSend
            // 
            this.panelSend.BackColor = System.Drawing.Color.Transparent;
            this.panelSend.Controls.Add(this.ButClose);
            this.panelSend.Controls.Add(this.ButSend);
            this.panelSend.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSend.Location = new System.Drawing.Point(0, 351);
            this.panelSend.Name = "panelSend";
            this.panelSend.Size = new System.Drawing.Size(364, 31);
            this.panelSend.TabIndex = 22;
            // 
            // ButClose
            // 
            this.ButClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButClose.BackColor = System.Drawing.Color.Tan;
            this.ButClose.ForeColor = System.Drawing.Color.DimGray;
            this.ButClose.Location = new System.Drawing.Point(216, 2);
            this.ButClose.Name = "ButClose";
            this.ButClose.Size = new System.Drawing.Size(70, 28);
            this.ButClose.TabIndex = 1;
            this.ButClose.Text = "关闭(&C)";
            // 
            // ButSend
            // 
            this.ButSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButSend.BackColor = System.Drawing.Color.Tan;
            this.ButSend.ForeColor = System.Drawing.Color.DimGray;
            this.ButSend.Location = new System.Drawing.Point(293, 2);
            this.ButSend.Name = "ButSend";
            this.ButSend.Size = new System.Drawing.Size(70, 28);
            this.ButSend.TabIndex = 0;
            this.ButSend.Text = "发送(&S)";
            // 
            // panelCenter
            // 
            this.panelCenter.BackColor = System.Drawing.Color.Transparent;
            this.panelCenter.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelCenter.Location = new System.Drawing.Point(364, 0);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(1, 382);
            this.panelCenter.TabIndex = 20;
            this.panelCenter.Visible = false;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.outlookPanelEx2);
            this.panelRight.Controls.Add(this.panelNotice);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(365, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(177, 382);
            this.panelRight.TabIndex = 8;
            // 
            // outlookPanelEx2
            // 
            this.outlookPanelEx2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.outlookPanelEx2.Controls.Add(this.listBoxUser);
            this.outlookPanelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outlookPanelEx2.HeaderColor1 = System.Drawing.Color.PowderBlue;
            this.outlookPanelEx2.HeaderColor2 = System.Drawing.Color.PowderBlue;
            this.outlookPanelEx2.HeaderText = "群成员(0/0)";
            this.outlookPanelEx2.Icon = null;
            this.outlookPanelEx2.IconTransparentColor = System.Drawing.Color.White;
            this.outlookPanelEx2.Location = new System.Drawing.Point(0, 174);
            this.outlookPanelEx2.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.outlookPanelEx2.Name = "outlookPanelEx2";
            this.outlookPanelEx2.Padding = new System.Windows.Forms.Padding(1, 26, 1, 1);
            this.outlookPanelEx2.Size = new System.Drawing.Size(177, 208);
            this.outlookPanelEx2.TabIndex = 4;
            this.outlookPanelEx2.TitleColor = System.Drawing.Color.DimGray;
            // 
            // listBoxUser
            // 
            this.listBoxUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxUser.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxUser.FormattingEnabled = true;
            this.listBoxUser.ItemHeight = 20;
            this.listBoxUser.Location = new System.Drawing.Point(1, 26);
            this.listBoxUser.Name = "listBoxUser";
            this.listBoxUser.RowBackColor2 = System.Drawing.Color.White;
            this.listBoxUser.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.listBoxUser.Size = new System.Drawing.Size(175, 181);
            this.listBoxUser.TabIndex = 0;
            // 
            // panelNotice
            // 
            this.panelNotice.BackColor = System.Drawing.Color.Transparent;
            this.panelNotice.Controls.Add(this.outlookPanelEx1);
            this.panelNotice.Controls.Add(this.panelNoticeLeft);
            this.panelNotice.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNotice.Location = new System.Drawing.Point(0, 0);
            this.panelNotice.Name = "panelNotice";
            this.panelNotice.Size = new System.Drawing.Size(177, 174);
            this.panelNotice.TabIndex = 0;
            // 
            // outlookPanelEx1
            // 
            this.outlookPanelEx1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.outlookPanelEx1.Controls.Add(this.textBoxNotice);
            this.outlookPanelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outlookPanelEx1.HeaderColor1 = System.Drawing.Color.PowderBlue;
            this.outlookPanelEx1.HeaderColor2 = System.Drawing.Color.PowderBlue;
            this.outlookPanelEx1.HeaderText = "群通知";
            this.outlookPanelEx1.Icon = null;
            this.outlookPanelEx1.IconTransparentColor = System.Drawing.Color.White;
            this.outlookPanelEx1.Location = new System.Drawing.Point(1, 0);
            this.outlookPanelEx1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.outlookPanelEx1.Name = "outlookPanelEx1";
            this.outlookPanelEx1.Padding = new System.Windows.Forms.Padding(1, 26, 1, 1);
            this.outlookPanelEx1.Size = new System.Drawing.Size(176, 174);
            this.outlookPanelEx1.TabIndex = 1;
            this.outlookPanelEx1.TitleColor = System.Drawing.Color.DimGray;
            // 
            // textBoxNotice
            // 
            this.textBoxNotice.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBoxNotice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxNotice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxNotice.Location = new System.Drawing.Point(1, 26);
            this.textBoxNotice.Multiline = true;
            this.textBoxNotice.Name = "textBoxNotice";
            this.textBoxNotice.ReadOnly = true;
            this.textBoxNotice.Size = new System.Drawing.Size(174, 147);
            this.textBoxNotice.TabIndex = 3;
            // 
            // panelNoticeLeft
            // 
            this.panelNoticeLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelNoticeLeft.Location = new System.Drawing.Point(0, 0);
            this.panelNoticeLeft.Name = "panelNoticeLeft";
            this.panelNoticeLeft.Size = new System.Drawing.Size(1, 174);
            this.panelNoticeLeft.TabIndex = 0;
            // 
            // tabStripButton1
            // 
            this.tabStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tabStripButton1.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("tabStripButton1.Image")));
            this.tabStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton1.IsSelected = false;
            this.tabStripButton1.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton1.Name = "tabStripButton1";
            this.tabStripButton1.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton1.SelectedFont = new System.Drawing.Font("微软雅黑", 9F);
            this.tabStripButton1.SelectedTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton1.Size = new System.Drawing.Size(23, 23);
            this.tabStripButton1.Text = "tabStripButton1";
            // 
            // panelFiles
            // 
            this.panelFiles.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFiles.Location = new System.Drawing.Point(3, 65);
            this.panelFiles.Name = "panelFiles";
            this.panelFiles.Size = new System.Drawing.Size(542, 382);
            this.panelFiles.TabIndex = 19;
            // 
            // FormTalkRoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ClientSize = new System.Drawing.Size(548, 450);
            this.Controls.Add(this.panelChat);
            this.Controls.Add(this.panelFiles);
            this.Controls.Add(this.panelTool);
            this.MinimumSize = new System.Drawing.Size(548, 450);
            this.Name = "FormTalkRoom";
            this.Padding = new System.Windows.Forms.Padding(3, 26, 3, 3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "daldanix";
            this.Load += new System.EventHandler(this.FormTalkRoom_Load);
            this.panelTool.ResumeLayout(false);
            this.panelTool.PerformLayout();
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.panelChat.ResumeLayout(false);
            this.panelSend.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.outlookPanelEx2.ResumeLayout(false);
            this.panelNotice.ResumeLayout(false);
            this.outlookPanelEx1.ResumeLayout(false);
            this.outlookPanelEx1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panelTool;
        private IMLibrary.Controls.Win8form.SharpToolStrip ToolStrip1;
        private System.Windows.Forms.ToolStripButton tsButChat;
        private System.Windows.Forms.ToolStripButton tsButFiles;
        private System.Windows.Forms.Panel panelChat;
        private DaldaNix.Controls.PanelMessage panelMessage1;
        private System.Windows.Forms.Panel panelSend;
        private IMLibrary.Controls.GlassButton ButClose;
        private IMLibrary.Controls.GlassButton ButSend;
        private System.Windows.Forms.Panel panelCenter;
        private System.Windows.Forms.Panel panelRight;
        private IMLibrary.Controls.OutlookPanelEx outlookPanelEx2;
        private IMLibrary.Controls.ListBoxEx listBoxUser;
        private System.Windows.Forms.Panel panelNotice;
        private System.Windows.Forms.Panel panelNoticeLeft;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private IMLibrary.Controls.TabStripButton tabStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsButSet;
        private System.Windows.Forms.Panel panelFiles;
        private IMLibrary.Controls.OutlookPanelEx outlookPanelEx1;
        private System.Windows.Forms.TextBox textBoxNotice;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tButMeeting;
   }
}
