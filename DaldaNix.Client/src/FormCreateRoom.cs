/*
 * Dialog that gathers a room name, notice, remark, join condition and invited friend IDs, sends
 * them in one create-room request through Global.MsgClient, then swaps to a busy view. A 500 ms
 * timer then polls the public IsReturn and RoomID fields until a reply shows up or the wait runs
 * out, and either way it reports the result and closes the dialog. The request is sent once per
 * click, and the send button is hidden right after.
 */
using System;
using System.Windows.Forms;
using DaldaNix.Controls;

namespace DaldaNix
{
    /// <summary>
    /// 创建群
    /// </summary>
    public class FormCreateRoom : IMLibrary.Controls.ExControls.FormEx
    {
        /// <summary>
        /// Starts as AdminValidate to match radioAddCondition2, which the designer checks before
        /// the handlers are attached, so no event sets this value at startup.
        /// </summary>
        Daldanix.Enum.AddCondition AddCondition = Daldanix.Enum.AddCondition.AdminValidate;
        /// <summary>
        /// Counts ticks that pass without a reply. It is reset only on timeout, which also closes
        /// the form.
        /// </summary>
        int waitCount = 0;//timer1_Tick的计数器
        /// <summary>
        /// 创建群是否成功
        /// </summary>
        public bool IsReturn = false;
        /// <summary>
        /// 群ID
        /// </summary>
        public uint RoomID = 0;


        public FormCreateRoom()
        {
            InitializeComponent();
            // The designer gives panelState a tiny size, so filling the form lets the busy view
            // cover the dialog once the other panels are hidden.
            panelState.Dock = DockStyle.Fill;
            // One handler serves all three buttons and reads which one is checked rather than the
            // sender, so the event from the button being unchecked does no harm.
            radioAddCondition1.CheckedChanged += new EventHandler(radioAddCondition_CheckedChanged);
            radioAddCondition2.CheckedChanged += new EventHandler(radioAddCondition_CheckedChanged);
            radioAddCondition3.CheckedChanged += new EventHandler(radioAddCondition_CheckedChanged);
        }

        /// <summary>
        /// Maps the checked button to a value: button 1 gives DenyAllValidate, button 2 gives
        /// AdminValidate and button 3 gives Forbid. Checking button 3 raises two events, one from
        /// the old button being unchecked and one from button 3 being checked, and both set Forbid.
        /// If no button is checked, the value stays as it was.
        /// </summary>
        void radioAddCondition_CheckedChanged(object sender, EventArgs e)
        {
            if (radioAddCondition1.Checked)
                AddCondition = Daldanix.Enum.AddCondition.DenyAllValidate;
            else if (radioAddCondition2.Checked)
                AddCondition = Daldanix.Enum.AddCondition.AdminValidate;
            else if (radioAddCondition3.Checked)
                AddCondition = Daldanix.Enum.AddCondition.Forbid; 
        }

        /// <summary>
        /// The list must be filled before sending, because ButSend_Click reads the chosen IDs back
        /// from this control with GetUsersID.
        /// </summary>
        private void FormCreateRoom_Load(object sender, EventArgs e)
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            //加载好友列表
            inviteFriendAddRoom1.LoadUsers();
        }

        private void ButClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ButSend_Click(object sender, EventArgs e)
        {
            // A name of only spaces is rejected. The notice and remark are sent untrimmed and may
            // be empty.
            if (textBoxRoomName.Text.Trim() == string.Empty)
            {
                Global.ShowMessage("请输入群名称");
                textBoxRoomName.Focus();
                return;
            }

            // Every field is read when the button is clicked. Later edits cannot reach the
            // request, since the input panels are hidden next.
            P.RoomBaseInfo room = new P.RoomBaseInfo();
            room.RoomName = textBoxRoomName.Text.Trim();
            room.Notice = textBoxNotice.Text;
            room.Remark = textBoxRemark.Text;
            room.InviteUsers = inviteFriendAddRoom1.GetUsersID();
            // The request field is a byte, so every AddCondition value must fit in 0 to 255.
            room.AddCondition =(byte)AddCondition;
            // The call's result is not used here. Success or failure is learned only through
            // IsReturn and RoomID on later timer ticks.
            Global.MsgClient.CreateRoom(room);

            //显示等待状态界面

            this.FormBorderStyle = FormBorderStyle.None;
            // Hiding both input panels and the button bar leaves the filled panelState as the only
            // visible content, and it also removes any way to send a second request.
            outlookPanelEx1.Visible = false;
            outlookPanelEx2.Visible = false;
            panelButon.Visible = false;
            panelState.Visible = true;
            loadingCircle1.Active = true;
            // The timer starts only after the request is sent, so the wait counts from sending.
            timer1.Enabled = true;
            this.UseWaitCursor = true;
        }

        /// <summary>
        /// The reply check runs before the count, so a reply that arrives by the 19th tick is still
        /// reported as a result, not as a timeout.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // This flag is only read here, and the dialog stays open until it turns true or the
            // wait runs out.
            if (IsReturn)
            {
                timer1.Enabled = false;
                // A room ID of 0 counts as failure even when a reply has arrived.
                if (RoomID != 0)
                    Global.ShowMessage("群创建成功！创建群号：" + RoomID);
                else
                    Global.ShowMessage("群创建失败,原因可能是系统允许您创建的群数已达上限 或 服务器忙!");
                this.Close();
                return;
            }

            waitCount++;
            // The timer ticks every 500 ms, so the 19th tick with no reply closes the dialog,
            // about 9.5 seconds after sending.
            if (waitCount > 18)
            {
                timer1.Enabled = false;
                Global.ShowMessage("群创建失败,服务器忙,请稍候再试!");
                waitCount = 0;
                this.Close();
            }
        }
        #region UI组件
        /// <summary>
        /// Docked to the bottom and holds both buttons. Hiding it takes away both Send and Cancel
        /// during the wait.
        /// </summary>
        private Panel panelButon;
        private IMLibrary.Controls.GlassButton ButClose;
        private IMLibrary.Controls.GlassButton ButSend;
        private IMLibrary.Controls.OutlookPanelEx outlookPanelEx1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private DaldaNix.Controls.InviteFriendAddRoom inviteFriendAddRoom1;
        private IMLibrary.Controls.OutlookPanelEx outlookPanelEx2;
        private IMLibrary.Controls.ExControls.RadioButtonEx radioAddCondition3;
        private IMLibrary.Controls.ExControls.RadioButtonEx radioAddCondition2;
        private IMLibrary.Controls.ExControls.RadioButtonEx radioAddCondition1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Starts hidden and is shown only by ButSend_Click.
        /// </summary>
        private System.Windows.Forms.Panel panelState;
        private MRG.Controls.UI.LoadingCircle loadingCircle1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Created inside components with a 500 ms interval, and left disabled until a request is
        /// sent.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Limited to 20 characters. The notice and remark boxes allow 300.
        /// </summary>
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxRoomName;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxNotice;
        private IMLibrary.Controls.ExControls.TextBoxEx textBoxRemark;
        ///// <summary>
        ///// 必需的设计器变量。
        ///// </summary>
        private System.ComponentModel.IContainer components = null;

        ///// <summary>
        ///// 清理所有正在使用的资源。
        ///// </summary>
        ///// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing it here also stops and frees the timer when the
            // form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        ///// <summary>
        ///// 设计器支持所需的方法 - 不要
        ///// 使用代码编辑器修改此方法的内容。
        ///// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            panelButon = new Panel();
            ButClose = new IMLibrary.Controls.GlassButton();
            ButSend = new IMLibrary.Controls.GlassButton();
            outlookPanelEx1 = new IMLibrary.Controls.OutlookPanelEx();
            textBoxRemark = new IMLibrary.Controls.ExControls.TextBoxEx();
            textBoxNotice = new IMLibrary.Controls.ExControls.TextBoxEx();
            textBoxRoomName = new IMLibrary.Controls.ExControls.TextBoxEx();
            groupBox1 = new System.Windows.Forms.GroupBox();
            radioAddCondition3 = new IMLibrary.Controls.ExControls.RadioButtonEx();
            radioAddCondition2 = new IMLibrary.Controls.ExControls.RadioButtonEx();
            radioAddCondition1 = new IMLibrary.Controls.ExControls.RadioButtonEx();
            label1 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            outlookPanelEx2 = new IMLibrary.Controls.OutlookPanelEx();
            inviteFriendAddRoom1 = new DaldaNix.Controls.InviteFriendAddRoom();
            panelState = new Panel();
            label2 = new System.Windows.Forms.Label();
            loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
            timer1 = new System.Windows.Forms.Timer(components);
            panelButon.SuspendLayout();
            outlookPanelEx1.SuspendLayout();
            groupBox1.SuspendLayout();
            outlookPanelEx2.SuspendLayout();
            panelState.SuspendLayout();
            SuspendLayout();
            // 
            // panelButon
            // 
            panelButon.Controls.Add(ButClose);
            panelButon.Controls.Add(ButSend);
            panelButon.Dock = DockStyle.Bottom;
            panelButon.Location = new System.Drawing.Point(3, 457);
            panelButon.Name = "panelButon";
            panelButon.Size = new System.Drawing.Size(507, 35);
            panelButon.TabIndex = 3;
            // 
            // ButClose
            // 
            ButClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            ButClose.BackColor = System.Drawing.Color.Tan;
            ButClose.ForeColor = System.Drawing.Color.DimGray;
            ButClose.Location = new System.Drawing.Point(357, 3);
            ButClose.Name = "ButClose";
            ButClose.Size = new System.Drawing.Size(70, 28);
            ButClose.TabIndex = 3;
            ButClose.Text = "取消(&C)";
            ButClose.Click += new System.EventHandler(ButClose_Click);
            // 
            // ButSend
            // 
            ButSend.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            ButSend.BackColor = System.Drawing.Color.Tan;
            ButSend.ForeColor = System.Drawing.Color.DimGray;
            ButSend.Location = new System.Drawing.Point(434, 3);
            ButSend.Name = "ButSend";
            ButSend.Size = new System.Drawing.Size(70, 28);
            ButSend.TabIndex = 2;
            ButSend.Text = "确定(&O)";
            ButSend.Click += new System.EventHandler(ButSend_Click);
            // 
            // outlookPanelEx1
            // 
            outlookPanelEx1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            outlookPanelEx1.Controls.Add(textBoxRemark);
            outlookPanelEx1.Controls.Add(textBoxNotice);
            outlookPanelEx1.Controls.Add(textBoxRoomName);
            outlookPanelEx1.Controls.Add(groupBox1);
            outlookPanelEx1.Controls.Add(label1);
            outlookPanelEx1.Controls.Add(label3);
            outlookPanelEx1.Controls.Add(label4);
            outlookPanelEx1.Dock = DockStyle.Top;
            outlookPanelEx1.HeaderColor1 = System.Drawing.Color.FromArgb(89, 135, 214);
            outlookPanelEx1.HeaderColor2 = System.Drawing.Color.FromArgb(89, 135, 214);
            outlookPanelEx1.HeaderText = "群信息";
            outlookPanelEx1.Icon = null;
            outlookPanelEx1.IconTransparentColor = System.Drawing.Color.White;
            outlookPanelEx1.Location = new System.Drawing.Point(3, 26);
            outlookPanelEx1.Margin = new Padding(5, 4, 5, 4);
            outlookPanelEx1.Name = "outlookPanelEx1";
            outlookPanelEx1.Padding = new Padding(1, 26, 1, 1);
            outlookPanelEx1.Size = new System.Drawing.Size(507, 192);
            outlookPanelEx1.TabIndex = 30;
            outlookPanelEx1.TitleColor = System.Drawing.Color.White;
            // 
            // textBoxRemark
            // 
            textBoxRemark.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            textBoxRemark.BackColor = System.Drawing.Color.Transparent;
            textBoxRemark.Icon = null;
            textBoxRemark.IconIsButton = false;
            textBoxRemark.IsPasswordChat = '\0';
            textBoxRemark.IsSystemPasswordChar = false;
            textBoxRemark.Lines = new string[0];
            textBoxRemark.Location = new System.Drawing.Point(78, 91);
            textBoxRemark.MaxLength = 300;
            textBoxRemark.MinimumSize = new System.Drawing.Size(20, 24);
            textBoxRemark.Multiline = true;
            textBoxRemark.Name = "textBoxRemark";
            textBoxRemark.OldValue = null;
            textBoxRemark.ReadOnly = false;
            textBoxRemark.ScrollBars = ScrollBars.None;
            textBoxRemark.Size = new System.Drawing.Size(405, 35);
            textBoxRemark.TabIndex = 58;
            textBoxRemark.TextAlign = HorizontalAlignment.Left;
            textBoxRemark.UserID = 0u;
            textBoxRemark.WaterColor = System.Drawing.Color.DarkGray;
            textBoxRemark.WaterText = "填写便于搜索！（300字以内）";
            textBoxRemark.WordWrap = true;
            // 
            // textBoxNotice
            // 
            textBoxNotice.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            textBoxNotice.BackColor = System.Drawing.Color.Transparent;
            textBoxNotice.Icon = null;
            textBoxNotice.IconIsButton = false;
            textBoxNotice.IsPasswordChat = '\0';
            textBoxNotice.IsSystemPasswordChar = false;
            textBoxNotice.Lines = new string[0];
            textBoxNotice.Location = new System.Drawing.Point(78, 56);
            textBoxNotice.MaxLength = 300;
            textBoxNotice.MinimumSize = new System.Drawing.Size(20, 24);
            textBoxNotice.Multiline = true;
            textBoxNotice.Name = "textBoxNotice";
            textBoxNotice.OldValue = null;
            textBoxNotice.ReadOnly = false;
            textBoxNotice.ScrollBars = ScrollBars.None;
            textBoxNotice.Size = new System.Drawing.Size(406, 29);
            textBoxNotice.TabIndex = 57;
            textBoxNotice.TextAlign = HorizontalAlignment.Left;
            textBoxNotice.UserID = 0u;
            textBoxNotice.WaterColor = System.Drawing.Color.DarkGray;
            textBoxNotice.WaterText = "300字以内";
            textBoxNotice.WordWrap = true;
            // 
            // textBoxRoomName
            // 
            textBoxRoomName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            textBoxRoomName.BackColor = System.Drawing.Color.Transparent;
            textBoxRoomName.Icon = null;
            textBoxRoomName.IconIsButton = false;
            textBoxRoomName.IsPasswordChat = '\0';
            textBoxRoomName.IsSystemPasswordChar = false;
            textBoxRoomName.Lines = new string[0];
            textBoxRoomName.Location = new System.Drawing.Point(78, 29);
            textBoxRoomName.MaxLength = 20;
            textBoxRoomName.MinimumSize = new System.Drawing.Size(20, 24);
            textBoxRoomName.Multiline = false;
            textBoxRoomName.Name = "textBoxRoomName";
            textBoxRoomName.OldValue = null;
            textBoxRoomName.ReadOnly = false;
            textBoxRoomName.ScrollBars = ScrollBars.None;
            textBoxRoomName.Size = new System.Drawing.Size(406, 24);
            textBoxRoomName.TabIndex = 56;
            textBoxRoomName.TextAlign = HorizontalAlignment.Left;
            textBoxRoomName.UserID = 0u;
            textBoxRoomName.WaterColor = System.Drawing.Color.DarkGray;
            textBoxRoomName.WaterText = "20字以内";
            textBoxRoomName.WordWrap = true;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            groupBox1.Controls.Add(radioAddCondition3);
            groupBox1.Controls.Add(radioAddCondition2);
            groupBox1.Controls.Add(radioAddCondition1);
            groupBox1.ForeColor = System.Drawing.Color.DimGray;
            groupBox1.Location = new System.Drawing.Point(78, 132);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(406, 51);
            groupBox1.TabIndex = 35;
            groupBox1.TabStop = false;
            groupBox1.Text = "允许加入该群的方式";
            // 
            // radioAddCondition3
            // 
            radioAddCondition3.AutoSize = true;
            radioAddCondition3.BackColor = System.Drawing.Color.Transparent;
            radioAddCondition3.Location = new System.Drawing.Point(269, 20);
            radioAddCondition3.Name = "radioAddCondition3";
            radioAddCondition3.Size = new System.Drawing.Size(119, 16);
            radioAddCondition3.TabIndex = 40;
            radioAddCondition3.Text = "不允许任何人加入";
            radioAddCondition3.UseVisualStyleBackColor = false;
            // 
            // radioAddCondition2
            // 
            radioAddCondition2.AutoSize = true;
            radioAddCondition2.BackColor = System.Drawing.Color.Transparent;
            radioAddCondition2.Checked = true;
            radioAddCondition2.Location = new System.Drawing.Point(135, 20);
            radioAddCondition2.Name = "radioAddCondition2";
            radioAddCondition2.Size = new System.Drawing.Size(83, 16);
            radioAddCondition2.TabIndex = 39;
            radioAddCondition2.TabStop = true;
            radioAddCondition2.Text = "管理员审核";
            radioAddCondition2.UseVisualStyleBackColor = false;
            // 
            // radioAddCondition1
            // 
            radioAddCondition1.AutoSize = true;
            radioAddCondition1.BackColor = System.Drawing.Color.Transparent;
            radioAddCondition1.Location = new System.Drawing.Point(6, 20);
            radioAddCondition1.Name = "radioAddCondition1";
            radioAddCondition1.Size = new System.Drawing.Size(83, 16);
            radioAddCondition1.TabIndex = 38;
            radioAddCondition1.Text = "允许任何人";
            radioAddCondition1.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ForeColor = System.Drawing.Color.DimGray;
            label1.Location = new System.Drawing.Point(24, 35);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(53, 12);
            label1.TabIndex = 24;
            label1.Text = "群名称：";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = System.Drawing.Color.DimGray;
            label3.Location = new System.Drawing.Point(24, 114);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(53, 12);
            label3.TabIndex = 26;
            label3.Text = "群介绍：";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = System.Drawing.Color.DimGray;
            label4.Location = new System.Drawing.Point(24, 73);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(53, 12);
            label4.TabIndex = 27;
            label4.Text = "群通知：";
            // 
            // outlookPanelEx2
            // 
            outlookPanelEx2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            outlookPanelEx2.Controls.Add(inviteFriendAddRoom1);
            outlookPanelEx2.Dock = DockStyle.Fill;
            outlookPanelEx2.HeaderColor1 = System.Drawing.Color.FromArgb(89, 135, 214);
            outlookPanelEx2.HeaderColor2 = System.Drawing.Color.FromArgb(89, 135, 214);
            outlookPanelEx2.HeaderText = "邀请联系人";
            outlookPanelEx2.Icon = null;
            outlookPanelEx2.IconTransparentColor = System.Drawing.Color.White;
            outlookPanelEx2.Location = new System.Drawing.Point(3, 218);
            outlookPanelEx2.Margin = new Padding(5, 4, 5, 4);
            outlookPanelEx2.Name = "outlookPanelEx2";
            outlookPanelEx2.Padding = new Padding(24, 35, 24, 10);
            outlookPanelEx2.Size = new System.Drawing.Size(507, 239);
            outlookPanelEx2.TabIndex = 32;
            outlookPanelEx2.TitleColor = System.Drawing.Color.White;
            // 
            // inviteFriendAddRoom1
            // 
            inviteFriendAddRoom1.BackColor = System.Drawing.Color.Transparent;
            inviteFriendAddRoom1.Dock = DockStyle.Fill;
            inviteFriendAddRoom1.Location = new System.Drawing.Point(24, 35);
            inviteFriendAddRoom1.Name = "inviteFriendAddRoom1";
            inviteFriendAddRoom1.Size = new System.Drawing.Size(459, 194);
            inviteFriendAddRoom1.TabIndex = 31;
            // 
            // panelState
            // 
            panelState.Controls.Add(label2);
            panelState.Controls.Add(loadingCircle1);
            panelState.Location = new System.Drawing.Point(122, 13);
            panelState.Name = "panelState";
            panelState.Size = new System.Drawing.Size(254, 10);
            panelState.TabIndex = 36;
            panelState.Visible = false;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.None;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(96, -2);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(71, 12);
            label2.TabIndex = 2;
            label2.Text = "正在创建...";
            // 
            // loadingCircle1
            // 
            loadingCircle1.Active = false;
            loadingCircle1.Anchor = AnchorStyles.None;
            loadingCircle1.Color = System.Drawing.Color.DarkGray;
            loadingCircle1.InnerCircleRadius = 5;
            loadingCircle1.Location = new System.Drawing.Point(112, -82);
            loadingCircle1.Name = "loadingCircle1";
            loadingCircle1.NumberSpoke = 12;
            loadingCircle1.OuterCircleRadius = 11;
            loadingCircle1.RotationSpeed = 100;
            loadingCircle1.Size = new System.Drawing.Size(31, 75);
            loadingCircle1.SpokeThickness = 2;
            loadingCircle1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            loadingCircle1.TabIndex = 0;
            loadingCircle1.Text = "loadingCircle1";
            // 
            // timer1
            // 
            timer1.Interval = 500;
            timer1.Tick += new EventHandler(timer1_Tick);
            // 
            // FormCreateRoom
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(513, 495);
            Controls.Add(panelState);
            Controls.Add(outlookPanelEx2);
            Controls.Add(outlookPanelEx1);
            Controls.Add(panelButon);
            MaximizeBox = false;
            MinimumSize = new System.Drawing.Size(513, 495);
            Name = "FormCreateRoom";
            Padding = new Padding(3, 26, 3, 3);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "创建群";
            Load += new EventHandler(FormCreateRoom_Load);
            panelButon.ResumeLayout(false);
            outlookPanelEx1.ResumeLayout(false);
            outlookPanelEx1.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            outlookPanelEx2.ResumeLayout(false);
            panelState.ResumeLayout(false);
            panelState.PerformLayout();
            ResumeLayout(false);

        }


        #endregion
    }
}
