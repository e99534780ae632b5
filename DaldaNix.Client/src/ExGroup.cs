/*
 * Holds one contact group's data and notifies listeners when its parent group, name or sort order
 * is assigned. The SupGroupID, GroupName and OrderID setters store the value first and then raise
 * their matching event, so handlers read the new value from the sender. GroupID and IsSystem
 * change without raising anything.
 */
namespace DaldaNix
{
    public class ExGroup
    {
        private int _GroupID = 0;
        private int _SupGroupID = 0;
        private string _GroupName = string.Empty;
        private int _OrderID = 0;
        public int GroupID
        {
            get
            {
                return this._GroupID;
            }
            set
            {
                this._GroupID = value;
            }
        }
        public int SupGroupID
        {
            get
            {
                return this._SupGroupID;
            }
            set
            {
                this._SupGroupID = value;
                // Raised on every assignment, even when the value is unchanged, and always with
                // null EventArgs, so handlers must not dereference e.
                if (this.SupGroupIDChanged != null)
                {
                    this.SupGroupIDChanged(this, null);
                }
            }
        }
        public string GroupName
        {
            get
            {
                return this._GroupName;
            }
            set
            {
                this._GroupName = value;
                if (this.GroupNameChanged != null)
                {
                    this.GroupNameChanged(this, null);
                }
            }
        }
        public int OrderID
        {
            get
            {
                return this._OrderID;
            }
            set
            {
                this._OrderID = value;
                if (this.OrderIDChanged != null)
                {
                    this.OrderIDChanged(this, null);
                }
            }
        }
        public bool IsSystem { get; set; }
        public object Tag = null;
        public bool IsDel = false;
        /// <summary>
        /// Toolbox tab assigned from outside; it stays null until set.
        /// </summary>
        public IMLibrary.Controls.Toolbox.Toolbox.Tab ToolboxTab;
        public event ExGroup.ChangedEventHandler SupGroupIDChanged;
        public event ExGroup.ChangedEventHandler GroupNameChanged;
        public event ExGroup.ChangedEventHandler OrderIDChanged;
        /// <summary>
        /// Shared signature for all three change events; the sender is the ExGroup itself.
        /// </summary>
        public delegate void ChangedEventHandler(object sender, System.EventArgs e);
    }
}
