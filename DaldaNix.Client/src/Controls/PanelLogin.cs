/*
 * A login user control that collects an account, a password, two options and a presence choice,
 * then raises Login so the host can sign in. butLogin_Click checks the input, writes it into the
 * shared LoginInfo object with the password encrypted, and covers the inputs with a spinning
 * progress panel; the cancel button hides that panel and raises Cancel. LoadLoginUsers fills a
 * drop-down of remembered accounts from OpeRecordDB. Picking an account copies its values back
 * into the fields, and clicking a small zone at an item's right edge deletes that account after
 * confirmation. The two check boxes keep the rule that auto login implies a saved password.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using IMLibrary.Controls.ExControls;
using IMLibrary.Security;
using MRG.Controls.UI;
using Daldanix.Enum;
using DaldaNix.Properties;

using IMLibrary.Controls.Win8form;

namespace DaldaNix.Controls
{
    /// <summary>
    /// 登录面板
    /// </summary>
    public partial class PanelLogin : UserControl
    {
        /// <summary>
        /// This delegate is named EventHandler, so inside the class it hides System.EventHandler;
        /// the menu item wiring below must name System.EventHandler in full.
        /// </summary>
        public delegate void EventHandler(Object sender, EventArgs e);

        /// <summary>
        /// Starts non-null, so butLogin_Click can fill it without a check; the loginInfo setter can
        /// swap in another object, which the next click then fills.
        /// </summary>
        private P.LoginInfo _loginInfo = new P.LoginInfo();
        /// <summary>
        /// Set once the delete tooltip is shown, so item_MouseMove does not show it again on every
        /// move inside the zone; cleared when the pointer leaves the zone or the item.
        /// </summary>
        private bool IsToopTipShow = false;

        public PanelLogin()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because ButStatus is created there.
            ButStatus.HideOfflineItem();
        }
    
        #region "登录事件"

        /// <summary>
        /// 登录事件
        /// </summary>
        public event EventHandler Login;
        private void onLogin()
        {
            // Handlers get null for the EventArgs, so they must not read it; the same holds for
            // Cancel and Register.
            if (Login != null)
                Login(this, null);
        }

        #endregion

        #region "取消事件"

        /// <summary>
        /// 取消事件
        /// </summary>
        public event EventHandler Cancel;
        private void onCancel()
        {
            if (Cancel != null)
                Cancel(this, null);
        }
        #endregion

        #region "注册事件"

        /// <summary>
        /// 注册事件
        /// </summary>
        public event EventHandler Register;
        private void onRegister()
        {
            if (Register != null)
                Register(this, null);
        }
        #endregion

        #region "登录信息"
        /// <summary>
        /// 登录信息
        /// </summary>
        public P.LoginInfo loginInfo
        {
            get
            {
                return _loginInfo;
            }
            set
            {
                this._loginInfo = value;
            }
        }

        #endregion

        #region "事件"

        #region "自动登录"
        /// <summary>
        /// 自动登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            // Checking auto login forces save password on. That change raises
            // checkBoxSavePwd_CheckedChanged, which does nothing while the box is checked, so the
            // two handlers cannot loop.
            if (checkBoxAutoLogin.Checked)
                checkBoxSavePwd.Checked = checkBoxAutoLogin.Checked;
        }
        #endregion

        #region "保存密码"
        /// <summary>
        /// 保存密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSavePwd_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing save password also clears auto login. Together with the handler above, auto
            // login can never stay on without save password.
            if (!checkBoxSavePwd.Checked)
                checkBoxAutoLogin.Checked = false;
        }
        #endregion

        #region "登陆按钮"

        /// <summary>
        /// 登陆按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butLogin_Click(object sender, EventArgs e)
        {
            //检测输入
            if (textBoxUserID.Text.Trim() == string.Empty
                || textBoxPassword.Text.Length == 0)
            {
                // The account is trimmed before the empty test, but the password only needs length
                // above zero, so a password of spaces passes.
                Global.ShowMessage("请输入用户名和密码!");                
            }
            else
            {
                loginInfo.UserID = textBoxUserID.Text.Trim();
                // Only the encrypted text is stored in loginInfo.
                loginInfo.Password = Encryption.Encrypt3DES(textBoxPassword.Text);
                loginInfo.IsSavePassword = checkBoxSavePwd.Checked;
                loginInfo.IsAutoLogin = checkBoxAutoLogin.Checked;
                // Reads the presence choice from ButStatus.Tag, which the designer sets to Online.
                loginInfo.ShowType = (ShowType)ButStatus.Tag;
                

                // panel1 was added to Controls before panel2, so it sits above it; docked to fill,
                // it hides the inputs and shows the progress text and spinner.
                panel1.Dock = DockStyle.Fill;
                panel1.Visible = true;
                loadingCircle1.Active = true;

                onLogin();
            }
        }

        #endregion

        #region "取消按钮"
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butCancel_Click(object sender, EventArgs e)
        {
            // Hides the progress panel before raising Cancel, so handlers see the inputs again.
            HideCanlePanel();

            onCancel();
        }

        /// <summary>
        /// 隐藏取消按钮界面
        /// </summary>
        public void HideCanlePanel()
        {
            // Undoes the visible state set by butLogin_Click. Dock stays Fill, which only matters
            // while the panel is visible.
            panel1.Visible = false;
            //加载关闭
            loadingCircle1.Active = false;
        }
        #endregion

        #region "加载登陆用户"
        /// <summary>
        /// 加载登陆用户
        /// </summary>
        public void LoadLoginUsers()
        {
            // With AutoSize off, the height is kept by hand: it starts at the designer's 4 and
            // grows by 36 per item, so three accounts give 4 + 3 × 36 = 112.
            cMenu.AutoSize = false;
            List<P.LoginInfo> list = OpeRecordDB.GetLoginInfos();
            if (list != null)
            {
                foreach (P.LoginInfo info in list)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.AutoSize = false;
                    item.Size = new Size(148, 36);
                    item.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    // (0,128,128) is Teal, the same transparent color as imageList1.
                    item.ImageTransparentColor = Color.FromArgb(0,128,128);
                    item.Text = info.UserID;
                    item.Tag = info;
                    item.Image = Global.GetHeadImage(info.HeadID, ImageSize.P32X32);
                    // Only saved passwords are decrypted, in place. Tag holds this same object, so
                    // item_Click puts plain text into the password box.
                    if (info.IsSavePassword)
                        info.Password = Encryption.Decrypt3DES(info.Password);
                    item.Click += new System.EventHandler(item_Click);
                    item.MouseEnter += new System.EventHandler(item_MouseEnter);
                    item.MouseLeave += new System.EventHandler(item_MouseLeave);
                    item.MouseMove += new MouseEventHandler(item_MouseMove);
                    item.MouseDown += new MouseEventHandler(item_MouseDown);
                    cMenu.Height += item.Height;
                    cMenu.Items.Add(item);
                }
            }
            cMenu.Width = 148;

            SharpMenuRenderer r = new SharpMenuRenderer();
            r.IsDrawLine = false;
            cMenu.Renderer=r;
        }

        private void item_MouseDown(object sender, MouseEventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            int x = e.X;
            int y = e.Y;
            // This is the delete zone in item coordinates. For the 148×36 item it is x 127 to 138
            // and y 10 to 26. The comparisons below are strict, so the edge pixels do not count.
            Rectangle r = new Rectangle(item.Width - 11 - 10, (item.Height - 16) / 2, 11, 16);
            if (x > r.X && x < r.X + r.Width
                && y > r.Y && y < r.Y + r.Height)
            {
                // Paints straight on the menu surface, so the item-relative Y is shifted by
                // item.Bounds.Location.Y.
                Graphics G = cMenu.CreateGraphics();
                Bitmap bmp = Resources.c3;
                Point point = new Point(r.X, item.Bounds.Location.Y + r.Y);
                G.DrawImage(bmp, point);
                bmp.Dispose();
                G.Dispose();

                // The default button is Cancel, so pressing Enter does not delete.
                if (MessageBox.Show("确定要删除此帐号登录信息吗？", "提示",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                   MessageBoxDefaultButton.Button3) == DialogResult.Yes)
                {
                    P.LoginInfo info = item.Tag as P.LoginInfo;
                    if (info != null)
                    {
                        // Removes the stored record, then removes the item and takes its height
                        // back off the menu height that LoadLoginUsers built up.
                        OpeRecordDB.DeleteAuth(info.UserID);

                        cMenu.Items.Remove(item);
                        cMenu.Height -= item.Height;
                    }
                }
            }
        }

        private void item_MouseMove(object sender, MouseEventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            int x = e.X;
            int y = e.Y;
            Rectangle r = new Rectangle(item.Width - 11 - 10,
                (item.Height - 16) / 2, 11, 16);
            if (x > r.X && x < r.X + r.Width
                && y > r.Y && y < r.Y + r.Height)
            {
                Graphics G = cMenu.CreateGraphics();
                Bitmap bmp = Resources.c2;
                Point point = new Point(r.X, item.Bounds.Location.Y + r.Y);
                G.DrawImage(bmp, point);
                bmp.Dispose();
                G.Dispose();

                if (IsToopTipShow == false)
                {
                    // Converts a point at the menu's right edge from menu coordinates to screen,
                    // then to this control's coordinates.
                    toolTip1.Show("删除", this, PointToClient(item.Owner.PointToScreen(new Point(item.Owner.Bounds.Width,
                         item.Bounds.Location.Y + r.Height))));//Mono 的 ToolTip 要求窗口在 Form 中，菜单不是
                    IsToopTipShow = true;
                }
            }
            else
            {
                // Outside the zone, a blank 20×20 bitmap is drawn and then resource c1 is drawn
                // over the zone.
                Graphics G = cMenu.CreateGraphics();
                Point point = new Point(r.X, item.Bounds.Location.Y + r.Y);
                Bitmap bmp = new Bitmap(20, 20);
                G.DrawImage(bmp, point);
                bmp.Dispose();
                bmp = Resources.c1;
                G.DrawImage(bmp, point);
                bmp.Dispose();
                G.Dispose();

                toolTip1.Hide(item.Owner);
                IsToopTipShow = false;
            }
        }

        private void item_MouseLeave(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            // Restores the one-line text set in LoadLoginUsers, undoing the two-line text added on
            // enter.
            P.LoginInfo info = item.Tag as P.LoginInfo;
            if (info != null)
                item.Text = info.UserID;
            toolTip1.Hide(item.Owner);
            IsToopTipShow = false;
        }

        private void item_MouseEnter(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            P.LoginInfo info = item.Tag as P.LoginInfo;
            if (info != null)
                item.Text = info.UserID + "\r\n" + info.UserName;
        }

        private void item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            pictureBox1.Image = item.Image;
            P.LoginInfo info = item.Tag as P.LoginInfo;
            if (info != null)
            {
                textBoxUserID.Text = info.UserID;
                // A null stored password becomes an empty box.
                textBoxPassword.Text = info.Password == null ? "" : info.Password;
                // Auto login is set before save password. If a record has auto login on and save
                // password off, the first line turns save password on, the second turns it off,
                // and its handler then clears auto login.
                checkBoxAutoLogin.Checked = info.IsAutoLogin;
                checkBoxSavePwd.Checked = info.IsSavePassword;
                ButStatus.SetShowType(info.ShowType);
            }
        }

        #endregion

        #region "用户列表"
        private void commandLink1_Click(object sender, EventArgs e)
        {
            // Opens the menu just below the account box, left-aligned with it.
            cMenu.Show(textBoxUserID, new Point(0, textBoxUserID.Height));
        }
        #endregion

        #region "注册"
        private void linkLabelRegister_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            onRegister();
        }
        #endregion

        #region "设置默认的帐号"
        /// <summary>
        /// 设置默认的帐号
        /// </summary>
        /// <param name="userID"></param>
        public void setNewUserID(uint userID)
        {
            // Zero is ignored. Any other value replaces the account and clears the password, so
            // the old password is not sent with the new account.
            if (userID != 0)
            {
                textBoxUserID.Text = userID.ToString();
                textBoxPassword.Text = string.Empty;
            }
        }
        #endregion
        #endregion
    }
}
