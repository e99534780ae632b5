/*
 * Converts objects to and from single-element XML strings by reflecting over their public
 * properties. ConvertToString writes each property as an attribute, omitting nulls, empty strings,
 * false booleans and numeric zeros, and writes every item of a List<Object> property as one level
 * of child elements. For a P.Message it first clears the font defaults that CreateFont fills in,
 * so they are omitted too. ConvertToObject rebuilds only the root element's attributes.
 * ConvertToObjects turns every element in the text, root and children alike, into a separate entry
 * of a flat list. Both readers resolve element names as type names in the executing assembly, and
 * omitted attributes leave whatever the parameterless constructor set.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;

namespace Daldanix.Factory
{
    public class XML
    {
        /// <summary>
        /// The parameterless UTF8Encoding writes no byte-order mark, so the decoded text begins
        /// directly with the XML declaration that the last line strips.
        /// </summary>
        private static UTF8Encoding utf8 = new UTF8Encoding();
        /// <summary>
        /// Returned for a null object: a one-byte array holding zero, not an empty array.
        /// </summary>
        private static byte[] NullBytes = new byte[1];

        public static byte[] ConvertToArray(Object eachObj)
        {
            // ConvertToString returns null only for a null argument, so every non-null object
            // takes the first branch.
            string s = ConvertToString(eachObj);
            if (s != null)
                return Encoding.UTF8.GetBytes(s);
            else
                return NullBytes;
        }

        public static string ConvertToString(Object eachObj)
        {
            if (eachObj == null) return null;
            if (eachObj is P.Message)
            {
                P.Message pm = (P.Message)eachObj;
                // These resets change the caller's message, not a copy. They undo CreateFont's
                // defaults so the values count as zero and are left out. -16777216 is 0xFF000000,
                // the ARGB value of opaque black that GetColor substitutes for 0. After this call,
                // the message holds null or 0 in these fields until CreateFont runs again.
                if (pm.FontName == "宋体") pm.FontName = null;
                if (pm.FontSize == 9) pm.FontSize = 0;
                if (pm.FontColor == -16777216) pm.FontColor = 0;
            
            }
            // XmlTextWriter.Close also closes this stream; MemoryStream.ToArray still returns the
            // bytes after closing.
            MemoryStream strm = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(strm, utf8);
            writer.WriteStartDocument();
            try
            {
                // The element name is the namespace-qualified type name, which the readers pass to
                // Assembly.GetType to recreate the object.
                writer.WriteStartElement(eachObj.GetType().ToString());
                PropertyInfo[] p = eachObj.GetType().GetProperties();
                foreach (PropertyInfo prop in p)
                {
                    // Value-type properties are boxed and never null here, so this skip only
                    // affects reference types such as strings, arrays and lists.
                    if (prop.GetValue(eachObj, null) == null)
                    {
                        continue;
                    }
                    else if (prop.PropertyType == typeof(string) || prop.PropertyType == typeof(char) || prop.PropertyType == typeof(bool) || prop.PropertyType.IsEnum)
                    {
                        string value = prop.GetValue(eachObj, null).ToString();
                        // Empty text is dropped, and so is "False" from a bool, enum or char
                        // property. A string property whose text is literally "False" is still
                        // written.
                        if (value != string.Empty && value != "" && (value != "False" || prop.PropertyType == typeof(string)))
                            writer.WriteAttributeString(prop.Name, value);
                    }
                    else if (prop.PropertyType == typeof(int) || prop.PropertyType == typeof(float) || prop.PropertyType == typeof(byte) || prop.PropertyType == typeof(short) || prop.PropertyType == typeof(long) || prop.PropertyType == typeof(sbyte) || prop.PropertyType == typeof(ushort) || prop.PropertyType == typeof(uint) || prop.PropertyType == typeof(ulong) || prop.PropertyType == typeof(double) || prop.PropertyType == typeof(decimal))
                    {
                        string value = prop.GetValue(eachObj, null).ToString();
                        // Only a text of exactly "0" is dropped, so 0 is omitted but 0.5 is
                        // written. ToString and the readers' Parse calls both use the current
                        // culture, so a round trip needs the same culture on both sides.
                        if (value != "0")
                            writer.WriteAttributeString(prop.Name, value);
                    }
                    else if (prop.PropertyType == typeof(byte[]))
                    {
                        // Non-null by the check above; an empty array is written as an empty
                        // attribute.
                        writer.WriteAttributeString(prop.Name, Convert.ToBase64String((byte[])prop.GetValue(eachObj, null)));
                    }
                    else if (prop.PropertyType == typeof(List<Object>) && prop.GetValue(eachObj, null) != null)
                    {
                        // Only properties declared exactly as List<Object> are expanded. Each item
                        // gets its own element with the same attribute rules, but list properties
                        // inside the items are not expanded further.
                        foreach (Object o in (prop.GetValue(eachObj, null) as List<Object>))
                        {
                            writer.WriteStartElement(o.GetType().ToString());
                            PropertyInfo[] pcol = o.GetType().GetProperties();
                            foreach (PropertyInfo propcol in pcol)
                            {
                                if (propcol.GetValue(o, null) == null)
                                {
                                    continue;
                                }
                                else if (propcol.PropertyType == typeof(string) || propcol.PropertyType == typeof(char) || propcol.PropertyType == typeof(bool) || propcol.PropertyType.IsEnum)
                                {
                                    string value = propcol.GetValue(o, null).ToString();
                                    if (value != string.Empty && value != "" && (value != "False" || propcol.PropertyType == typeof(string)))
                                        writer.WriteAttributeString(propcol.Name, value);
                                }
                                else if (propcol.PropertyType == typeof(int) || propcol.PropertyType == typeof(float) || propcol.PropertyType == typeof(byte) || propcol.PropertyType == typeof(short) || propcol.PropertyType == typeof(long) || propcol.PropertyType == typeof(sbyte) || propcol.PropertyType == typeof(ushort) || propcol.PropertyType == typeof(uint) || propcol.PropertyType == typeof(ulong) || propcol.PropertyType == typeof(double) || propcol.PropertyType == typeof(decimal))
                                {
                                    string value = propcol.GetValue(o, null).ToString();
                                    if (value != "0")
                                        writer.WriteAttributeString(propcol.Name, value);
                                }
                                else if (propcol.PropertyType == typeof(byte[]))
                                {
                                    writer.WriteAttributeString(propcol.Name, Convert.ToBase64String((byte[])propcol.GetValue(o, null)));
                                }
                            }
                            // Closes the item element so the next item becomes a sibling, not a
                            // child.
                            writer.WriteEndElement();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Reflection or writing errors are only logged; the attributes and children
                // written so far stay in the output.
                Console.WriteLine(e.Source + e.Message);
            }
            // After a caught exception, these calls still close the root and, through
            // WriteEndDocument, any element left open, so the returned text is well formed.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
            // The declaration is removed as text, leaving a result such as <Namespace.Type
            // Name="x" /> with no prefix.
            return Encoding.UTF8.GetString(strm.ToArray()).Trim().Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
        }

        public static object ConvertToObject(string xmlStr)
        {
            // Null, empty or whitespace-only input gives null rather than an exception.
            if (xmlStr == null) return null;
            xmlStr = xmlStr.Trim();
            if (xmlStr == "") return null;
            object eachObj = null;
            try
            {
                XmlReader reader = XmlReader.Create(new StringReader(xmlStr));
                // The first node must be an element. Input that starts with an XML declaration or
                // a comment fails this test, and the method returns null.
                if (reader.Read() && reader.NodeType == XmlNodeType.Element)
                {
                    // GetType returns null for a name not defined in this assembly. CreateInstance
                    // then throws, the catch logs it, and the method returns null. The type also
                    // needs a public parameterless constructor.
                    Type type = Assembly.GetExecutingAssembly().GetType(reader.Name);
                    eachObj = Activator.CreateInstance(type);
                    if (eachObj == null) return null;
                    PropertyInfo[] ps = eachObj.GetType().GetProperties();
                    if (reader.HasAttributes)
                    {
                        // Attributes with no matching property are ignored. Properties with no
                        // attribute keep their constructor values, which matches the writer's
                        // omission of null, zero and false values when the constructor leaves
                        // those defaults.
                        foreach(PropertyInfo p in ps)
                        {
                            // MoveToAttribute positions the reader on the named attribute and
                            // works from another attribute too, so each property is looked up
                            // independently of attribute order.
                            if (reader.MoveToAttribute(p.Name))
                            {
                                // Enum names are parsed case-insensitively, and bool.Parse accepts
                                // "True" or "False" in any case. A value that fails to parse
                                // throws out of the whole loop, so later properties stay unset.
                                if (p.PropertyType == typeof(string))
                                    p.SetValue(eachObj, reader.ReadContentAsString(), null);
                                else if (p.PropertyType == typeof(bool))
                                    p.SetValue(eachObj, bool.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(int))
                                    p.SetValue(eachObj, int.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(float))
                                    p.SetValue(eachObj, float.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType.IsEnum)
                                    p.SetValue(eachObj, System.Enum.Parse(p.PropertyType, reader.ReadContentAsString(), true) , null);
                                else if (p.PropertyType == typeof(short))
                                    p.SetValue(eachObj, short.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(long))
                                    p.SetValue(eachObj, long.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(byte))
                                    p.SetValue(eachObj, byte.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(sbyte))
                                    p.SetValue(eachObj, sbyte.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(ushort))
                                    p.SetValue(eachObj, ushort.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(uint))
                                    p.SetValue(eachObj, uint.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(ulong))
                                    p.SetValue(eachObj, ulong.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(double))
                                    p.SetValue(eachObj, double.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(decimal))
                                    p.SetValue(eachObj, decimal.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(char))
                                    p.SetValue(eachObj, char.Parse(reader.ReadContentAsString()), null);
                                else if (p.PropertyType == typeof(byte[]))
                                    p.SetValue(eachObj, Convert.FromBase64String(reader.ReadContentAsString()), null);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The object is returned even when filling failed midway, so the caller may get a
                // partly set object rather than null.
                Console.WriteLine(e.Source + e.Message);
            }
            // Child elements are never read here, so list properties written by ConvertToString
            // are not rebuilt.
            return eachObj;
        }

        public static List<Object> ConvertToObjects(string xmlStr)
        {
            if (xmlStr == null) return null;
            xmlStr = xmlStr.Trim();
            if (xmlStr == "") return null;
            List<Object> objList = null;
            try
            {
                XmlReader reader = XmlReader.Create(new StringReader(xmlStr));
                // Every element in document order becomes a list entry, so a root with two child
                // items yields three objects, and the nesting is lost.
                while (reader.Read())
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // An unknown type name makes CreateInstance throw into the outer catch,
                        // which ends the scan and returns only the objects collected before it.
                        Type type = Assembly.GetExecutingAssembly().GetType(reader.Name);
                        object obj = Activator.CreateInstance(type);
                        PropertyInfo[] ps = obj.GetType().GetProperties();
                        if (reader.HasAttributes)
                        {
                            foreach (PropertyInfo p in ps)
                            {
                                if (reader.MoveToAttribute(p.Name))
                                {
                                    // Unlike ConvertToObject, a bad value here skips only that one
                                    // property, and the rest of the element is still read.
                                    try
                                    {
                                        if (p.PropertyType == typeof(string))
                                            p.SetValue(obj, reader.ReadContentAsString(), null);
                                        else if (p.PropertyType == typeof(bool))
                                            p.SetValue(obj, bool.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(int))
                                            p.SetValue(obj, int.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(float))
                                            p.SetValue(obj, float.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType.IsEnum)
                                            p.SetValue(obj, System.Enum.Parse(p.PropertyType, reader.ReadContentAsString(), true), null);
                                        else if (p.PropertyType == typeof(short))
                                            p.SetValue(obj, short.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(long))
                                            p.SetValue(obj, long.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(byte))
                                            p.SetValue(obj, byte.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(sbyte))
                                            p.SetValue(obj, sbyte.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(ushort))
                                            p.SetValue(obj, ushort.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(uint))
                                            p.SetValue(obj, uint.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(ulong))
                                            p.SetValue(obj, ulong.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(double))
                                            p.SetValue(obj, double.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(decimal))
                                            p.SetValue(obj, decimal.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(char))
                                            p.SetValue(obj, char.Parse(reader.ReadContentAsString()), null);
                                        else if (p.PropertyType == typeof(byte[]))
                                            p.SetValue(obj, Convert.FromBase64String(reader.ReadContentAsString()), null);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e.Source + e.Message);
                                    }
                                }
                            }
                        }
                        // The list is created on the first element, so text with no readable
                        // element returns null, not an empty list.
                        if (objList == null)
                            objList = new List<object>();
                        objList.Add(obj);
                    }
            }
            catch (Exception e)
            {
                // Malformed XML raises an exception part-way through reading; the objects already
                // added are kept.
                Console.WriteLine(e.Source + e.Message);
            }
            return objList;
        }
    }
}
