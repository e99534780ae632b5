/*
 * A status button that, when clicked, opens a context menu of five presence states just below
 * itself. Each menu item carries its ShowType in Tag. SetShowType stores the state in the field
 * and in the control's Tag, then copies the matching item's text into HeaderText. ShowTypeChanged
 * fires only when the user picks a different item from the menu; setting ShowType in code never
 * raises it.
 */
using System;
using System.Windows.Forms;
using Daldanix.Enum;

namespace DaldaNix.Controls
{
    /// <summary>
    /// 在线状态按钮：单击弹出状态菜单，选中的状态放在 ShowType 与 Tag 中
    /// </summary>
    public class ButtonShowType : GenericCommandLink.CommandLink
    {
        public delegate void EventHandler(object sender, System.EventArgs e);

        /// <summary>
        /// 用户在菜单中选了另一状态
        /// </summary>
        public event EventHandler ShowTypeChanged;

        private ContextMenuStrip menu = new ContextMenuStrip();
        private ShowType showType = ShowType.Online;

        public ButtonShowType()
        {
            AddItem("在线", ShowType.Online);
            AddItem("离开", ShowType.Leave);
            AddItem("请勿打扰", ShowType.NotDisturb);
            AddItem("隐身", ShowType.Invisible);
            AddItem("离线", ShowType.Offline);
            // Showing the menu at (0, Height) puts it right under the button's bottom edge.
            Click += (s, e) => menu.Show(this, 0, Height);
        }

        private void AddItem(string text, ShowType type)
        {
            ToolStripItem item = menu.Items.Add(text);
            item.Tag = type;
            item.Click += (s, e) =>
            {
                // Picking the state that is already current does nothing, so no event fires for a
                // repeated choice.
                if (type == showType) return;
                SetShowType(type);
                if (ShowTypeChanged != null) ShowTypeChanged(this, EventArgs.Empty);
            };
        }

        public ShowType ShowType
        {
            get { return showType; }
            set { SetShowType(value); }
        }

        public void SetShowType(ShowType type)
        {
            showType = type;
            Tag = type;
            foreach (ToolStripItem item in menu.Items)
                if ((ShowType)item.Tag == type) HeaderText = item.Text;
        }

        /// <summary>
        /// 登录时不能选离线
        /// </summary>
        public void HideOfflineItem()
        {
            // This relies on Offline being the last item added in the constructor. Reordering the
            // AddItem calls would hide a different state.
            menu.Items[menu.Items.Count - 1].Visible = false;
        }
    }
}
