/*
 * A dialog that asks to add a user as a friend or to join a group, with an optional note. The
 * constructor that is used sets ID and isRoom. The send button then sends either InviteJoinRoom or
 * InviteAddFriend, addressed to ID.
 */
using System;
using System.Windows.Forms;

namespace DaldaNix
{
    /// <summary>
    /// 请求加为好友或加入群，可附言
    /// </summary>
    public partial class FormAddFriendorRoom : Form
    {
        /// <summary>
        /// 对方用户或群的ID
        /// </summary>
        public uint ID { get; private set; }
        private bool isRoom = false;

        public FormAddFriendorRoom(P.QueryUser user)
        {
            InitializeComponent();
            ID = user.UserID;
            Text = "添加好友";
            labelName.Text = string.Format("加 {0}({1}) 为好友", user.UserName, user.UserID);
        }

        public FormAddFriendorRoom(P.QueryRoom room)
        {
            InitializeComponent();
            ID = room.RoomID;
            isRoom = true;
            Text = "加入群";
            labelName.Text = string.Format("申请加入群 {0}({1})", room.RoomName, room.RoomID);
        }

        private void butSend_Click(object sender, EventArgs e)
        {
            // The note is trimmed, and an empty note is still sent.
            P.InviteMsg msg = new P.InviteMsg { GroupID = -1, RemarkName = "", AttachMsg = textBoxMsg.Text.Trim() };
            if (isRoom)
            {
                // 群的管理员据此知道是谁要加入哪个群
                msg.RoomID = ID;
                // For a group request, the message also carries the sender's own ID and name along
                // with the target group.
                msg.UserID = Global.MsgClient.MyAuth.UserID;
                msg.UserName = Global.loginInfo.UserName;
                Global.MsgClient.Send(Daldanix.Enum.CommandType.InviteJoinRoom, ID, msg);
            }
            else
                Global.MsgClient.Send(Daldanix.Enum.CommandType.InviteAddFriend, ID, msg);
            // The form closes right after Send, without waiting for any reply.
            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
