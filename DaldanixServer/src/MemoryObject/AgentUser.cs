/*
 * Holds a user's session state: identity, avatar, session and dynamic password, compression and
 * encryption flags, client kind, visibility, system-user flag and a 16-byte key buffer allocated
 * with each instance.
 */
using System;

namespace Daldanix.Server.MemoryObject
{
    public class AgentUser
    {
        public uint UserID { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// 头像ID
        /// </summary>
        public int HeadID { get; set; }
        public string SessionID { get; set; }
        public string DynamicPassword { get; set; }
        public bool Compress { get; set; }
        public bool Encrypt { get; set; }
        public bool IsAPP { get; set; }
        public byte[] PassowrdKey = new byte[16];
        public Daldanix.Enum.ShowType ShowType { get; set; }
        public bool SysUser { get; set; }

    }
}
