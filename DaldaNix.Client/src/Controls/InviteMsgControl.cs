/*
 * A card control for an incoming user or room invitation, where the constructor picks which labels
 * are visible from the invite type. A CreateMsgAfter event lets a host receive a P.Element, raised
 * through OnCreateMsgAfter only when a handler is attached.
 */
using System.Windows.Forms;
using IMLibrary.Controls;
namespace DaldaNix.Controls
{
    public partial class InviteMsgControl : UserControl
    {
        #region 构造函数
        public InviteMsgControl(InviteMsgType msgType,P.InviteMsg msg)
        {
            InitializeComponent();
            this.MsgType = msgType;
            // Room invites show the room title and room link, which start hidden, and hide the
            // attached-message pair; User invites keep the initial layout.
            if (msgType == InviteMsgType.Room)
            {
                this.labelRoomTitle.Visible = true;
                this.linkLabelRoomInfo.Visible = true;
                this.labelAttachedTitle.Visible = false;
                this.labelAttachedMsg.Visible = false;
            }
        }
        #endregion

        #region 属性
        private InviteMsgType MsgType = InviteMsgType.User;
        #endregion

        #region 事件
        public delegate void CreateMsgEventHandler(object sender, P.Element Msg);
        public event CreateMsgEventHandler CreateMsgAfter;
        private void OnCreateMsgAfter(P.Element msg)
        {
            if (CreateMsgAfter != null)
                CreateMsgAfter(this, msg);
        }
        #endregion

        private void linkLabelRefuse_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        public enum InviteMsgType
        {
            User,
            Room
        }
    }
    
}
