using Daldanix.Enum;


namespace DaldaNix
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MsgType : byte
    {
        /// <summary>
        /// 好友信息
        /// </summary>
        userMsg = 0,
        /// <summary>
        /// 群信息
        /// </summary>
        roomMsg = 1,
        /// <summary>
        /// 通知消息
        /// </summary>
        noticeMsg = 2,
        /// <summary>
        /// 请求加为好友
        /// </summary>
        requestAddFriend = 3,
        /// <summary>
        /// 请求加入群
        /// </summary>
        requestAddRoom = 4,
        /// <summary>
        /// 邀请加入群
        /// </summary>
        inviteAddRoom = 5,
        /// <summary>
        /// 拒绝加为好友
        /// </summary>
        refuseAddFriend = 6,
        /// <summary>
        /// 拒绝加入群
        /// </summary>
        refuseAddRoom = 7,
        /// <summary>
        /// 拒绝邀请加入群
        /// </summary>
        refuseInviteAddRoom = 8
    }

    /// <summary>
    /// 表情大小
    /// </summary>
    public enum ImageSize : byte
    {
         /// <summary>
        /// 缩略图16X16
        /// </summary>
        P16X16 = 16,

        /// <summary>
        /// 缩略图18X18
        /// </summary>
        P18X18 = 18,

        /// <summary>
        /// 缩略图20X20
        /// </summary>
        P20X20 = 20,

        /// <summary>
        /// 缩略图24X24
        /// </summary>
        P24X24 = 24,

        /// <summary>
        /// 缩略图32X32
        /// </summary>
        P32X32 = 32,

        /// <summary>
        /// 缩略图48X48
        /// </summary>
        P48X48 = 48,

        /// <summary>
        /// 缩略图64X64
        /// </summary>
        P64X64 = 64,

        /// <summary>
        /// 缩略图72X72
        /// </summary>
        P72X72 = 72,

        /// <summary>
        /// 缩略图128X128
        /// </summary>
        P128X128 = 128,
    }
}
