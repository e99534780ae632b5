/*
 * A checked list of friends to invite into a group, read back as a comma-separated ID string.
 * LoadUsers fills the list and, at the same indices, the userIDs list. GetUsersID maps the checked
 * rows back through userIDs. ExistUsers must be filled before LoadUsers for those users to be left
 * out.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DaldaNix.Controls
{
    /// <summary>
    /// 勾选要邀请的好友
    /// </summary>
    public class InviteFriendAddRoom : UserControl
    {
        /// <summary>
        /// 已在群中、不再列出的用户
        /// </summary>
        public List<uint> ExistUsers = new List<uint>();

        private CheckedListBox listUsers = new CheckedListBox();
        /// <summary>
        /// Entry i is the ID of the user shown in row i of listUsers. LoadUsers clears and refills
        /// both together.
        /// </summary>
        private List<uint> userIDs = new List<uint>();

        public InviteFriendAddRoom()
        {
            listUsers.Dock = DockStyle.Fill;
            listUsers.CheckOnClick = true;
            Controls.Add(listUsers);
        }

        /// <summary>
        /// 列出好友
        /// </summary>
        public void LoadUsers()
        {
            listUsers.Items.Clear();
            userIDs.Clear();
            foreach (ExUser user in Global.Users.Values)
                if (user.ToolboxItem != null && user.ToolboxItem.Owner != Global.TabStranger && !ExistUsers.Contains(user.UserID))
                {
                    userIDs.Add(user.UserID);
                    listUsers.Items.Add(string.Format("{0}({1})", user.UserName, user.UserID));
                }
        }

        /// <summary>
        /// 勾选的好友 "id,id"
        /// </summary>
        public string GetUsersID()
        {
            List<string> ids = new List<string>();
            // With nothing checked, the result is an empty string. For example, checked rows
            // holding IDs 10001 and 10005 give "10001,10005".
            foreach (int i in listUsers.CheckedIndices) ids.Add(userIDs[i].ToString());
            return string.Join(",", ids.ToArray());
        }
    }
}
