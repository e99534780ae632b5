namespace Daldanix.FileTransmit
{
    partial class FileTransmitV1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CancelTransmit();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelState = new System.Windows.Forms.Label();
            this.linkLabelRec = new System.Windows.Forms.LinkLabel();
            this.linkLabelOffline = new System.Windows.Forms.LinkLabel();
            this.linkLabelCancel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelName.AutoEllipsis = true;
            this.labelName.Location = new System.Drawing.Point(3, 3);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(294, 15);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(3, 21);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(294, 12);
            // 
            // labelState
            // 
            this.labelState.AutoSize = true;
            this.labelState.ForeColor = System.Drawing.Color.Gray;
            this.labelState.Location = new System.Drawing.Point(3, 38);
            this.labelState.Name = "labelState";
            // 
            // linkLabelRec
            // 
            this.linkLabelRec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelRec.AutoSize = true;
            this.linkLabelRec.Location = new System.Drawing.Point(229, 38);
            this.linkLabelRec.Name = "linkLabelRec";
            this.linkLabelRec.Text = "接收";
            this.linkLabelRec.Visible = false;
            this.linkLabelRec.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRec_LinkClicked);
            // 
            // linkLabelOffline
            // 
            this.linkLabelOffline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelOffline.AutoSize = true;
            this.linkLabelOffline.Location = new System.Drawing.Point(181, 38);
            this.linkLabelOffline.Name = "linkLabelOffline";
            this.linkLabelOffline.Text = "离线发送";
            this.linkLabelOffline.Visible = false;
            this.linkLabelOffline.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOffline_LinkClicked);
            // 
            // linkLabelCancel
            // 
            this.linkLabelCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelCancel.AutoSize = true;
            this.linkLabelCancel.Location = new System.Drawing.Point(263, 38);
            this.linkLabelCancel.Name = "linkLabelCancel";
            this.linkLabelCancel.Text = "取消";
            this.linkLabelCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCancel_LinkClicked);
            // 
            // FileTransmitV1
            // 
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.linkLabelRec);
            this.Controls.Add(this.linkLabelOffline);
            this.Controls.Add(this.linkLabelCancel);
            this.Font = new System.Drawing.Font("宋体", 9F);
            this.Name = "FileTransmitV1";
            this.Size = new System.Drawing.Size(300, 58);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelState;
        private System.Windows.Forms.LinkLabel linkLabelRec;
        private System.Windows.Forms.LinkLabel linkLabelOffline;
        private System.Windows.Forms.LinkLabel linkLabelCancel;
    }
}
