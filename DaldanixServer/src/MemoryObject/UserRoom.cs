/*
 * Pairs a room ID with a ban flag.
 */
namespace Daldanix.Server.MemoryObject
{
    public class UserRoom
    {
        public uint RoomID { get; set; }
        public bool Ban { get; set; }
    }
}
