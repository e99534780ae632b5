namespace DaldaNix
{
    partial class FormRespondAddFriendorRoom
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxMsg = new System.Windows.Forms.TextBox();
            this.butAgree = new System.Windows.Forms.Button();
            this.butRefuse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(15, 15);
            this.labelName.Name = "labelName";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 42);
            this.label1.Name = "label1";
            this.label1.Text = "附加消息：";
            // 
            // textBoxMsg
            // 
            this.textBoxMsg.Location = new System.Drawing.Point(15, 60);
            this.textBoxMsg.Multiline = true;
            this.textBoxMsg.Name = "textBoxMsg";
            this.textBoxMsg.ReadOnly = true;
            this.textBoxMsg.Size = new System.Drawing.Size(290, 60);
            this.textBoxMsg.TabIndex = 0;
            // 
            // butAgree
            // 
            this.butAgree.Location = new System.Drawing.Point(149, 130);
            this.butAgree.Name = "butAgree";
            this.butAgree.Size = new System.Drawing.Size(75, 25);
            this.butAgree.TabIndex = 1;
            this.butAgree.Text = "同意";
            this.butAgree.Click += new System.EventHandler(this.butAgree_Click);
            // 
            // butRefuse
            // 
            this.butRefuse.Location = new System.Drawing.Point(230, 130);
            this.butRefuse.Name = "butRefuse";
            this.butRefuse.Size = new System.Drawing.Size(75, 25);
            this.butRefuse.TabIndex = 2;
            this.butRefuse.Text = "拒绝";
            this.butRefuse.Click += new System.EventHandler(this.butRefuse_Click);
            // 
            // FormRespondAddFriendorRoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 170);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxMsg);
            this.Controls.Add(this.butAgree);
            this.Controls.Add(this.butRefuse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRespondAddFriendorRoom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "验证消息";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxMsg;
        private System.Windows.Forms.Button butAgree;
        private System.Windows.Forms.Button butRefuse;
    }
}
