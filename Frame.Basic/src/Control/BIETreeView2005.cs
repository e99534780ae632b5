/*
 * Builds an ASP.NET TreeView either from a DataTable whose rows are linked by FID and FParentID,
 * or one node at a time. It can also read back the checked nodes as comma-separated text. Set
 * BNodeTable before calling BMakeTree, because its setter records whether an ImgPath column
 * exists. Set BCheckIDList before building so that matching nodes start checked. BMakeTree
 * recurses from the "-1" roots, and on the first call to finish it applies tree-wide settings
 * once. BGetCheckListB queries TDepartMent through BSDataAccess once for each checked node.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;

using Frame.Basic.DataBase;

/// <summary>
/// 树里添加icon，可选择父子节点选择等
/// </summary>
namespace Frame.Basic.Control
{
    public class BIETreeView2005
    {
        /// <summary>
        /// Holds the node being built. Recursive BMakeTree calls and BAddTreeNode overwrite it, so
        /// each use starts by creating a fresh node.
        /// </summary>
        TreeNode _TreeNode = new TreeNode();

        //是否已经初始化动态的WEBTREEVIEW
        private bool IniFlag = true;

        //选择节点的值
        private string CheckListTemp = "";
        /// <summary>
        /// Accumulator shared by both check-list readers. Each reader resets it, appends one
        /// "entry," per checked node, then trims the final comma.
        /// </summary>
        private string CheckValList = "";

        /// <summary>
        /// BMakeTree reads the columns FID, FParentID, FName and FUrl, plus FTarget when the row
        /// has a link. ImgPath is optional.
        /// </summary>
        private DataTable _BNodeTable;
        //是否存在图片项
        private bool ExistNodeImgPath = false;
        private bool ExistSelNodeImgPath = false;
        /// <summary>
        /// 节点数据源
        /// </summary>
        public DataTable BNodeTable
        {
            get
            {
                return _BNodeTable;
            }
            set
            {
                _BNodeTable = value;
                // Both flags are reset before the scan, so a replacement table does not inherit
                // flags from the previous one. Column names are matched case-sensitively.
                ExistNodeImgPath = false;
                ExistSelNodeImgPath = false;
                for (int i = 0; i < _BNodeTable.Columns.Count; i++)
                {
                    if (_BNodeTable.Columns[i].ColumnName == "ImgPath")
                    {
                        ExistNodeImgPath = true;
                    }
                    else if (_BNodeTable.Columns[i].ColumnName == "SelImgPath")
                    {
                        ExistSelNodeImgPath = true;
                    }
                }
            }
        }

        /// <summary>
        /// Query text rebuilt for each checked node in GetSubCheckListB.
        /// </summary>
        private string _strSql = "";
        /// <summary>
        /// Used only by GetSubCheckListB, to fetch each checked node's FCode.
        /// </summary>
        BSDataAccess da = new BSDataAccess();

        /// <summary>
        /// Starts as an empty TreeView, so nodes can be added without assigning one. After an
        /// assignment, later nodes go to the new tree.
        /// </summary>
        private TreeView _BWebTreeView = new TreeView();
        /// <summary>
        /// WEB控件的data
        /// </summary>
        public TreeView BWebTreeView
        {
            get
            {
                return _BWebTreeView;
            }
            set
            {
                _BWebTreeView = value;
            }
        }

        private string _BCheckIDList = "";
        /// <summary>
        /// 选择节点的值，用于建立WebTreeView默认选择树列表，用逗号隔开
        /// </summary>
        public string BCheckIDList
        {
            get
            {
                return _BCheckIDList;
            }
            set
            {
                _BCheckIDList = value;
                // Wrapping the list in commas lets every ID be matched as ",ID,", including the
                // first and the last. For example, "3,7" becomes ",3,7,", which contains ",7," but
                // not ",37,".
                CheckListTemp = "," + _BCheckIDList + ","; ;
            }
        }

        /// <summary>
        /// Read only by BMakeTree, and only when the table has no ImgPath column. BAddTreeNode
        /// ignores it.
        /// </summary>
        private string _BImageUrl = "";
        //节点图片
        public string BImageUrl
        {
            get
            {
                return _BImageUrl;
            }
            set
            {
                _BImageUrl = value;
            }
        }
        /// <summary>
        /// Applied once, when the first BMakeTree call finishes. Later changes do not reach the
        /// tree built by this instance.
        /// </summary>
        private string _BExpandedImageUrl = "";
        //节点展开后的图片
        public string BExpandedImageUrl
        {
            get
            {
                return _BExpandedImageUrl;
            }
            set
            {
                _BExpandedImageUrl = value;
            }
        }

        private bool _BIsExpand = true;
        /// <summary>
        /// 是否默认一開始就展开整棵树，true为展开，false为收起
        /// </summary>
        public bool BIsExpand
        {
            get
            {
                return _BIsExpand;
            }
            set
            {
                _BIsExpand = value;
            }
        }
        /// <summary>
        /// 动态创建TreeView树
        /// </summary>
        /// <param name="_FPNode"></param>
        public void BMakeTree(TreeNode _FPNode, string _FPNodeID)
        {
            // With "-1", the rows whose FParentID is "-1" become roots. They attach to the tree
            // itself when _FPNode is null, otherwise under _FPNode. Any other ID adds that ID's
            // child rows under _FPNode, which must then be non-null.
            if (_FPNodeID == "-1")
            {
                // Every call scans the whole table, so each row is tested once for every node
                // visited.
                for (int i = 0; i < BNodeTable.Rows.Count; i++)
                {
                    if (BNodeTable.Rows[i]["FParentID"].ToString() == "-1")
                    {
                        _TreeNode = new TreeNode();
                        // The 6-character "&nbsp;" prefix is stripped again by Substring(6) in
                        // GetSubCheckListB.
                        _TreeNode.Text = "&nbsp;" + _BNodeTable.Rows[i]["FName"].ToString();
                        _TreeNode.Value = _BNodeTable.Rows[i]["FID"].ToString();
                        // Only a real URL turns the node into a link. For "#" or an empty value,
                        // NavigateUrl stays unset and FTarget is not read.
                        if (_BNodeTable.Rows[i]["FUrl"].ToString() != "#" && _BNodeTable.Rows[i]["FUrl"].ToString() != "")
                        {
                            _TreeNode.NavigateUrl = _BNodeTable.Rows[i]["FUrl"].ToString();
                            _TreeNode.Target = _BNodeTable.Rows[i]["FTarget"].ToString();
                        }
                        //图片
                        if (ExistNodeImgPath == true)
                        {
                            // When an ImgPath column exists, the row's value is used even if it is
                            // blank. Otherwise BImageUrl is used, then the default folder icon.
                            _TreeNode.ImageUrl = _BNodeTable.Rows[i]["ImgPath"].ToString();
                        }
                        else if (BImageUrl != "")
                        {
                            _TreeNode.ImageUrl = BImageUrl;
                        }
                        else
                        {
                            _TreeNode.ImageUrl = "../Images/Tree/folder.gif";
                        }
                        //是否展开
                        _TreeNode.Expanded = this.BIsExpand;

                        // ",x," (three characters) is the shortest wrapped list that can hold an
                        // ID. An empty BCheckIDList gives ",,", which is skipped here.
                        if (CheckListTemp.Length >= 3)
                        {
                            int li_CheckValue = CheckListTemp.IndexOf("," + _TreeNode.Value + ",");
                            if (li_CheckValue != -1)
                            {
                                //选择为CHECK状态
                                _TreeNode.Checked = true;
                                // Each matched ID is removed after checking. For example, ",3,7,"
                                // becomes ",7," after node 3 is checked. Because matches are used
                                // up, set BCheckIDList again before rebuilding the tree.
                                CheckListTemp = CheckListTemp.Replace("," + _TreeNode.Value + ",", ",");
                                CheckListTemp = CheckListTemp.Replace(",,", ",");
                            }
                        }


                        if (_FPNode == null)
                        {
                            BWebTreeView.Nodes.Add(_TreeNode);
                        }
                        else
                        {
                            _FPNode.ChildNodes.Add(_TreeNode);
                        }

                        // Depth-first descent into this row's children. The FID/FParentID links
                        // must form a tree, because nothing limits the recursion depth.
                        BMakeTree(_TreeNode, BNodeTable.Rows[i]["FID"].ToString());
                    }
                }
            }
            else
            {
                // Child level. The per-row steps match the root branch, except that Expanded is
                // set after the node is attached.
                for (int i = 0; i < BNodeTable.Rows.Count; i++)
                {
                    if (BNodeTable.Rows[i]["FParentID"].ToString() == _FPNodeID)
                    {
                        _TreeNode = new TreeNode();
                        _TreeNode.Text = "&nbsp;" + _BNodeTable.Rows[i]["FName"].ToString();
                        _TreeNode.Value = _BNodeTable.Rows[i]["FID"].ToString();
                        if (_BNodeTable.Rows[i]["FUrl"].ToString() != "#" && _BNodeTable.Rows[i]["FUrl"].ToString() != "")
                        {
                            _TreeNode.NavigateUrl = _BNodeTable.Rows[i]["FUrl"].ToString();
                            _TreeNode.Target = _BNodeTable.Rows[i]["FTarget"].ToString();
                        }
                        //图片
                        if (ExistNodeImgPath == true)
                        {
                            _TreeNode.ImageUrl = _BNodeTable.Rows[i]["ImgPath"].ToString();
                        }
                        else if (BImageUrl != "")
                        {
                            _TreeNode.ImageUrl = BImageUrl;
                        }
                        else
                        {
                            _TreeNode.ImageUrl = "../Images/Tree/folder.gif";
                        }
                        if (CheckListTemp.Length >= 3)
                        {
                            int li_CheckValue = CheckListTemp.IndexOf("," + _TreeNode.Value + ",");
                            if (li_CheckValue != -1)
                            {
                                //选择为CHECK状态
                                _TreeNode.Checked = true ;
                                CheckListTemp = CheckListTemp.Replace("," + _TreeNode.Value + ",", ",");
                                CheckListTemp = CheckListTemp.Replace(",,", ",");
                            }
                        }
                        // Unlike the root branch, there is no null check here, so a null _FPNode
                        // with a non-root ID fails as soon as a child row matches.
                        _FPNode.ChildNodes.Add(_TreeNode);
                        //是否展开
                        _TreeNode.Expanded = this.BIsExpand;

                        BMakeTree(_TreeNode, BNodeTable.Rows[i]["FID"].ToString());
                    }
                }
            }

            // IniFlag makes this block run once per instance. The innermost call finishes first
            // and applies the settings, and every later call skips them.
            if (IniFlag == true)
            {
                BWebTreeView.ShowLines = true;

                if (this.BExpandedImageUrl != "")
                {
                    BWebTreeView.ExpandImageUrl = this.BExpandedImageUrl;
                }
                else
                {
                    BWebTreeView.ExpandImageUrl = "../Images/Tree/folderopen.gif";
                }
                IniFlag = false;
            }
        }
        /// <summary>
        /// 动态加入树节点
        /// </summary>
        /// <param name="_FPNodeName">节点名称</param>
        /// <param name="_FPNodeValue">节点值</param>
        /// <param name="_FPNodeUrl">连接网址</param>
        /// <param name="_FPNodeTarget">连接方式</param>
        /// <param name="_NodeImgPath">节点图片</param>
        /// <param name="_FPParentNode">父节点</param>
        /// <returns></returns>
        public TreeNode BAddTreeNode(string _FPNodeName, string _FPNodeValue, string _FPNodeUrl,
            string _FPNodeTarget, string _NodeImgPath, TreeNode _FPParentNode)
        {
            // An empty URL is normalised to "#", which the check below then treats as no link.
            if (_FPNodeUrl == "")
            {
                _FPNodeUrl = "#";
            }
            // A null parent adds a root to BWebTreeView. Otherwise the node goes under the given
            // parent. Unlike BMakeTree, this method ignores BImageUrl and never applies
            // CheckListTemp.
            if (_FPParentNode == null)
            {
                _TreeNode = new TreeNode();
                _TreeNode.Text = "&nbsp;" + _FPNodeName;
                _TreeNode.Value = _FPNodeValue;
                if (_FPNodeUrl != "#" && _FPNodeUrl != "")
                {
                    _TreeNode.NavigateUrl = _FPNodeUrl;
                    _TreeNode.Target = _FPNodeTarget;
                }
                //图片
                if (_NodeImgPath != "")
                {
                    _TreeNode.ImageUrl = _NodeImgPath;
                }
                else
                {
                    _TreeNode.ImageUrl = "../Images/Tree/folder.gif";
                }
                //是否展开
                _TreeNode.Expanded = this.BIsExpand;

                BWebTreeView.Nodes.Add(_TreeNode);
            }
            else
            {
                _TreeNode = new TreeNode();
                _TreeNode.Text = "&nbsp;" + _FPNodeName;
                _TreeNode.Value = _FPNodeValue;
                if (_FPNodeUrl != "#" && _FPNodeUrl != "")
                {
                    _TreeNode.NavigateUrl = _FPNodeUrl;
                    _TreeNode.Target = _FPNodeTarget;
                }
                //图片
                if (_NodeImgPath != "")
                {
                    _TreeNode.ImageUrl = _NodeImgPath;
                }
                else
                {
                    _TreeNode.ImageUrl = "../Images/Tree/folder.gif";
                }
                //是否展开
                _TreeNode.Expanded = this.BIsExpand;

                _FPParentNode.ChildNodes.Add(_TreeNode);
            }
            // The returned node can be passed back as _FPParentNode to build deeper levels by
            // hand.
            return _TreeNode;
        }

        /// <summary>
        /// 获得选中节点，用逗号隔开
        /// </summary>
        /// <returns></returns>
        public string BGetCheckList(TreeView _PVTreeView)
        {
            // Reset first, because the accumulator field is shared with BGetCheckListB.
            CheckValList = "";
            for (int i = 0; i < _PVTreeView.Nodes.Count; i++)
            {
                GetSubCheckList(_PVTreeView.Nodes[i]);
            }
            if (CheckValList != "")
            {
                // Drops the trailing comma. For example, checked values 3 and 7 build "3,7," and
                // return "3,7". With nothing checked, the result is "".
                CheckValList = CheckValList.Substring(0, CheckValList.Length - 1);
            }
            return CheckValList;
        }
        /// <summary>
        /// Pre-order walk: a parent's value is listed before its descendants' values, so the order
        /// follows the tree from the top down.
        /// </summary>
        private void GetSubCheckList(TreeNode _FPNode)
        {
            if (_FPNode.Checked)
            {
                CheckValList += _FPNode.Value + ",";
            }
            for (int i = 0; i < _FPNode.ChildNodes.Count; i++)
            {
                GetSubCheckList(_FPNode.ChildNodes[i]);
            }
        }

        /// <summary>
        /// Same walk as BGetCheckList, but each entry is the node's text plus the looked-up code in
        /// brackets. For example, the text "&amp;nbsp;Name" with code C gives "Name(C)".
        /// </summary>
        public string BGetCheckListB(TreeView _PVTreeView)
        {
            CheckValList = "";
            for (int i = 0; i < _PVTreeView.Nodes.Count; i++)
            {
                GetSubCheckListB(_PVTreeView.Nodes[i]);
            }
            if (CheckValList != "")
            {
                CheckValList = CheckValList.Substring(0, CheckValList.Length - 1);
            }
            return CheckValList;
        }
        private void GetSubCheckListB(TreeNode _FPNode)
        {
            if (_FPNode.Checked)
            {
                // The node value is embedded as a quoted literal with each single quote doubled,
                // so O'Neil is sent as 'O''Neil'. One query runs per checked node.
                _strSql = "select FCode from TDepartMent Where FID='" + _FPNode.Value.Replace("'", "''") + "'";
                // Substring(6) removes the "&nbsp;" prefix that BMakeTree and BAddTreeNode add. A
                // checked node whose text is shorter than 6 characters throws.
                CheckValList += _FPNode.Text.Substring(6) + "(" + da.BExecuteScalar(_strSql) + "),";
            }
            // Children are visited even when their parent is unchecked.
            for (int i = 0; i < _FPNode.ChildNodes.Count; i++)
            {
                GetSubCheckListB(_FPNode.ChildNodes[i]);
            }
        }
    }
}
