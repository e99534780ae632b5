/*
 * Exports GridView or DataTable contents as files Excel can open, and reads and writes real
 * workbooks. Most exporters write an HTML table, or tab-separated text, one row at a time through
 * the shared BOptTXTFile helper. The file goes to a Temp folder under the application root and is
 * named after the current date. They then write a script to the response that opens Download.aspx
 * with the URL-encoded path and Del=true. The overloads taking a bool only work out which column
 * indexes are hidden and forward to the string overloads, which skip every index in a
 * comma-separated exclusion list. The remaining methods use the Jet OLE DB provider to read a
 * sheet into a DataSet or insert rows, and Excel automation to build and save a workbook.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
namespace Frame.Basic.Common
{
    public class BOptExcel
    {
        /// <summary>
        /// One shared helper used by every export method, static and instance alike. The
        /// table-opening write passes false and all later writes pass true, so keep that order when
        /// adding writes.
        /// </summary>
        private static BOptTXTFile _BOptTXT = new BOptTXTFile();
        /// <summary>
        /// 把网格及与网格相同的数据输出到Excel
        /// </summary>
        /// <param name="_GridView"></param>
        /// <param name="_DataTable"></param>
        /// <param name="_FileName"></param>
        public static void BGridViewToExcel(GridView _GridView, DataTable _DataTable, string _FileName)
        {

            // The new GridView is dropped at once because _TmpGridView then refers to the caller's
            // grid. Turning paging off and rebinding therefore change the page's own control,
            // which is why the settings are put back afterwards.
            GridView _TmpGridView = new GridView();
            _TmpGridView = _GridView;
            // With paging off, DataBind fills Rows with every record of _DataTable, not just the
            // current page.
            _TmpGridView.AllowPaging = false;             //先取消分页，把所有记录放在一个网页里
            _TmpGridView.DataSource = _DataTable;
            _TmpGridView.DataBind();

            //临时文件路径
            string _TmpDate;
            _TmpDate=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Cuts at the first space to keep only the yyyy-MM-dd part, so every export on the
            // same day writes to the same file name.
            _TmpDate = _TmpDate.Substring(0, _TmpDate.IndexOf(" "));
            string _TmpPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + @"\Temp\[" + _TmpDate + @"]" + @".xls";
            string _RowText = "";
            string _TempText = "";
            int i;

            //输出表头
            _BOptTXT.BAppendTextFile(_TmpPath, "<table x:str border=1 cellpadding=0 cellspacing=0 style='border-collapse: collapse;table-layout:'>\n", false);
            // The header takes HeaderText from every column, including command and template
            // columns.
            for (i = 0; i < _TmpGridView.Columns.Count; i++)    //绑定表头
            {
                // The vnd.ms-excel.numberformat:@ style asks Excel to treat each cell as text,
                // which keeps leading zeros and long digit strings as typed.
                _RowText += "<td style='vnd.ms-excel.numberformat:@'>" + _TmpGridView.Columns[i].HeaderText + "</td>";
            }
            _RowText = "<tr style='font-weight:bold'>" + _RowText + "</tr>\n";
            _BOptTXT.BAppendTextFile(_TmpPath, _RowText, true);

            //输出表体
            for (int RowCount = 0; RowCount < _TmpGridView.Rows.Count; RowCount++)     //绑定数据行
            {
                // Each cell goes through GetGridCellText, so template cells yield the text of
                // their controls.
                for (int jj = 0; jj < _TmpGridView.Columns.Count; jj++)   //解析数据列，注：include the delete column
                {
                    _TempText = _TempText + "<td style='vnd.ms-excel.numberformat:@'>" + BOptExcel.GetGridCellText(_TmpGridView.Rows[RowCount].Cells[jj]) + "</td>";
                }
                _TempText = "<tr>" + _TempText + "</tr>\n";
                _BOptTXT.BAppendTextFile(_TmpPath, _TempText, true);
                // Reset so the next row starts empty; each row is written as its own append.
                _TempText = "";
            }
            _BOptTXT.BAppendTextFile(_TmpPath, "</table>", true);

            //恢复gridView属性
            _TmpGridView = _GridView;
            // Paging is switched back on unconditionally, even if the grid had it off before the
            // export.
            _TmpGridView.AllowPaging = true;
            _TmpGridView.DataSource = _DataTable;
            // The rebind shows the normal page again before the download script is written to the
            // response.
            _TmpGridView.DataBind();

            //download...
            System.Web.HttpContext.Current.Response.Write("<script>window.open('../Common/Download.aspx?FileName=" + System.Web.HttpUtility.UrlEncode(_TmpPath) + "&Del=true', 'ToExcel', 'height=10,width=10,top=500,left=400,toolbar=no,menubar=no,scrollbars=no, resizable=no,location=no, status=no') ;</script>");
        }

        /// <summary>
        /// 把网格及与网格相同的数据输出到Excel
        /// </summary>
        /// <param name="_GridView">GridView</param>
        /// <param name="_DataTable">DataTable</param>
        /// <param name="_FileName">文件名，如果要包含中文，需转为utf8格式</param>
        /// <param name="_HideColFlag">排除隐藏列（true：完全与网格一致；false：排除隐藏列。）</param>
        public static void BGridViewToExcel(GridView _GridView, DataTable _DataTable, string _FileName, bool _HideColFlag)
        {
            // When _HideColFlag is false, it collects the indexes of invisible columns (for
            // example, hidden columns 1 and 3 give "1,3,") and forwards them as the exclusion
            // list. When the flag is true, or no column is hidden, the overload that writes every
            // column runs.
            if (!_HideColFlag)
            {
                //找出所有隐藏列
                string sExclusionCols = "";
                for (int i = 0; i < _GridView.Columns.Count; i++)
                {
                    if (_GridView.Columns[i].Visible == false)
                    {
                        sExclusionCols = sExclusionCols + i.ToString() + ",";
                    }
                }
                if (sExclusionCols != "")
                {
                    // Drops the trailing comma, so "1,3," becomes "1,3".
                    sExclusionCols = sExclusionCols.Substring(0, sExclusionCols.Length - 1);
                    BOptExcel.BGridViewToExcel(_GridView, _DataTable, _FileName, sExclusionCols);
                }
                else
                {
                   BOptExcel.BGridViewToExcel(_GridView, _DataTable, _FileName);
                }
            }
            else
            {
                BOptExcel.BGridViewToExcel(_GridView, _DataTable, _FileName);
            }
        }

        /// <summary>
        /// 输出Excel,将空列换成隐藏列。
        /// </summary>
        /// <param name="_GridView"></param>
        /// <param name="_DataTable"></param>
        /// <param name="_FileName"></param>
        /// <param name="_ExclusionCols">',',如':1,2,3'</param>
        /// <param name="_HideColFlag">排除已设置的隐藏列</param>
        public static void BGridViewToExcel(GridView _GridView, DataTable _DataTable, string _FileName, string _ExclusionCols, bool _HideColFlag)
        {
            // Merges the grid's hidden-column indexes with the caller's list. Hidden columns 1 and
            // 3 with _ExclusionCols "5" give "1,3,5".
            if (!_HideColFlag)
            {
                //找出所有隐藏列
                string sExclusionCols = "";
                for (int i = 0; i < _GridView.Columns.Count; i++)
                {
                    if (_GridView.Columns[i].Visible == false)
                    {
                        sExclusionCols = sExclusionCols + i.ToString() + ",";
                    }
                }
                if (sExclusionCols != "")
                {
                    if (_ExclusionCols == "")
                    {
                        sExclusionCols = sExclusionCols.Substring(0, sExclusionCols.Length - 1);
                    }
                    else
                    {
                        // The trailing comma of the hidden list serves as the separator before the
                        // caller's indexes.
                        sExclusionCols += _ExclusionCols;
                    }

                    BOptExcel.BGridViewToExcel(_GridView, _DataTable, _FileName, sExclusionCols);
                }
                else
                {
                    // With no hidden columns the caller's list is passed on unchanged, even when
                    // it is empty.
                    BOptExcel.BGridViewToExcel(_GridView, _DataTable, _FileName, _ExclusionCols);
                }
            }
            else
            {
                BOptExcel.BGridViewToExcel(_GridView, _DataTable, _FileName, _ExclusionCols);
            }
        }

        /// <summary>
        /// 输出网格到Excel
        /// </summary>
        /// <param name="_GridView"></param>
        /// <param name="_DataTable"></param>
        /// <param name="_FileName"></param>
        /// <param name="_ExclusionCols">不需要的列，以','分隔，如'1,2,3'</param>
        public static void BGridViewToExcel(GridView _GridView, DataTable _DataTable, string _FileName,string _ExclusionCols)
        {

            GridView _TmpGridView = new GridView();
            _TmpGridView = _GridView;
            // As in the three-argument overload, this changes the caller's grid and restores
            // paging at the end.
            _TmpGridView.AllowPaging = false;             //先取消分页，把所有记录放在一个网页里
            _TmpGridView.DataSource = _DataTable;
            _TmpGridView.DataBind();

            //临时文件路径
            string _TmpDate;
            _TmpDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _TmpDate = _TmpDate.Substring(0, _TmpDate.IndexOf(" "));
            string _TmpPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + @"\Temp\[" + _TmpDate + @"]" + @".xls";
            string _RowText = "";
            string _TempText = "";
            int i;

            // Wrapping in commas turns "1,3" into ",1,3,", so looking up ",1," cannot match inside
            // "11". An empty list means nothing is excluded.
            if (_ExclusionCols != "")
            {
                 _ExclusionCols = "," + _ExclusionCols + ",";
            }

            //输出表头
            _BOptTXT.BAppendTextFile(_TmpPath, "<table x:str border=1 cellpadding=0 cellspacing=0 style='border-collapse: collapse;table-layout:'>\n", false);
            for (i = 0; i < _TmpGridView.Columns.Count; i++)    //绑定表头
            {
                if (_ExclusionCols != "")
                {
                    // A header cell is written only when ",i," is absent; i=3 matches ",1,3," and
                    // is skipped.
                    if ( _ExclusionCols.IndexOf("," + i.ToString() + ",") == -1 ) 
                    {
                        _RowText += "<td style='vnd.ms-excel.numberformat:@'>" + _TmpGridView.Columns[i].HeaderText + "</td>";
                    }
                }
                else
                {
                    _RowText += "<td style='vnd.ms-excel.numberformat:@'>" + _TmpGridView.Columns[i].HeaderText + "</td>";
                }
            }
            _RowText = "<tr style='font-weight:bold'>" + _RowText + "</tr>\n";
            _BOptTXT.BAppendTextFile(_TmpPath, _RowText, true);

            //输出表体
            for (int RowCount = 0; RowCount < _TmpGridView.Rows.Count; RowCount++)     //绑定数据行
            {
                for (int jj = 0; jj < _TmpGridView.Columns.Count; jj++)   //解析数据列，注：include the delete column
                {
                    if (_ExclusionCols != "")
                    {
                        // The body uses the same index test as the header, so data cells stay
                        // under their headers.
                        if (_ExclusionCols.IndexOf("," + jj.ToString() + ",") == -1)
                        {
                            _TempText = _TempText + "<td style='vnd.ms-excel.numberformat:@'>" + BOptExcel.GetGridCellText(_TmpGridView.Rows[RowCount].Cells[jj]) + "</td>";
                        }
                    }
                    else
                    {
                        _TempText = _TempText + "<td style='vnd.ms-excel.numberformat:@'>" + BOptExcel.GetGridCellText(_TmpGridView.Rows[RowCount].Cells[jj]) + "</td>";
                    }
                }
                _TempText = "<tr>" + _TempText + "</tr>\n";
                _BOptTXT.BAppendTextFile(_TmpPath, _TempText, true);
                _TempText = "";
            }
            _BOptTXT.BAppendTextFile(_TmpPath, "</table>", true);

            //恢复gridView属性
            _TmpGridView = _GridView;
            // Restores paging and the page's data after the full-grid export.
            _TmpGridView.AllowPaging = true;
            _TmpGridView.DataSource = _DataTable;
            _TmpGridView.DataBind();

            //download...
            System.Web.HttpContext.Current.Response.Write("<script>window.open('../Common/Download.aspx?FileName=" + System.Web.HttpUtility.UrlEncode(_TmpPath) + "&Del=true', 'ToExcel', 'height=10,width=10,top=500,left=400,toolbar=no,menubar=no,scrollbars=no, resizable=no,location=no, status=no') ;</script>");
        }
        /// <summary>
        /// Returns the cell's Text when it has no child controls; otherwise it joins the Text of
        /// each recognized control in order. An unrecognized control adds "***", and any exception
        /// replaces the whole result with "###". Because "is" also matches subclasses, a derived
        /// control takes the first branch its base type matches.
        /// </summary>
        private static string GetGridCellText(TableCell _GridCell)
        {
            string RetValue = "";
            try
            {
                if (_GridCell.Controls.Count == 0)
                {
                    RetValue = _GridCell.Text;
                }
                else
                {
                    for (int cellindex = 0; cellindex < _GridCell.Controls.Count; cellindex++)
                    {
                        System.Web.UI.Control tempControl = _GridCell.Controls[cellindex];
                        if (tempControl is Label)
                        {
                            RetValue += ((Label)tempControl).Text;
                        }
                        else if (tempControl is TextBox)
                        {
                            RetValue += ((TextBox)tempControl).Text;
                        }
                        else if (tempControl is Literal)
                        {
                            RetValue += ((Literal)tempControl).Text;
                        }
                        else if (tempControl is LinkButton)
                        {
                            RetValue += ((LinkButton)tempControl).Text;
                        }
                        else if (tempControl is Button)
                        {
                            RetValue += ((Button)tempControl).Text;
                        }
                        else if (tempControl is HyperLink)
                        {
                            RetValue += ((HyperLink)tempControl).Text;
                        }
                        else if (tempControl is DataBoundLiteralControl)
                        {
                            RetValue += ((DataBoundLiteralControl)_GridCell.Controls[cellindex]).Text;
                        }
                        else if (tempControl is LiteralControl)
                        {
                            // LiteralControl text is trimmed because it carries the markup and
                            // whitespace around controls in a template.
                            RetValue += ((LiteralControl)tempControl).Text.Trim();
                        }
                        else if (tempControl is CheckBox)
                        {
                            RetValue += ((CheckBox)tempControl).Text;
                        }
                        else
                        {
                            RetValue = RetValue + "***";
                        }
                    }
                }
            }
            catch
            {
                RetValue = "###";
            }
            return RetValue;
        }

        /// <summary>
        /// 把网格中被CheckBox选中的数据输出到Excel  注：CheckBox指标题中的CheckBox控件：CheckBox &nbsp;<input id="Checkbox1" type="checkbox" runat="server" />
        /// </summary>
        /// <param name="_GridView">GridView</param>
        /// <param name="_FileName">输出文件名</param>
        /// <param name="_ExclusionCols">
        /// 不需要的列（',',如':0,1,'或':1,2,3',第一列会自动计算，不需把第一列加入此参数。）
        /// 输出网格需过滤删除列：",0," ; Excel中不过滤列：""
        /// </param>
        public static void BGridViewToExcel(GridView _GridView, string _FileName, string _ExclusionCols)
        {
            //临时文件路径
            string _TmpDate;
            // This overload neither rebinds nor changes paging, so it reads only the rows the grid
            // currently holds and keeps those whose chbSelect checkbox is checked.
            _TmpDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _TmpDate = _TmpDate.Substring(0, _TmpDate.IndexOf(" "));
            string _TmpPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + @"\Temp\[" + _TmpDate + @"]" + @".xls";
            string _RowText = "";
            string _TempText = "";
            int i;

            if (_ExclusionCols != "")
            {
                _ExclusionCols = "," + _ExclusionCols + ",";
            }

            //输出表头
            _BOptTXT.BAppendTextFile(_TmpPath, "<table x:str border=1 cellpadding=0 cellspacing=0 style='border-collapse: collapse;table-layout:'>\n", false);
            for (i = 0; i < _GridView.Columns.Count; i++)    //绑定表头
            {
                if (_ExclusionCols != "")
                {
                    if (_ExclusionCols.IndexOf("," + i.ToString() + ",") == -1)
                    {
                        _RowText += "<td style='vnd.ms-excel.numberformat:@'>" + _GridView.Columns[i].HeaderText + "</td>";
                    }
                }
                else
                {
                    _RowText += "<td style='vnd.ms-excel.numberformat:@'>" + _GridView.Columns[i].HeaderText + "</td>";
                }
            }
            _RowText = "<tr style='font-weight:bold'>" + _RowText + "</tr>\n";
            _BOptTXT.BAppendTextFile(_TmpPath, _RowText, true);

            //输出表体
            for (int RowCount = 0; RowCount < _GridView.Rows.Count; RowCount++)     //绑定数据行
            {
                //判断CheckBox是否被选中
                CheckBox chb = (CheckBox)_GridView.Rows[RowCount].Cells[0].FindControl("chbSelect"); //在标题中查找CheckBox
                // FindControl looks for chbSelect in the first cell of each row; a row without it
                // makes chb null.
                if (chb.Checked)
                {
                    for (int jj = 0; jj < _GridView.Columns.Count; jj++)   //解析数据列，注：include the delete column
                    {
                        if (_ExclusionCols != "")
                        {
                            if (_ExclusionCols.IndexOf("," + jj.ToString() + ",") == -1)
                            {
                                // Uses the raw cell Text, not GetGridCellText, so controls inside
                                // a cell are not read.
                                _TempText = _TempText + "<td style='vnd.ms-excel.numberformat:@'>" + _GridView.Rows[RowCount].Cells[jj].Text + "</td>";
                            }
                        }
                        else
                        {
                            _TempText = _TempText + "<td style='vnd.ms-excel.numberformat:@'>" + _GridView.Rows[RowCount].Cells[jj].Text + "</td>";
                        }
                    }
                    _TempText = "<tr>" + _TempText + "</tr>\n";
                    _BOptTXT.BAppendTextFile(_TmpPath, _TempText, true);
                    _TempText = "";
                }
            }
            _BOptTXT.BAppendTextFile(_TmpPath, "</table>", true);

            

            //download...
            System.Web.HttpContext.Current.Response.Write("<script>window.open('../Common/Download.aspx?FileName=" + System.Web.HttpUtility.UrlEncode(_TmpPath) + "&Del=true', 'ToExcel', 'height=10,width=10,top=500,left=400,toolbar=no,menubar=no,scrollbars=no, resizable=no,location=no, status=no') ;</script>");
        }

        /// <summary>
        /// 把网格中被CheckBox选中的数据输出到Excel
        /// </summary>
        /// <param name="_GridView">GridView</param>
        /// <param name="_FileName">输出文件名</param>
        /// <param name="_ExclusionCols">
        /// 不需要的列（',',如':0,1,'或':1,2,3',第一列会自动计算，不需把第一列加入此参数。）
        /// 输出网格需过滤删除列：",0," ; Excel中不过滤列：""
        /// </param>
        /// <param name="_HideColFlag">是否排除Grid不显示列。true＝不排除；False＝排除</param>
        public static void BGridViewToExcel(GridView _GridView, string _FileName,string _ExclusionCols, bool _HideColFlag)
        {
            // Same merge of hidden-column indexes as the five-argument DataTable overload, but it
            // forwards to the checkbox-filtered export.
            if (!_HideColFlag)
            {
                //找出所有隐藏列
                string sExclusionCols="";
                for (int i = 0; i < _GridView.Columns.Count; i++)
                {
                    if (_GridView.Columns[i].Visible == false)
                    {
                        sExclusionCols = sExclusionCols + i.ToString() + ",";
                    }
                }

                if (sExclusionCols != "")
                {
                    if (_ExclusionCols == "")
                    {
                        sExclusionCols= sExclusionCols.Substring(0, sExclusionCols.Length - 1);
                    }
                    else
                    {
                        sExclusionCols += _ExclusionCols;
                    }

                    BOptExcel.BGridViewToExcel(_GridView, _FileName, sExclusionCols); //把经过过滤处理的参数传入
                }
                else
                {
                    BOptExcel.BGridViewToExcel(_GridView, _FileName, _ExclusionCols);
                }
            }
            else
            {
                BOptExcel.BGridViewToExcel(_GridView, _FileName, _ExclusionCols);
            }

            
        }

        /// <summary>
        /// 把指定文件的 sheet 读到 Dataset 中。
        /// </summary>
        /// <param name="ExcelFile">Excel 文件的完整路径</param>
        /// <param name="SheetName">需要将数据读出的 Sheet 名称</param>
        /// <returns>一个包含 Excel 内容的 Dataset dts，注：ds.Tables["table1"].Columns[N].Caption=DataSet列明的值</returns>
        public static DataSet BExcelToTable(string ExcelFile, string SheetName)
        {
            // ds stays null if opening the file fails; if Fill fails, the DataSet already created
            // is returned as it stands. Rows land in a table named "table1".
            DataSet ds = null;

            // Jet 4.0 with Excel 8.0 properties reads .xls workbooks, taking column names from the
            // sheet's first row by default.
            string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ExcelFile + ";Extended Properties=Excel 8.0;";
            // A sheet is addressed as [Name$].
            string strExcel = "select * from [" + SheetName + "$]";
            System.Data.OleDb.OleDbConnection myConn = new System.Data.OleDb.OleDbConnection(strConn);
            System.Data.OleDb.OleDbDataAdapter myCommand = null;
            try
            {
                myConn.Open();
                // The adapter gets the connection string rather than myConn, so Fill uses a
                // connection of its own; myConn only proves the file can be opened.
                myCommand = new System.Data.OleDb.OleDbDataAdapter(strExcel, strConn);
                ds = new DataSet();
                myCommand.Fill(ds, "table1");
                myCommand.Dispose();
                myConn.Close();
                myConn.Dispose();
            }
            catch
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                }
                myConn.Close();
                myConn.Dispose();
            }

            return ds;
        }
        
        /// <summary>
        /// 把指定的数据表的内容存储到Excel中
        /// 注意：Excel第一行请先输入列名，然后一份要使用和Excel一致的又名。
        /// </summary>
        /// <param name="ExcelFile">文件名，包括路径</param>
        /// <param name="SheetName">Sheet名，只写名字</param>
        /// <param name="dt">DataTable名</param>
        /// <returns>true or false</returns>
        public bool BDataSetToExcel(string ExcelFile, string SheetName, DataTable dt)
        {
            // Inserts each DataTable row with one parameterized INSERT. Column Captions form the
            // column list, so they must match the sheet's header row. It returns false on an
            // OleDbException; other exceptions propagate.
            try
            { 
                string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ExcelFile + ";Extended Properties=Excel 8.0;";
                System.Data.OleDb.OleDbConnection myConn = new System.Data.OleDb.OleDbConnection(strConn);
                myConn.Open();
                System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand();
                myCommand.Connection = myConn;
                string strExcel = "INSERT INTO [" + SheetName + "$] (";

                // Returns false only when the table has neither columns nor rows.
                if (dt.Columns.Count <= 0 && dt.Rows.Count <= 0)
                {
                    return false;
                }

                int i, j;
                for (i = 0; i < dt.Columns.Count; i++)
                {
                    strExcel = strExcel + dt.Columns[i].Caption + ",";
                }
                // Drops the trailing comma of the column list.
                strExcel = strExcel.Substring(0, strExcel.Length - 1);

                strExcel = strExcel + ") Values(";
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // CommandText is rebuilt from the fixed prefix and the parameters cleared for
                    // every row, so three columns always give "Values(?,?,?)".
                    myCommand.CommandText = strExcel;
                    myCommand.Parameters.Clear();
                    for (j = 0; j < dt.Columns.Count; j++)
                    {
                        myCommand.CommandText = myCommand.CommandText + "?,";
                        // OLE DB binds ? markers by position, so the parameters follow column
                        // order and the names only need to differ.
                        myCommand.Parameters.AddWithValue("@p" + j.ToString(), dt.Rows[i][j]);
                    }
                    myCommand.CommandText = myCommand.CommandText.Substring(0, myCommand.CommandText.Length - 1);
                    myCommand.CommandText = myCommand.CommandText + ")";
                    myCommand.ExecuteNonQuery();
                }
                myConn.Close();
                return true;
            }
            catch (System.Data.OleDb.OleDbException)
            {
                return false;
            }
        }

        /// <summary>
        /// 输出本地Excel格式的内容--弹出下载框
        /// </summary>
        /// <param name="sExcelFile">文件名(包括全路径)</param>
        /// <param name="dt">DataTable名</param>
        public void BCreateExcel_Table(string sExcelFile, DataTable dt)
        {
            string _TmpDate;

            //临时文件路径
            _TmpDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _TmpDate = _TmpDate.Substring(0, _TmpDate.IndexOf(" "));
            string _TmpPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + @"\Temp\[" + _TmpDate + @"]" + @".xls";
            string _RowText = "";
            string _TempText = "";
            int i;

            // With rows, it writes a bold header and one HTML row per record; with no rows, it
            // writes just a plain header row so the download still shows the column names.
            if (dt.Rows.Count > 0)  //--------如果有数据
            {
                //输出表头
                _BOptTXT.BAppendTextFile(_TmpPath, "<table x:str border=1 cellpadding=0 cellspacing=0 style='border-collapse: collapse;table-layout:'>\n", false);
                for (i = 0; i < dt.Columns.Count; i++)    //绑定表头
                {
                    _RowText += "<td style='vnd.ms-excel.numberformat:@'>" + dt.Columns[i].Caption.ToString() + "</td>";
                }
                _RowText = "<tr style='font-weight:bold'>" + _RowText + "</tr>\n";
                _BOptTXT.BAppendTextFile(_TmpPath, _RowText, true);

                //输出表体
                for (int RowCount = 0; RowCount < dt.Rows.Count; RowCount++)     //绑定数据行
                {
                    for (int jj = 0; jj < dt.Columns.Count; jj++)   //解析数据列，注：include the delete column
                    {
                        // DBNull.ToString() returns an empty string, so null cells export as
                        // empty.
                        _TempText = _TempText + "<td style='vnd.ms-excel.numberformat:@'>" + dt.Rows[RowCount][jj].ToString() + "</td>";
                    }
                    _TempText = "<tr>" + _TempText + "</tr>\n";
                    _BOptTXT.BAppendTextFile(_TmpPath, _TempText, true);
                    _TempText = "";
                }
                _BOptTXT.BAppendTextFile(_TmpPath, "</table>", true);

                //download...
                System.Web.HttpContext.Current.Response.Write("<script>window.open('../Common/Download.aspx?FileName=" + System.Web.HttpUtility.UrlEncode(_TmpPath) + "&Del=true', 'ToExcel', 'height=10,width=10,top=500,left=400,toolbar=no,menubar=no,scrollbars=no, resizable=no,location=no, status=no') ;</script>");
            }
            else    //----如果行数=0，则仅输出一个表头
            {
                _BOptTXT.BAppendTextFile(_TmpPath, "<table border=1 cellpadding=0 cellspacing=0>", false);
                for (i = 0; i < dt.Columns.Count; i++)    //绑定表头
                {
                    _RowText += "<td style='vnd.ms-excel.numberformat:@'>" + dt.Columns[i].Caption.ToString() + "</td>";
                }
                _RowText = "<tr>" + _RowText + "</tr>";
                _BOptTXT.BAppendTextFile(_TmpPath, _RowText, true);
                _BOptTXT.BAppendTextFile(_TmpPath, "</table>", true);

                //download...
                System.Web.HttpContext.Current.Response.Write("<script>window.open('../Common/Download.aspx?FileName=" + System.Web.HttpUtility.UrlEncode(_TmpPath) + "&Del=true', 'ToExcel', 'height=10,width=10,top=500,left=400,toolbar=no,menubar=no,scrollbars=no, resizable=no,location=no, status=no') ;</script>");
            }
        }

        /// <summary>
        /// 输出本地Excel格式的内容--弹出下载框
        /// </summary>
        /// <param name="sExcelFile">文件名(包括全路径)</param>
        /// <param name="dt">DataTable名</param>
        public void BCreateExcel(string sExcelFile, DataTable dt)
        {
            string _TmpDate;
            //临时文件路径
            _TmpDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _TmpDate = _TmpDate.Substring(0, _TmpDate.IndexOf(" "));
            // Writes tab-separated text rather than HTML, under the same .xls naming as the other
            // exporters.
            string _TmpPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + @"Temp\[" + _TmpDate + @"]" + @".xls";
            string _RowText = "";
            string _TempText = "";
            int i;

            //输出表头
            for (i = 0; i < dt.Columns.Count; i++)    //绑定表头
            {
                // Every caption and value is followed by a tab, so each line ends with a tab
                // before its newline.
                _RowText += dt.Columns[i].Caption.ToString() + "\t";
            }
            _RowText += "\n";
            _BOptTXT.BAppendTextFile(_TmpPath, _RowText, false);

            //输出表体
            for (int RowCount = 0; RowCount < dt.Rows.Count; RowCount++)     //绑定数据行
            {
                for (int jj = 0; jj < dt.Columns.Count; jj++)   //解析数据列，注：include the delete column
                {
                    _TempText = _TempText + dt.Rows[RowCount][jj].ToString() + "\t";
                }
                _TempText += "\n";
                _BOptTXT.BAppendTextFile(_TmpPath, _TempText, true);
                _TempText = "";
            }
            //download...
            System.Web.HttpContext.Current.Response.Write("<script language='javascript'>window.open('../Common/Download.aspx?FileName=" + System.Web.HttpUtility.UrlEncode(_TmpPath) + @"&Del=true', 'Download', 'toolbar=no,menubar=no,Scroller=no,top=10000,left=10000,height=10,width=10');</script>");
        }

        /// <summary>
        /// 输出Excel
        /// </summary>
        /// <param name="sXLSFile">文件名(包括路径)</param>
        /// <param name="sSheetName">Sheet名</param>
        /// <param name="dt">DataTable名</param>
        public void BCreateExcel(string sXLSFile, string sSheetName, System.Data.DataTable dt)
        {
            // Drives Excel through COM: it writes column names into row 1 and the data from row 2
            // on, then saves to sXLSFile in shared access mode and quits.
            Excel.Application _Application = new Excel.Application();
            _Application.Workbooks.Add(true);
            Excel._Workbook _Workbooks = _Application.Workbooks.Add(true);
            Excel._Worksheet _Worksheet = (Excel._Worksheet)_Workbooks.ActiveSheet;

            // Renames the active sheet of the workbook that is saved below.
            _Worksheet.Name = sSheetName;

            //标题
            int i = 0;
            for (i = 0; i <= dt.Columns.Count - 1; i++)
            {
                // Excel cells are 1-based, so DataTable column i goes to sheet column i+1.
                _Application.Cells[1, i + 1] = dt.Columns[i].ColumnName;
                _Worksheet.get_Range(_Application.Cells[1, i + 1], _Application.Cells[1, i + 1]).HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;
                _Worksheet.get_Range(_Application.Cells[1, i + 1], _Application.Cells[1, i + 1]).Font.Bold = true;
            }

            //数据部份
            int j = 0;
            int k = 0;
            for (k = 0; k <= dt.Rows.Count - 1; k++)
            {
                for (j = 0; j <= dt.Columns.Count - 1; j++)
                {
                    // Table row k lands on sheet row k+2, below the header; every value is written
                    // as a string.
                    _Application.Cells[(k + 1) + 1, (j + 1)] = dt.Rows[k][j].ToString();
                }
            }

            _Application.Visible = false;
            // A hidden instance with alerts off lets SaveAs overwrite an existing file without a
            // prompt.
            _Application.DisplayAlerts = false;

            // Missing.Value leaves the optional COM arguments of SaveAs at their defaults.
            object missing = System.Reflection.Missing.Value;
            _Workbooks.SaveAs(sXLSFile, missing, missing, missing, missing, missing, Excel.XlSaveAsAccessMode.xlShared, missing, missing, missing, missing, missing);
            _Application.Workbooks.Close();
            _Application.Quit();
            _Application.Quit();
        }
    }
}
