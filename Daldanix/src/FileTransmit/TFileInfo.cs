/*
 * Plain data holder for a transferred file: path, name, size, progress, MD5 and extension, shared
 * by the transfer clients, which update CurrLength as bytes move.
 */
namespace Daldanix.FileTransmit
{
    public class TFileInfo
    {
        public string fullName;
        public string Name;
        public long Length;
        public string LengthStr="0";

        public long CurrLength = 0;

        public string MD5="";
        public string Extension="";

        public bool IsSend=false;

        public TFileInfo()
        { }


        public TFileInfo(string md5, string extension)
        {
            MD5 = md5;
            Extension = extension;
        }
    }
}
