namespace DaldaNix.Controls
{
    partial class RemoteHelpControlV1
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
            this.picScreen = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelState = new System.Windows.Forms.Label();
            this.linkLabelRec = new System.Windows.Forms.LinkLabel();
            this.linkLabelCancel = new System.Windows.Forms.LinkLabel();
            this.labelCaption = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picScreen)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picScreen
            // 
            this.picScreen.BackColor = System.Drawing.Color.Black;
            this.picScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picScreen.Location = new System.Drawing.Point(0, 20);
            this.picScreen.Name = "picScreen";
            this.picScreen.Size = new System.Drawing.Size(333, 408);
            this.picScreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picScreen.TabIndex = 0;
            this.picScreen.TabStop = false;
            this.picScreen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picScreen_MouseDown);
            this.picScreen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picScreen_MouseMove);
            this.picScreen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picScreen_MouseUp);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkLabelRec);
            this.panel1.Controls.Add(this.linkLabelCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 448);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(333, 20);
            this.panel1.TabIndex = 1;
            // 
            // labelState
            // 
            this.labelState.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelState.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelState.Location = new System.Drawing.Point(0, 428);
            this.labelState.Name = "labelState";
            this.labelState.Size = new System.Drawing.Size(333, 20);
            this.labelState.TabIndex = 3;
            this.labelState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabelRec
            // 
            this.linkLabelRec.AutoSize = true;
            this.linkLabelRec.Dock = System.Windows.Forms.DockStyle.Right;
            this.linkLabelRec.Location = new System.Drawing.Point(257, 0);
            this.linkLabelRec.Name = "linkLabelRec";
            this.linkLabelRec.Size = new System.Drawing.Size(41, 12);
            this.linkLabelRec.TabIndex = 1;
            this.linkLabelRec.TabStop = true;
            this.linkLabelRec.Text = "接  受";
            this.linkLabelRec.Visible = false;
            this.linkLabelRec.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRec_LinkClicked);
            // 
            // linkLabelCancel
            // 
            this.linkLabelCancel.AutoSize = true;
            this.linkLabelCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.linkLabelCancel.Location = new System.Drawing.Point(298, 0);
            this.linkLabelCancel.Name = "linkLabelCancel";
            this.linkLabelCancel.Size = new System.Drawing.Size(35, 12);
            this.linkLabelCancel.TabIndex = 2;
            this.linkLabelCancel.TabStop = true;
            this.linkLabelCancel.Text = "取 消";
            this.linkLabelCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCancel_LinkClicked);
            // 
            // labelCaption
            // 
            this.labelCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(333, 20);
            this.labelCaption.TabIndex = 2;
            this.labelCaption.Text = "远程协助";
            this.labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RemoteHelpControlV1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picScreen);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelCaption);
            this.Name = "RemoteHelpControlV1";
            this.Size = new System.Drawing.Size(333, 468);
            ((System.ComponentModel.ISupportInitialize)(this.picScreen)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picScreen;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelState;
        private System.Windows.Forms.LinkLabel linkLabelRec;
        private System.Windows.Forms.LinkLabel linkLabelCancel;
        private System.Windows.Forms.Label labelCaption;
    }
}
