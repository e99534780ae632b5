/*
 * Shows invite messages in two tabs, each message wrapped in an InviteMsgControl and stacked in a
 * scrolling flow panel: user invites in the user panel, room invites in the room panel. Outside
 * callers add messages through the two public Add methods, and CreateMsgAfter lets subscribers
 * receive a created P.Element.
 */
using System;
using System.Windows.Forms;
using IMLibrary.Controls.ExControls;
using DaldaNix.Controls;

namespace DaldaNix
{
    public partial class FormInviteMsg : FormEx
    {
        public FormInviteMsg()
        {
            InitializeComponent();
        }

        private void FormInviteMsg_Load(object sender, EventArgs e)
        {
            // On load each panel gets two controls built from a null message.
            for (int i = 0; i < 2; i++)
            {
                AddInviteUserMsg(null);
            }

            for (int i = 0; i < 2; i++)
            {
                AddInviteRoomMsg(null);
            }
        }


        public event CreateMsgEventHandler CreateMsgAfter;
        private void OnCreateMsgAfter(P.Element msg)
        {
            // The null check skips raising the event when nobody has subscribed.
            if (CreateMsgAfter != null)
                CreateMsgAfter(this, msg);
        }


        /// <summary>
        ///添加邀请消息
        /// </summary>
        /// <param name="msg"></param>
        public void AddInviteUserMsg(P.InviteMsg msg)
        {
            InviteMsgControl control = new InviteMsgControl(InviteMsgControl.InviteMsgType.User, msg);
            this.flowLayoutPanelUser.Controls.Add(control);
            // Width is set after the control joins the panel; a 452-pixel panel gives 427.
            control.Width = flowLayoutPanelUser.Width - 25;
        }

        /// <summary>
        ///添加邀请消息
        /// </summary>
        /// <param name="msg"></param>
        public void AddInviteRoomMsg(P.InviteMsg msg)
        {
            InviteMsgControl control = new InviteMsgControl(InviteMsgControl.InviteMsgType.Room, msg);
            this.flowLayoutPanelRoom.Controls.Add(control);
            control.Width = flowLayoutPanelUser.Width - 25;
        }

        /// <summary>
        /// 消息Control创建消息事件代理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Msg"></param>
        public delegate void CreateMsgEventHandler(object sender, P.Element Msg);
    }
}
