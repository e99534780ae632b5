/*
 * Shows one incoming friend request, group join request or group invitation, and answers it. The
 * constructor builds the prompt from the message. Agree or Refuse passes a result to Respond,
 * which sends the matching command over Global.MsgClient and then closes the dialog.
 */
using System;
using System.Windows.Forms;
using Daldanix.Enum;

namespace DaldaNix
{
    /// <summary>
    /// 答复加好友、加群的请求与入群邀请
    /// </summary>
    public partial class FormRespondAddFriendorRoom : Form
    {
        /// <summary>
        /// Picks both the prompt wording and the command that Respond sends.
        /// </summary>
        public enum AddType
        {
            RequestAddFriend,
            InviteAddRoom,
            RequestAddRoom
        }

        private AddType addType;
        private P.InviteMsg msg;

        public FormRespondAddFriendorRoom(AddType addType, P.InviteMsg msg)
        {
            InitializeComponent();
            this.addType = addType;
            this.msg = msg;
            // A friend request names only the sender; both group kinds also show the group name
            // and ID, worded differently for a join request and an invitation.
            if (addType == AddType.RequestAddFriend)
                labelName.Text = string.Format("{0}({1}) 请求加您为好友", msg.UserName, msg.UserID);
            else
                labelName.Text = string.Format(addType == AddType.RequestAddRoom ? "{0}({1}) 请求加入群 {2}({3})" : "{0}({1}) 邀请您加入群 {2}({3})",
                    msg.UserName, msg.UserID, msg.RoomName, msg.RoomID);
            textBoxMsg.Text = msg.AttachMsg;
        }

        private void Respond(InviteResult result)
        {
            switch (addType)
            {
                case AddType.RequestAddFriend:
                    Global.MsgClient.Send(Daldanix.Enum.CommandType.InviteRejectFriend, msg.UserID, new P.InviteMsg { Result = result, GroupID = -1, RemarkName = "" });
                    break;
                case AddType.RequestAddRoom:
                    Global.MsgClient.Send(Daldanix.Enum.CommandType.HandleInviteJoinRoom, msg.RoomID, new P.InviteMsg { UserID = msg.UserID, Result = result });
                    break;
                // An invitation is answered only when agreed: a refusal sends nothing and just
                // closes the form. Agreeing sends a join on the user's own behalf, with the ID
                // taken from MyAuth and the name from the login info.
                case AddType.InviteAddRoom:
                    if (result == InviteResult.agree)
                        Global.MsgClient.Send(Daldanix.Enum.CommandType.InviteJoinRoom, msg.RoomID, new P.InviteMsg { RoomID = msg.RoomID, UserID = Global.MsgClient.MyAuth.UserID, UserName = Global.loginInfo.UserName, GroupID = -1 });
                    break;
            }
            Close();
        }

        private void butAgree_Click(object sender, EventArgs e)
        {
            Respond(InviteResult.agree);
        }

        private void butRefuse_Click(object sender, EventArgs e)
        {
            Respond(InviteResult.refuse);
        }
    }
}
