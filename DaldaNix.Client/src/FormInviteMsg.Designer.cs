namespace DaldaNix
{
    partial class FormInviteMsg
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.krbTabControl1 = new IMLibrary.Controls.KRBTabControl.KRBTabControl();
            this.tabPageEx2 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.flowLayoutPanelUser = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPageEx1 = new IMLibrary.Controls.KRBTabControl.TabPageEx();
            this.flowLayoutPanelRoom = new System.Windows.Forms.FlowLayoutPanel();
            this.krbTabControl1.SuspendLayout();
            this.tabPageEx2.SuspendLayout();
            this.tabPageEx1.SuspendLayout();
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
            this.krbTabControl1.HeaderStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.TabHeaderStyle.LINK;
            this.krbTabControl1.IsCaptionVisible = false;
            this.krbTabControl1.IsShowCloseButton = false;
            this.krbTabControl1.IsShowScroller = false;
            this.krbTabControl1.IsUserInteraction = false;
            this.krbTabControl1.ItemSize = new System.Drawing.Size(0, 30);
            this.krbTabControl1.Location = new System.Drawing.Point(3, 26);
            this.krbTabControl1.Name = "krbTabControl1";
            this.krbTabControl1.SelectedIndex = 0;
            this.krbTabControl1.Size = new System.Drawing.Size(454, 371);
            this.krbTabControl1.TabBorderColor = System.Drawing.Color.LightSkyBlue;
            this.krbTabControl1.TabGradient.ColorEnd = System.Drawing.Color.WhiteSmoke;
            this.krbTabControl1.TabGradient.ColorStart = System.Drawing.Color.WhiteSmoke;
            this.krbTabControl1.TabGradient.TabPageSelectedTextColor = System.Drawing.Color.DimGray;
            this.krbTabControl1.TabGradient.TabPageTextColor = System.Drawing.Color.DimGray;
            this.krbTabControl1.TabHOffset = 5;
            this.krbTabControl1.TabIndex = 19;
            this.krbTabControl1.TabPageCloseIconColor = System.Drawing.Color.SlateBlue;
            this.krbTabControl1.UpDownStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.UpDown32Style.gray;
            // 
            // tabPageEx2
            // 
            this.tabPageEx2.BackColor = System.Drawing.Color.White;
            this.tabPageEx2.Controls.Add(this.flowLayoutPanelUser);
            this.tabPageEx2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageEx2.ImageIndex = 2;
            this.tabPageEx2.IsClosable = false;
            this.tabPageEx2.Location = new System.Drawing.Point(1, 31);
            this.tabPageEx2.Name = "tabPageEx2";
            this.tabPageEx2.Size = new System.Drawing.Size(452, 339);
            this.tabPageEx2.TabIndex = 1;
            this.tabPageEx2.Text = "好友验证";
            // 
            // flowLayoutPanelUser
            // 
            this.flowLayoutPanelUser.AutoScroll = true;
            this.flowLayoutPanelUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelUser.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelUser.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelUser.Name = "flowLayoutPanelUser";
            this.flowLayoutPanelUser.Size = new System.Drawing.Size(452, 339);
            this.flowLayoutPanelUser.TabIndex = 0;
            // 
            // tabPageEx1
            // 
            this.tabPageEx1.BackColor = System.Drawing.Color.White;
            this.tabPageEx1.Controls.Add(this.flowLayoutPanelRoom);
            this.tabPageEx1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabPageEx1.ImageIndex = 5;
            this.tabPageEx1.IsClosable = false;
            this.tabPageEx1.Location = new System.Drawing.Point(1, 31);
            this.tabPageEx1.Name = "tabPageEx1";
            this.tabPageEx1.Size = new System.Drawing.Size(452, 339);
            this.tabPageEx1.TabIndex = 0;
            this.tabPageEx1.Text = "群系统消息";
            // 
            // flowLayoutPanelRoom
            // 
            this.flowLayoutPanelRoom.AutoScroll = true;
            this.flowLayoutPanelRoom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelRoom.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelRoom.Name = "flowLayoutPanelRoom";
            this.flowLayoutPanelRoom.Size = new System.Drawing.Size(452, 339);
            this.flowLayoutPanelRoom.TabIndex = 1;
            // 
            // FormInviteMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 400);
            this.Controls.Add(this.krbTabControl1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(460, 400);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(460, 400);
            this.Name = "FormInviteMsg";
            this.Padding = new System.Windows.Forms.Padding(3, 26, 3, 3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "验证消息";
            this.Load += new System.EventHandler(this.FormInviteMsg_Load);
            this.krbTabControl1.ResumeLayout(false);
            this.tabPageEx2.ResumeLayout(false);
            this.tabPageEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IMLibrary.Controls.KRBTabControl.KRBTabControl krbTabControl1;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx2;
        private IMLibrary.Controls.KRBTabControl.TabPageEx tabPageEx1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUser;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelRoom;
    }
}
