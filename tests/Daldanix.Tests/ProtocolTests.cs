/*
 * Round-trips protocol objects through XML.ConvertToString and XML.ConvertToObject or
 * ConvertToObjects, then compares the fields read back. It covers a chat message with string,
 * float, int, bool and uint fields; a collection of friends; a query with enum fields; and a
 * status object read back through the presence type.
 */
using System.Collections.Generic;
using Daldanix.Enum;
using Daldanix.Factory;
using Xunit;

namespace Daldanix.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void MessageCollectionAndQueryGoThroughXmlAndBackEqual()
        {
            // A Content of "False" checks that text which looks like a bool stays a string.
            // FontItalic is left unset and is expected to read back as false.
            var m = new P.Message { Content = "False", FontName = "Arial", FontSize = 10.5f, FontColor = -65536, FontBold = true, From = 10001, RoomID = 7, DateTime = "2026/12/13 1:02:03" };
            var back = (P.Message)XML.ConvertToObject(XML.ConvertToString(m));
            Assert.Equal(new object[] { "False", "Arial", 10.5f, -65536, true, false, 10001u, 7u, "2026/12/13 1:02:03" },
                new object[] { back.Content, back.FontName, back.FontSize, back.FontColor, back.FontBold, back.FontItalic, back.From, back.RoomID, back.DateTime });

            // The non-ASCII user names and the RemarkName made of XML special characters must be
            // escaped on write and restored on read.
            var friends = new List<P.FriendBaseInfo> {
                new P.FriendBaseInfo { UserID = 10002, UserName = "张三", headID = 3, GroupID = 1, ShowType = ShowType.Leave },
                new P.FriendBaseInfo { UserID = 10003, UserName = "李四", RemarkName = "<&>", ShowType = ShowType.Offline } };
            // ConvertToObjects returns a flat list: the P.Collection wrapper at index 0, then its
            // items in their original order. The friends are therefore at indexes 1 and 2.
            List<object> all = XML.ConvertToObjects(XML.ConvertToString(new P.Collection(friends)));
            Assert.IsType<P.Collection>(all[0]);
            var f1 = (P.FriendBaseInfo)all[1];
            var f2 = (P.FriendBaseInfo)all[2];
            Assert.Equal(new object[] { 10002u, "张三", 3, 1, ShowType.Leave, 10003u, "<&>", ShowType.Offline },
                new object[] { f1.UserID, f1.UserName, f1.headID, f1.GroupID, f1.ShowType, f2.UserID, f2.RemarkName, f2.ShowType });

            var q = (P.Query)XML.ConvertToObject(XML.ConvertToString(new P.Query { QueryClass = P.QueryClass.Rooms, NameOrID = "10", Sex = P.QuerySex.Girl, Age = P.QueryAge.v23_30, ShowType = true, PageIndex = 2 }));
            Assert.Equal(new object[] { P.QueryClass.Room, "10", P.QuerySex.Girl, P.QueryAge.v23_30, true, 2 },
                new object[] { q.QueryClass, q.NameOrID, q.Sex, q.Age, q.ShowType, q.PageIndex });
        }

        [Fact]
        public void StatusReadAsPresenceKeepsItsShowType()
        {
            string xml = XML.ConvertToString(new P.Status { UserID = 10001, ShowType = ShowType.NotDisturb, UserName = "a", AddCondition = AddCondition.Ask });
            // The as cast proves that the object parsed from a Status element is usable as a
            // P.Presence, with its ShowType intact.
            var presence = XML.ConvertToObject(xml) as P.Presence;
            Assert.NotNull(presence);
            Assert.Equal(ShowType.NotDisturb, presence.ShowType);
            Assert.Equal(AddCondition.proof, ((P.Status)presence).AddCondition);
        }
    }
}
