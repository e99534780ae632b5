/*
 * Collects a nickname and password for registration and waits for the result by polling. The
 * register button raises CreateMsgAfter with a P.UserRegister and starts a 500 ms timer. The tick
 * reads UserID once IsReturn has been set from outside. Each Shown resets both values and the
 * inputs.
 */
using System;
using System.Windows.Forms;

namespace DaldaNix
{
    /// <summary>
    /// 注册新用户
    /// </summary>
    public partial class FormCreateUser : Form
    {
        public delegate void CreateMsgEventHandler(object sender, P.UserRegister msg);
        /// <summary>
        /// 提交注册信息
        /// </summary>
        public event CreateMsgEventHandler CreateMsgAfter;

        /// <summary>
        /// 服务器分配的帐号，0 为未注册
        /// </summary>
        public uint UserID { get; set; }
        public bool IsReturn { get; set; }
        private int waitCount = 0;

        public FormCreateUser()
        {
            InitializeComponent();
        }

        private void FormCreateUser_Shown(object sender, EventArgs e)
        {
            UserID = 0;
            IsReturn = false;
            textBoxUserName.Text = textBoxPassword.Text = string.Empty;//窗体关闭后再次打开，清空上次的输入
        }

        private void butRegister_Click(object sender, EventArgs e)
        {
            // The nickname is checked after trimming, but the password only by length, so spaces
            // count as a password.
            if (textBoxUserName.Text.Trim() == string.Empty || textBoxPassword.Text.Length == 0)
            {
                Global.ShowMessage("请输入昵称和密码！");
                return;
            }
            // Resetting before the event is raised means a result set by a handler during
            // CreateMsgAfter is not cleared.
            UserID = 0;
            IsReturn = false;
            waitCount = 0;
            // The button stays disabled until the tick ends the wait, so the form cannot be
            // submitted twice.
            butRegister.Enabled = false;
            if (CreateMsgAfter != null)
                CreateMsgAfter(this, new P.UserRegister { UserName = textBoxUserName.Text.Trim(), Password = textBoxPassword.Text });
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // 每 500 毫秒查看一次，约 10 秒无回应算失败
            if (!IsReturn && ++waitCount <= 20) return;
            // This is reached once a reply arrives, or on the 21st tick without one (about 10.5
            // s). waitCount only grows while no reply has come.
            timer1.Enabled = false;
            butRegister.Enabled = true;
            // A reply that leaves UserID at 0 is reported as a failure, just like a timeout.
            if (UserID == 0)
            {
                Global.ShowMessage("注册失败，请稍候再试！");
                return;
            }
            Global.ShowMessage("注册成功！您的帐号是：" + UserID);
            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
