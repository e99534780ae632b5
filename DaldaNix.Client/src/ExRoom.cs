/*
 * Keeps a chat room's base information and its member list, matched by user ID. AddUser merges
 * into an existing entry instead of adding a duplicate. GetUser and DelUser loop over an array
 * copy, so changes to the list during the loop do not break enumeration.
 */
using System.Collections.Generic;

namespace DaldaNix
{
    public class ExRoom
    {
        public P.RoomBaseInfo BaseInfo = new P.RoomBaseInfo();

        public List<P.RoomUser> Users = new List<P.RoomUser>();

        public object Tag = null;

        public bool IsDel = false;

        public IMLibrary.Controls.Toolbox.Toolbox.Item ToolboxItem;

        public FormTalkRoom formTalk;

        /// <summary>
        /// With a matching UserID, the existing object is updated field by field and kept, so
        /// references held elsewhere see the new values; UserID itself is not copied. Otherwise the
        /// given object is appended.
        /// </summary>
        public void AddUser(P.RoomUser user)
        {
            foreach (P.RoomUser u in this.Users)
            {
                if (u.UserID == user.UserID)
                {
                    u.UserName = user.UserName;
                    u.LastTalkDate = user.LastTalkDate;
                    u.HeadID = user.HeadID;
                    u.Admin = user.Admin;
                    u.ShowType = user.ShowType;
                    u.UserCard = user.UserCard;
                    u.UserLevel = user.UserLevel;
                    return;
                }
            }
            this.Users.Add(user);
        }

        public P.RoomUser GetUser(uint userID)
        {
            foreach (P.RoomUser user in this.Users.ToArray())
            {
                if (userID == user.UserID)
                {
                    return user;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes only the first entry with the ID and returns true, or returns false when none
        /// matches.
        /// </summary>
        public bool DelUser(uint userID)
        {
            foreach (P.RoomUser user in this.Users.ToArray())
            {
                if (userID == user.UserID)
                {
                    lock (this.Users)
                    {
                        this.Users.Remove(user);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
