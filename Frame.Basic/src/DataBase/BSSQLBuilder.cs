/*
 * Builds SQL text by string substitution on a template chosen by BSqlType. #^~#0 marks the table,
 * #^~#1 the field names and #^~#2 the values. BAddField puts each field in front of its
 * placeholder so the placeholder stays for the next field, and BGetSql fills in the table, strips
 * the leftover placeholders and appends Where and Order by. Set BSqlType before adding fields,
 * because setting it replaces the template, and call BGetSql once, because it rewrites _BSql in
 * place.
 */
using System;

namespace Frame.Basic.DataBase
{
    /// <summary>
    /// 建立SQL语言。
    /// </summary>
    public class BSSQLBuilder
    {
        private string _BTable = "";
        /// <summary>
        /// 操作的表单或视图名
        /// </summary>
        public string BTable
        {
            get { return _BTable; }
            set { _BTable = value; }
        }

        private int _BSqlType = 3;
        /// <summary>
        /// 语句类型 0-添加 1-修改 2-删除 3-查询(默认)
        /// </summary>
        public int BSqlType
        {
            get { return _BSqlType; }
            set
            {
                // Any value from 0 to 3 resets the template and drops fields already added; other
                // values keep the current template, and the later switches do nothing for them.
                _BSqlType = value;
                switch (_BSqlType)
                {
                    case 0:
                        _BSql = "insert into #^~#0 (#^~#1) values (#^~#2)";
                        break;
                    case 1:
                        _BSql = "update #^~#0 set #^~#1=#^~#2";
                        break;
                    case 2:
                        _BSql = "delete from #^~#0 ";
                        break;
                    case 3:
                        _BSql = "select #^~#1 from #^~#0 ";
                        break;
                    default:
                        break;
                }
            }
        }

        private string _BOrder;
        /// <summary>
        /// 排序字段 例：c_id desc
        /// </summary>
        public string BOrder
        {
            get { return _BOrder; }
            set { _BOrder = value; }
        }

        private string _BWhere="";
        /// <summary>
        /// 条件 例：1=1
        /// </summary>
        public string BWhere
        {
            get { return _BWhere; }
            set { _BWhere = value; }
        }

        /// <summary>
        /// The default matches BSqlType 3, so a new builder is ready for a select.
        /// </summary>
        private string _BSql ="select #^~#1 from #^~#0 ";

        /// <summary>
        /// Assigning BSql replaces the template; BAddField and BGetSql work only while the
        /// placeholders remain in it.
        /// </summary>
        public string BSql
        {
            get { return _BSql; }
            set { _BSql = value;}
        }

        /// <summary>
        /// the Constructor function
        /// </summary>
        public BSSQLBuilder()
        { }

        /// <summary>
        /// 添加字段
        /// </summary>
        /// <param name="_Field">字段名</param>
        /// <param name="_Value">字段值</param>
        public void BAddField(string _Field, string _Value)
        {
            if (_BSqlType == 3)  //查询
            {
                // A select ignores _Value; fields build up as "select a,b,#^~#1 from ...".
                _BSql = _BSql.Replace("#^~#1", _Field + ",#^~#1");
            }
            else
            {
                if (_Field != null && _Field != "")
                {
                    // A null value skips the field entirely; an empty string is still added as ''.
                    if (_Value == null)
                    {
                        return;
                    }
                    switch (_BSqlType)
                    {
                        case 0:
                            // Adding a=1 and then b=2 turns "(#^~#1) values (#^~#2)" into
                            // "(a,b,#^~#1) values ('1','2',#^~#2)", and BGetSql then strips
                            // ",#^~#1" and ",#^~#2".
                            _BSql = _BSql.Replace("#^~#1", _Field + ",#^~#1");
                            _BSql = _BSql.Replace("#^~#2", "'" + _ValidateStrSql(_Value) + "',#^~#2");
                            break;
                        case 1:
                            // Adding a=1 turns "set #^~#1=#^~#2" into "set a='1',#^~#1=#^~#2", and
                            // BGetSql strips ",#^~#1=#^~#2".
                            _BSql = _BSql.Replace("#^~#1", _Field);
                            _BSql = _BSql.Replace("#^~#2", "'" + _ValidateStrSql(_Value) + "',#^~#1=#^~#2");
                            break;
                        case 2:
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// 生成SQL语句
        /// </summary>
        /// <returns></returns>
        public string BGetSql()
        {
            // The table name is substituted only here, so BTable can be set at any time before
            // this call.
            _BSql = _BSql.Replace("#^~#0", _BTable);
            switch (_BSqlType)
            {
                case 0:
                    _BSql = _BSql.Replace(",#^~#1", "");
                    _BSql = _BSql.Replace(",#^~#2", "");
                    break;
                case 1:
                    _BSql = _BSql.Replace(",#^~#1=#^~#2", "");
                    break;
                case 2:
                    break;
                case 3:
                    _BSql = _BSql.Replace(",#^~#1", "");
                    break;
                default:
                    break;
            }
            // BWhere and BOrder are appended exactly as given, without the quote doubling applied
            // to field values.
            if (_BWhere != null && _BWhere != "")
            {
                _BSql = _BSql + " Where " + _BWhere;
            }
            if (_BOrder != null && _BOrder != "")
            {
                _BSql = _BSql + " Order by " + _BOrder ;
            }
            return _BSql;
        }
        /// <summary>
        /// 把字符串中的单引号替换为两个单引号
        /// </summary>
        /// <param name="_StrSql"></param>
        /// <returns></returns>
        private string _ValidateStrSql(string _StrSql)
        {
            // Doubling single quotes keeps a value such as it's inside its literal, as 'it''s'.
            _StrSql = _StrSql.Replace("'", "''");
            return _StrSql;
        }
    }
}
