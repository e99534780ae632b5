/*
 * Dialog in which the user ticks friends to add to a group. Callers register the existing member
 * IDs first, and the list loads when the form loads. After the dialog closes, GetInvitedUsersID
 * returns the ticked IDs only if OK was pressed.
 */
using System;
using System.Windows.Forms;

namespace DaldaNix
{
    /// <summary>
    /// 勾选要加入群的好友，已在群中的不列出
    /// </summary>
    public partial class FormInviteFriends : Form
    {
        /// <summary>
        /// Set only by the OK button, so closing the dialog any other way leaves it false.
        /// </summary>
        private bool isOK = false;

        public FormInviteFriends()
        {
            InitializeComponent();
        }

        public void AddRoomExsitUser(uint userID)
        {
            inviteFriendAddRoom1.ExistUsers.Add(userID);
        }

        /// <summary>
        /// 确定时勾选的好友 "id,id"，取消时为空
        /// </summary>
        public string GetInvitedUsersID()
        {
            return isOK ? inviteFriendAddRoom1.GetUsersID() : "";
        }

        private void FormInviteFriends_Load(object sender, EventArgs e)
        {
            inviteFriendAddRoom1.LoadUsers();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            isOK = true;
            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
