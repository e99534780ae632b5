/*
 * Extends LinkButton so that, when BOnePost is true, a client click disables the link before
 * posting back. OnPreRender inspects the onclick attribute. If it holds a "return f(...);" call,
 * that call is wrapped so the postback runs only when it does not return false. If onclick is
 * absent or blank, a plain disable-and-post-back script is installed; any other onclick text is
 * left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Frame.Basic.Control
{
    /// <summary>
    /// 描述: 扩展WEB控件
    /// </summary>
    public class BMendLinkButton : LinkButton
    {
        //变量
        private bool _BOnePost = true;


        //属性
        public bool BOnePost
        {
            get
            {
                return _BOnePost;
            }
            set
            {
                _BOnePost = value;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // With BOnePost false, the attributes stay exactly as set.
            if (!_BOnePost)
            {
                return;
            }
            string AttributeName = "";
            string AttributeValueOld = "";
            string AttributeValueNew = "";
            string _NewCodeFirst = "this.disabled=true;";
            System.Collections.IEnumerator myEnumerator = Attributes.Keys.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                AttributeName = (string)myEnumerator.Current;
                if (AttributeName.ToLower() == "onclick")
                {
                    int _I, _P, _P1, _P2, _P3;
                    _I = 0;
                    _P = 0;
                    _P1 = 0;
                    _P2 = 0;
                    _P3 = 0;
                    string _OldCode = "";
                    string _NewCode = "";
                    AttributeValueOld = Attributes[AttributeName].ToString();
                    //循环判断
                    for (_I = 0; _I < AttributeValueOld.Length; _I++)
                    {
                        // Only the first "return " is examined. If "(", ")" and ";" do not follow
                        // it in that order, the same position is retried on each remaining pass
                        // without moving on.
                        if (_P != -1)
                        {
                            //获取特征值return 位置
                            _P = AttributeValueOld.IndexOf("return ", _P);
                            //取特征性代码块
                            if (_P != -1)
                            {
                                _P1 = AttributeValueOld.IndexOf("(", _P);
                                _P2 = AttributeValueOld.IndexOf(")", _P);
                                _P3 = AttributeValueOld.IndexOf(";", _P);
                                if (_P1 == -1 || _P2 == -1 || _P3 == -1 || _P3 <= _P2 || _P3 <= _P1 || _P2 <= _P1)
                                {
                                    continue;
                                }
                                // Example: "return confirm('Save?');" gives _OldCode "return
                                // confirm('Save?')". That text is replaced by
                                // "if(confirm('Save?')==false){return false;} else
                                // {this.disabled=true;" plus the postback script and "}", and the
                                // original ";" stays after it.
                                _OldCode = AttributeValueOld.Substring(_P, _P3 - _P);
                                //组合新的代码块
                                _NewCode = "if(" + _OldCode.Replace("return ", "") + "==false){return false;} else {this.disabled=true;" + Page.ClientScript.GetPostBackEventReference(this, "") + "}";
                                //替代代码实现控制
                                AttributeValueNew = AttributeValueOld.Replace(_OldCode, _NewCode);
                                break;
                            }
                            else
                            {
                                _I = _P + 7;
                            }
                        }
                    }
                }
            }
            // The new value is added only after enumeration ends, because changing Attributes
            // while enumerating its keys would break the enumerator. Add with an existing key
            // replaces its value.
            if (AttributeValueNew == "")
            {
                if (AttributeValueOld.Trim() == "")
                {
                    string _PostCode = _NewCodeFirst + Page.ClientScript.GetPostBackEventReference(this, "") + ";";
                    AttributeValueNew = _PostCode + AttributeValueOld.Replace(_PostCode, "");
                    //增加属性
                    AttributeName = "onclick";
                    Attributes.Add(AttributeName, AttributeValueNew);
                }
            }
            else
            {
                //增加属性
                AttributeName = "onclick";
                Attributes.Add(AttributeName, AttributeValueNew);
            }
        }
    }
}
