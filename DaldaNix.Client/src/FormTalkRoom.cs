/*
 * A group chat window whose constructor wires the toolbar, the send and close buttons and the
 * member list to handlers. The rest of the program calls its public methods to push messages,
 * images, room details and member changes into it. Messages composed in the embedded message panel
 * are stamped with RoomID and raised again through CreateMsgAfter. Each member list item carries
 * its RoomUser in Tag, and every member update finds its item by comparing that user's UserID. Set
 * RoomID before members are added or messages created, since the creator check and the stamping
 * both read it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using P;

namespace DaldaNix
{
    public partial class FormTalkRoom : IMLibrary.Controls.ExControls.FormEx
    {

        public FormTalkRoom()
        {
            InitializeComponent();
            // Panel messages pass through OnCreateMsgAfter so the room ID is set before outside
            // subscribers see them.
            this.panelMessage1.CreateMsgAfter += (s, e) => OnCreateMsgAfter(e);
            this.ButClose.Click += (s, e) => { this.Close(); };
            this.ButSend.Click += (s, e) => { this.panelMessage1.SendMsg(); };
            // The chat and files buttons form a toggle: the button for the visible panel is
            // disabled, so only the other one can switch. Both panels fill the same area, and
            // Visible alone decides which one shows.
            this.tsButChat.Click += (s, e) => {
                this.tsButChat.Enabled = false;
                this.tsButFiles.Enabled = true;
                this.panelChat.Visible = true;
                this.panelFiles.Visible = false;
            };
            this.tsButFiles.Click += (s, e) => {
                this.tsButChat.Enabled = true;
                this.tsButFiles.Enabled = false;
                this.panelChat.Visible = false;
                this.panelFiles.Visible = true;
            };
            this.tsButSet.Click += (s, e) => {
                Global.ShowFormSetRoom(this.RoomID);
            };
            // Opens a one-to-one talk form for the RoomUser held in the selected item's Tag; does
            // nothing when no item is selected.
            this.listBoxUser.DoubleClick += (s, e) => {
                IMLibrary.Controls.ListBoxex.ListBoxExItem item = this.listBoxUser.SelectedItem as IMLibrary.Controls.ListBoxex.ListBoxExItem;
                if (item != null)
                {
                    Global.ShowTalkForm(item.Tag as P.RoomUser);
                }
            };
             
        }
        public UInt32 RoomID { get; set; }
        /// <summary>
        /// UserName and UserID are not stored here; both read and write straight through to the
        /// message panel.
        /// </summary>
        public string UserName
        {
            get
            {
                return this.panelMessage1.UserName;
            }
            set
            {
                this.panelMessage1.UserName = value;
            }
        }
        public UInt32 UserID
        {
            get
            {
                return this.panelMessage1.UserID;
            }
            set
            {
                this.panelMessage1.UserID = value;
            }
        }

       
        public delegate void CreateMsgEventHandler(object sender, P.Element Msg);
        public event CreateMsgEventHandler CreateMsgAfter = null;
        /// <summary>
        /// Overwrites any RoomID already on the message, so subscribers always see this window's
        /// room.
        /// </summary>
        private void OnCreateMsgAfter(P.Element msg)
        {
            msg.RoomID = this.RoomID;
            if (CreateMsgAfter != null) CreateMsgAfter(this, msg);
        }

        public void UpdateImage(string MD5, Image image)
        {
            this.panelMessage1.UpdateImage(MD5, image);
        }

        public void AddMsg(P.Message msg)
        {
            this.panelMessage1.MsgToRichTextBox(msg, false);
        }
         
       

        private void FormTalkRoom_Load(object sender, EventArgs e)
        {
            this.ToolStrip1.FormBackColor = this.BackColor;
            this.panelMessage1.Focus();
        }

        /// <summary>
        /// Denominator of the member header; it stays 0 until SetRoomInfo runs, giving for example
        /// "群成员(3/0)".
        /// </summary>
        int MaxUsersCount = 0;
        public void SetRoomInfo(P.RoomBaseInfo r)
        {
            // A null notice leaves the current text untouched.
            if (r.Notice != null) this.textBoxNotice.Text = r.Notice;
            this.MaxUsersCount = r.MaxUsersCount;
            this.Text = string.Format("与  {0}({1})  群聊天", r.RoomName, r.RoomID);
            setUserCountInfo();
        }
        public void addUser(P.RoomUser user)
        {
            // A user whose ID is already listed is ignored, so repeated calls leave one entry and
            // an unchanged count.
            foreach (IMLibrary.Controls.ListBoxex.ListBoxExItem item in this.listBoxUser.Items)
                if ((item.Tag as P.RoomUser).UserID == user.UserID) return;

            // The label falls back from card to name to ID; for example, an empty card, a null
            // name and ID 1001 show "1001".
            string text = user.UserCard;
            if (text == null || text == string.Empty) text = user.UserName;
            if (text == null || text == string.Empty) text = user.UserID.ToString();

            IMLibrary.Controls.ListBoxex.ListBoxExItem newitem = new IMLibrary.Controls.ListBoxex.ListBoxExItem(text);
            // The creator and admins get the same badge, image 0.
            if(DaldaNix.Global.IsRoomCreater(RoomID,user.UserID))
                newitem.ManagerImage = this.imageList1.Images[0];
            else if (user.Admin)
                newitem.ManagerImage = this.imageList1.Images[0];

            newitem.Image = Global.GetHeadImage(user.HeadID, ImageSize.P24X24);
            newitem.Tag = user;
            this.listBoxUser.Items.Add(newitem);
            setUserCountInfo();

        }
        public void DelUser(UInt32 userID)
        {

            // Returning right after the removal stops the loop from advancing over the changed
            // item list; an unknown ID changes nothing.
            foreach (IMLibrary.Controls.ListBoxex.ListBoxExItem item in this.listBoxUser.Items)
                if ((item.Tag as P.RoomUser).UserID == userID)
                {
                    this.listBoxUser.Items.Remove(item);
                    setUserCountInfo();
                    return;
                }

        }

        private void setUserCountInfo()
        {
            this.outlookPanelEx2.HeaderText = string.Format("群成员({0}/{1})", this.listBoxUser.Items.Count, MaxUsersCount);
        }
        public void SetManager(UInt32 userID, bool isManager)
        { 
            foreach (IMLibrary.Controls.ListBoxex.ListBoxExItem item in this.listBoxUser.Items)
                if ((item.Tag as P.RoomUser).UserID == userID)
                {
                    if (isManager) 
                        item.ManagerImage = this.imageList1.Images[0]; 
                    else
                        item.ManagerImage = null;
                    // Repaints the list so the badge change shows.
                    this.listBoxUser.Invalidate(); 
                    setUserCountInfo();
                    return;
                }
        }
        public void SetUserCard(UInt32 userID, string userCard)
        {
            foreach (IMLibrary.Controls.ListBoxex.ListBoxExItem item in this.listBoxUser.Items)
                if ((item.Tag as P.RoomUser).UserID == userID)
                {
                    // The fallback name and ID come from Global.GetRoomUser, not from the item's
                    // Tag; if that lookup returns null, the label is left unchanged.
                    string userName = userCard;
                    P.RoomUser user = Global.GetRoomUser(this.RoomID, userID);
                    if (user == null) return;
                    if (userName == null || userName == string.Empty)  userName = user.UserName ;
                    if (userName == null || userName == string.Empty) userName = user.UserID.ToString();

                    item.Text = userName;
                    this.listBoxUser.Invalidate();
                    return;
                } 
        }

        public void SetRoomBaseInfo(P.RoomBaseInfo roomBaseInfo)
        {
            // Unlike SetRoomInfo, this takes the ID from the form's own RoomID, assigns a null
            // notice as well, and leaves MaxUsersCount and the header alone.
            this.Text = string.Format("与群 {0}({1}) 聊天", roomBaseInfo.RoomName, this.RoomID);
            this.textBoxNotice.Text = roomBaseInfo.Notice;
        }

        public void AddSystemMsg(string msg)
        {
            // System notices go only to the message panel and do not raise CreateMsgAfter.
            this.panelMessage1.AddSystemMessage(msg); 
        }

    }
}
