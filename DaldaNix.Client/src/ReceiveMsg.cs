/*
 * Plain data record pairing an ID and icon with a message type and count.
 */
using System.Drawing;

namespace DaldaNix
{
    public class ReceiveMsg
    {
        public uint ID;

        public Icon image;

        public MsgType msgType = MsgType.userMsg;

        public int msgCount;

        public object Tag;
    }
}
