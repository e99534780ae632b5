/*
 * Builds insert, update, delete or select statements by expanding a template with three
 * placeholder tokens: #^~#0 for the table, #^~#1 for field names and #^~#2 for values. Setting
 * BSqlType picks the template, and BAddField stores names, values and types in parallel arrays.
 * BGetSql expands the tokens, inserts the table, strips the leftover tokens and appends BWhere and
 * BOrder. Because BGetSql rewrites _BSql in place, the template must be reset through BSqlType or
 * BSql before any further call; otherwise the clauses are appended again to the finished text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Frame.Basic.DataBase
{
    public class BASQLBuilder
    {
        //表名
        private string _BTable;
        public string BTable
        {
            get { return _BTable; }
            set { this._BTable = value; }
        }

        //sql语法类型

        private int _BSqlType;
        /// <summary>
        /// Values outside 0 to 3 store the number but keep the current template; stored fields
        /// survive a type change.
        /// </summary>
        public int BSqlType
        {
            get { return _BSqlType; }
            set
            {
                _BSqlType = value;
                switch (_BSqlType)
                {
                    case 0: //insert
                        _BSql = "insert into #^~#0 (#^~#1) values (#^~#2)";
                        break;
                    case 1: //update
                        _BSql = "update #^~#0 set #^~#1=#^~#2";
                        break;
                    case 2: //delete
                        _BSql = "delete from #^~#0 ";
                        break;
                    case 3: //select
                        _BSql = "select #^~#1 from #^~#0 ";
                        break;
                }
            }
        }

        /// <summary>
        /// Parallel arrays in which index i holds one field's name, value and type. _FieldNum is
        /// the next free index, and the arrays grow by 10 when it reaches their length.
        /// </summary>
        private int _FieldNum = 0; //字段数
        private string[] _NameArray = new string[10]; //字段名数组
        private string[] _ValueArray = new string[10]; //字段值数组
        private string[] _TypeArray = new string[10];

        //排序
        private string _BOrder;
        public string BOrder
        {
            get { return _BOrder; }
            set { this._BOrder = value; }
        }

        //条件
        private string _BWhere;  //条件
        public string BWhere
        {
            get { return _BWhere; }
            set { this._BWhere = value; }
        }

        //sql
        private string _BSql;
        public string BSql
        {
            get { return _BSql; }
            set { this._BSql = value; }
        }

        public BASQLBuilder()
        {
            _BTable = "";
            _BSqlType = 3;
            _BWhere = "";
            _BSql = "select #^~#1 from #^~#0 ";
        }

        /// <summary>
        /// 添加字段名和字段值
        /// </summary>
        /// <param name="_FieldName">字段名</param>
        /// <param name="_FieldValue">字段值</param>
        /// <param name="_FieldType">字段类型</param>
        public void BAddField(string _FieldName, string _FieldValue, string _FieldType)
        {
            // A name that is already stored only has its value replaced; its type stays the one
            // first given.
            for (int i = 0; i < _NameArray.Length; i++)
            {
                if (_NameArray[i] == _FieldName)
                {
                    _ValueArray[i] = _FieldValue;
                    return;
                }
            }
            _NameArray[_FieldNum] = _FieldName;
            _ValueArray[_FieldNum] = _FieldValue;
            _TypeArray[_FieldNum] = _FieldType;
            _FieldNum++;
            if (_FieldNum >= _NameArray.Length)
            {
                string[] _TempNameArray = new string[_ValueArray.Length + 10];
                string[] _TempValueArray = new string[_ValueArray.Length + 10];
                string[] _TempTypeArray = new string[_ValueArray.Length + 10];
                _NameArray.CopyTo(_TempNameArray, 0);
                _ValueArray.CopyTo(_TempValueArray, 0);
                _TypeArray.CopyTo(_TempTypeArray, 0);
                _NameArray = new string[_ValueArray.Length + 10];
                _ValueArray = new string[_ValueArray.Length + 10];
                _TypeArray = new string[_ValueArray.Length + 10];
                _TempNameArray.CopyTo(_NameArray, 0);
                _TempValueArray.CopyTo(_ValueArray, 0);
                _TempTypeArray.CopyTo(_TypeArray, 0);
            }
        }

        /// <summary>
        /// 获取Sql
        /// </summary>
        /// <returns></returns>
        public string BGetSql()
        {
            //面向需要对象
            if (_BSqlType == 3)
            {
                //字段
                for (int i = 0; i < _NameArray.Length; i++)
                {
                    //去掉空值项
                    if (!string.IsNullOrEmpty(_NameArray[i]))
                    {
                        //组合字段
                        _BSql = _BSql.Replace("#^~#1", _NameArray[i] + ",#^~#1");
                    }
                }
            }
            //面向方式对象
            else
            {
                switch (_BSqlType)
                {
                    //Insert
                    case 0:
                        //字段
                        for (int i = 0; i < _NameArray.Length; i++)
                        {
                            //去掉空值项
                            if (!string.IsNullOrEmpty(_NameArray[i]))
                            {
                                //组合字段
                                _BSql = _BSql.Replace("#^~#1", _NameArray[i] + ",#^~#1");
                                // "numeric" values are parsed and written unquoted in invariant
                                // culture, so "12.50" stays 12.50 and non-numeric text throws
                                // FormatException. Every other type is quoted, with single quotes
                                // doubled.
                                if (_TypeArray[i] == "numeric")
                                {
                                    _BSql = _BSql.Replace("#^~#2", "" + decimal.Parse(_ValueArray[i], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + ",#^~#2");
                                }
                                else
                                {
                                    _BSql = _BSql.Replace("#^~#2", "'" + _ValidateStrSql(_ValueArray[i]) + "',#^~#2");
                                }
                            }
                        }
                        break;
                    //Update
                    case 1:
                        for (int i = 0; i < _NameArray.Length; i++)
                        {
                            //去掉空值项
                            if (!string.IsNullOrEmpty(_NameArray[i]))
                            {
                                // Each pair fills the current tokens and appends ",#^~#1=#^~#2"
                                // for the next pair. Fields A='x' (text) and B=3 (numeric) produce
                                // "set A='x',B=3,#^~#1=#^~#2", and the tail is removed below.
                                _BSql = _BSql.Replace("#^~#1", _NameArray[i]);
                                if (_TypeArray[i] == "numeric")
                                {
                                    _BSql = _BSql.Replace("#^~#2", "" + decimal.Parse(_ValueArray[i], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + ",#^~#1=#^~#2");
                                }
                                else
                                {
                                    _BSql = _BSql.Replace("#^~#2", "'" + _ValidateStrSql(_ValueArray[i]) + "',#^~#1=#^~#2");
                                }
                            }
                        }
                        break;
                }
            }
            _BSql = _BSql.Replace("#^~#0", _BTable);
            // An insert with A and B ends as "insert into T (A,B) values ('x',3)". The delete
            // template has no field tokens, so type 2 needs no cleanup.
            switch (_BSqlType)
            {
                //Insert
                case 0:
                    _BSql = _BSql.Replace(",#^~#1", "");
                    _BSql = _BSql.Replace(",#^~#2", "");
                    break;
                //Update
                case 1:
                    _BSql = _BSql.Replace(",#^~#1=#^~#2", "");
                    break;
                //Select
                case 3:
                    // Each select field was inserted ahead of the token, so fields A and B turn
                    // "select #^~#1 from T" into "select A,B,#^~#1 from T", and removing ",#^~#1"
                    // leaves "select A,B from T". With no fields, the token stays in the text.
                    _BSql = _BSql.Replace(",#^~#1", "");
                    break;
            }
            if (_BWhere != null && _BWhere != "")
            {
                // BWhere and BOrder are appended as given; only BAddField values are quoted and
                // escaped.
                _BSql = _BSql + " Where " + _BWhere;
            }
            if (_BOrder != null && _BOrder != "")
            {
                _BSql = _BSql + " Order by " + _BOrder;
            }
            return _BSql;
        }

        /// <summary>
        /// 验证SQL语句1
        /// </summary>
        /// <param name="_StrSql"></param>
        /// <returns></returns>
        private string _ValidateStrSql(string _StrSql)
        {
            // Doubling each single quote keeps the value inside its literal, so it's becomes
            // it''s; a null value throws here.
            _StrSql = _StrSql.Replace("'", "''"); //跳转单引号
            return _StrSql;
        }
    }
}
