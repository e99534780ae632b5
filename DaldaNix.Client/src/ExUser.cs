/*
 * Holds one contact's profile and presence and keeps that contact's toolbox entry in step with its
 * presence. Most setters store the value and raise a matching event with null EventArgs. HeadID,
 * IsCustomHead, Signature, RemarkName, GroupID and ShowType raise their event only when the value
 * actually changes, UserName raises it on every set, and UserID and OrderID raise nothing. The
 * ShowType setter also moves the linked toolbox item to the front or back of its owner's item list
 * and sets its displayed status.
 */
using System;
using System.Windows.Forms;

using Daldanix.Enum;

using IMLibrary.AV;
using IMLibrary.Controls.Toolbox;
using IMLibrary.Controls.Toolbox.Enum;

namespace DaldaNix
{
    public class ExUser
    {
        private uint _UserID = 0;
        private string _UserName = "";
        private int _HeadID = 0;
        private bool _IsCustomHead = false;
        private string _Signature = string.Empty;
        private string _RemarkName = string.Empty;
        private int _GroupID = 0;
        private int _OrderID = 0;
        private ShowType _ShowType = ShowType.Offline;
        public object Tag = null;
        public bool IsDel = false;
        public uint UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                this._UserID = value;
            }
        }

        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                this._UserName = value;
                // Unlike most other setters here, this fires even when the same name is assigned
                // again.
                if (this.UserNameChanged != null)
                {
                    this.UserNameChanged(this, null);
                }
            }
        }

        public int HeadID
        {
            get
            {
                return this._HeadID;
            }
            set
            {
                if (this._HeadID != value)
                {
                    this._HeadID = value;
                    if (this.HeadIDChanged != null)
                    {
                        this.HeadIDChanged(this, null);
                    }
                }
            }
        }

        public bool IsCustomHead
        {
            get
            {
                return this._IsCustomHead;
            }
            set
            {
                if (this._IsCustomHead != value)
                {
                    this._IsCustomHead = value;
                    if (this.IsCustomHeadChanged != null)
                    {
                        this.IsCustomHeadChanged(this, null);
                    }
                }
            }
        }

        public string Signature
        {
            get
            {
                return this._Signature;
            }
            set
            {
                if (this._Signature != value)
                {
                    this._Signature = value;
                    if (this.SignatureChanged != null)
                    {
                        this.SignatureChanged(this, null);
                    }
                }
            }
        }

        public string RemarkName
        {
            get
            {
                return this._RemarkName;
            }
            set
            {
                if (this._RemarkName != value)
                {
                    this._RemarkName = value;
                    if (this.RemarkNameChanged != null)
                    {
                        this.RemarkNameChanged(this, null);
                    }
                }
            }
        }

        public int GroupID
        {
            get
            {
                return this._GroupID;
            }
            set
            {
                if (this._GroupID != value)
                {
                    this._GroupID = value;
                    if (this.GroupIDChanged != null)
                    {
                        this.GroupIDChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Changing the order raises no event, so nothing is notified through this class.
        /// </summary>
        public int OrderID
        {
            get
            {
                return this._OrderID;
            }
            set
            {
                this._OrderID = value;
            }
        }

        public ShowType ShowType
        {
            get
            {
                return this._ShowType;
            }
            set
            {
                if (this._ShowType != value)
                {
                    this._ShowType = value;
                    // Listeners run before the toolbox item is updated, so during the event the
                    // item still shows the previous online state and status.
                    if (this.ShowTypeChanged != null)
                    {
                        this.ShowTypeChanged(this, null);
                    }
                    // Without a linked toolbox item, only the field and the event change.
                    if (this.ToolboxItem != null)
                    {
                        // Offline and Unavailable both take this branch; the IsOnline check skips
                        // the reordering when the item is already marked offline.
                        if (value == ShowType.Offline || value == ShowType.Unavailable)
                        {
                            if (this.ToolboxItem.IsOnline)
                            {
                                this.ToolboxItem.IsOnline = false;
                                if (this.ToolboxItem.Owner != null)
                                {
                                    Toolbox.ItemCollection itemCols = this.ToolboxItem.Owner.Items;
                                    int idx = itemCols.IndexOf(this.ToolboxItem);
                                    // Moves the item to the end unless it is already last.
                                    // Example: with 5 items and the user at index 2, 2 < 4, so it
                                    // is removed, leaving 4 items, and is reinserted at index 4,
                                    // the new last slot.
                                    if (idx < itemCols.Count - 1)
                                    {
                                        itemCols.RemoveAt(idx);
                                        itemCols.Insert(itemCols.Count, this.ToolboxItem);
                                    }
                                }
                            }
                        }
                        else if (!this.ToolboxItem.IsOnline)
                        {
                            // Reached for every other presence value while the item is still
                            // marked offline.
                            this.ToolboxItem.IsOnline = true;
                            if (this.ToolboxItem.Owner != null)
                            {
                                Toolbox.ItemCollection itemCols = this.ToolboxItem.Owner.Items;
                                int idx = itemCols.IndexOf(this.ToolboxItem);
                                // Moves the item to the front unless it is already first. Example:
                                // an item at index 3 is removed and inserted at 0, which shifts
                                // the former indices 0 to 2 down by one; an item at index 0 stays
                                // where it is.
                                if (idx > 0)
                                {
                                    itemCols.RemoveAt(idx);
                                    itemCols.Insert(0, this.ToolboxItem);
                                }
                            }
                        }   

                        // Runs for every presence change while an item is linked, independent of
                        // the reordering above. Leave, NotDisturb and Invisible map to Away, Busy
                        // and Invisible, and every other value maps to Status.Online.
                        switch (value)
                        {
                            case ShowType.Leave:
                                this.ToolboxItem.Status = Status.Away;
                                break;
                            case ShowType.NotDisturb://请勿打扰
                                this.ToolboxItem.Status = Status.Busy;
                                break;
                            case ShowType.Invisible://隐身
                                this.ToolboxItem.Status = Status.Invisible;
                                break;
                            default:
                                this.ToolboxItem.Status = Status.Online;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toolbox entry for this contact; when it is null, ShowType changes skip all display
        /// updates.
        /// </summary>
        public IMLibrary.Controls.Toolbox.Toolbox.Item ToolboxItem;

        /// <summary>
        /// Chat window for this contact, if any; this class only stores it.
        /// </summary>
        public FormTalkUser formTalk;

        public event ExUser.ChangedEventHandler ShowTypeChanged;

        public event ExUser.ChangedEventHandler UserNameChanged;

        public event ExUser.ChangedEventHandler GroupIDChanged;

        public event ExUser.ChangedEventHandler RemarkNameChanged;

        public event ExUser.ChangedEventHandler HeadIDChanged;

        public event ExUser.ChangedEventHandler IsCustomHeadChanged;

        public event ExUser.ChangedEventHandler SignatureChanged;
        /// <summary>
        /// Shared signature for all change events; the sender is the ExUser, and e is always null
        /// as raised here.
        /// </summary>
        public delegate void ChangedEventHandler(object sender, EventArgs e);
    }
}
