/*
 * Search request and result shapes for finding users or rooms. Query carries the filters and the
 * page, QueryResult returns hits as a list of objects, and QueryUser and QueryRoom each describe
 * one hit.
 */
using System.Collections.Generic;

namespace P
{
    public enum QueryClass
    {
        /// <summary>
        /// Friend and Users are both 0, and Room and Rooms are both 1, so either spelling selects
        /// the same search.
        /// </summary>
        Friend = 0,
        Users = Friend,
        Room = 1,
        Rooms = Room
    }

    public enum QuerySex
    {
        All,
        Boy,
        Girl
    }

    public enum QueryAge
    {
        All,
        z18,
        v18_22,
        v23_30,
        v31_40,
        v40g
    }

    /// <summary>
    /// 查找用户或群
    /// </summary>
    public class Query
    {
        public QueryClass QueryClass { get; set; }
        public string NameOrID { get; set; }
        public QuerySex Sex { get; set; }
        public QueryAge Age { get; set; }
        /// <summary>
        /// 只找在线用户
        /// </summary>
        public bool ShowType { get; set; }
        /// <summary>
        /// A new Query searches friends with every filter set to All and PageIndex 0.
        /// </summary>
        public int PageIndex { get; set; }
    }

    public class QueryResult
    {
        public List<object> Results { get; set; }
    }

    public class QueryUser
    {
        public uint UserID { get; set; }
        public string UserName { get; set; }
        public int HeadID { get; set; }
        /// <summary>
        /// true 女
        /// </summary>
        public bool Sex { get; set; }
        public int Age { get; set; }
        /// <summary>
        /// 大于0为在线
        /// </summary>
        public byte ShowType { get; set; }
        /// <summary>
        /// A byte like RoomBaseInfo.AddCondition, so it can be cast to the AddCondition enum.
        /// </summary>
        public byte AddCondition { get; set; }
    }

    public class QueryRoom
    {
        public uint RoomID { get; set; }
        public string RoomName { get; set; }
        public int UsersCount { get; set; }
        public int MaxUsersCount { get; set; }
        public byte AddCondition { get; set; }
    }
}
