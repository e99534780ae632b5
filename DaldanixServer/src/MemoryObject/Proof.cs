/*
 * Records a pending add request: an ID, the requested remark name and group, and a timestamp.
 */
using System;
using Daldanix.Enum;

namespace Daldanix.Server.MemoryObject
{
    public class Proof
    {
        public string ID { get; set; }
        public string RemarkName { get; set; }
        public int GroupID { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
