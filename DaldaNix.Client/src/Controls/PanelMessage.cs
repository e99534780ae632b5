/*
 * A chat panel where the user composes messages and reads the message history. Text typed into
 * TextSend can carry one font and one color, emoticons and screenshots. Pressing Enter turns it
 * into a Message, raises CreateMsgAfter, and shows it in the read-only TextRecord. Incoming
 * messages are shown by the same MsgToRichTextBox method, which rebuilds the text and images from
 * the message's ImageInfo position list. When a message is built, screenshots it contains are
 * uploaded, keyed by MD5. When an upload finishes, an ImageFileMsg is raised through the same
 * event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IMLibrary.Controls;
using IMLibrary.Controls.CaptureImage;
using IMLibrary.Controls.EmotionPanel;
using IMLibrary.Controls.RichTextBox;
using IMLibrary.Controls.Win8form;
using IMLibrary.Security;
using DaldaNix.Class;
using DaldaNix.Properties;
using P;
using Daldanix.Factory;
using Daldanix.FileTransmit;
using Message = P.Message;

namespace DaldaNix.Controls
{
    public partial class PanelMessage : UserControl
    {
        /// <summary>
        /// Subscribers receive either the outgoing Message from SendMsg or an ImageFileMsg once a
        /// screenshot upload finishes.
        /// </summary>
        public delegate void CreateMsgEventHandler(object sender, Element Msg);
        public event CreateMsgEventHandler CreateMsgAfter;

        private void OnCreateMsgAfter(Element msg)
        {
            // If nothing is subscribed, nothing is raised.
            if (CreateMsgAfter != null) CreateMsgAfter(this, msg);
        }

        public string UserName = "";
        /// <summary>
        /// Besides being stamped as the sender, UserID is the root of the relative folders
        /// "{UserID}\sendImage" and "{UserID}\ArrivalImage", so it should be set before capturing
        /// or sending. With the default 0, the folder is "0".
        /// </summary>
        public uint UserID = 0;
        private PanelFace panelFace = new PanelFace();

        /// <summary>
        /// Holds one entry per uploaded screenshot MD5, so the same image is only uploaded once no
        /// matter how many messages contain it.
        /// </summary>
        private Dictionary<string, ImageFile> CustomerImageFiles = new Dictionary<string, ImageFile>();

        public PanelMessage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the handlers attach to controls created
            // there.
            IniControlAndEvents();
        }


        public void SetFocus()
        {
            TextSend.Focus();
            TextSend.Select();
        }

        public void AddSystemMessage(string msg)
        {
            // Null or empty text is ignored.
            if (msg == null || msg == string.Empty) return;
            TextRecord.AppendText("【系统消息】" + msg + "\r\n");
        }

        /// <summary>
        /// 获取已缓存的用户图片
        /// </summary>
        private ImageFile GetCustomerImageFile(string MD5)
        {
            ImageFile img = null;
            // TryGetValue leaves img null when the MD5 has no entry.
            CustomerImageFiles.TryGetValue(MD5, out img);
            return img;
        }

        private void UpLoadCustomerImageFile(string MD5)
        {
            // Example: UserID 7 gives "7\sendImage\<MD5>.gif". Only files saved by the screenshot
            // handler exist here; for any other key nothing happens.
            string file = UserID + "\\sendImage\\" + MD5 + ".gif";
            System.IO.FileInfo info = new System.IO.FileInfo(file);
            if (info.Exists == true)
            {
                ImageFile item = GetCustomerImageFile(MD5);
                // An existing entry means the image is already uploading or uploaded, so no second
                // client is created.
                if (item == null)
                {
                    item = new ImageFile();
                    item.MD5 = MD5;
                    item.State = imageState.uploading;
                    lock (CustomerImageFiles)
                    {
                        CustomerImageFiles.Add(MD5, item);
                    }
                    // The TFileInfo name is the MD5 plus the extension, so two different images
                    // cannot share a name.
                    TFileInfo fileInfo = new TFileInfo(MD5, info.Extension);//MD5加扩展名作为文件名，这样确保不会重名
                    fileInfo.fullName = file;
                    fileInfo.Length = info.Length;
                    fileInfo.Name = info.Name;

                    item.ImageClient = new ImageClientV1(fileInfo, Global.ImageServerIP,
                         Global.ImageServerUdpPort, true, true);//远程实体
                    // On completion the entry is marked uploaded and the client is disposed.
                    // Subscribers then get an ImageFileMsg carrying the MD5, the extension and the
                    // file length.
                    item.ImageClient.Transmitted += (s, e) =>//上传完成事件
                    {
                        item.State = imageState.uploaded;
                        item.ImageClient.Dispose();
                        //发送图片通知消息
                        ImageFileMsg imgMsg = new ImageFileMsg(MD5, info.Extension);
                        imgMsg.Length = info.Length;
                        OnCreateMsgAfter(imgMsg);
                    };

                }

            }

        }

        /// <summary>
        /// 载入表情
        /// </summary>
        private void PanelMessage_Load(object sender, EventArgs e)
        {
            // Makes the toolbar background match the panel it sits on.
            toolStrip2.FormBackColor = this.panelTool.BackColor;

            // Tries face\0.gif through face\98.gif. Missing or unreadable files are swallowed by
            // the empty catch, so gaps in the numbering are allowed.
            for (int i = 0; i < 99; i++)//读取系统表情
            {
                try
                {
                    string path = "face\\" + i.ToString() + ".gif";
                    Image image = Image.FromFile(path);
                    // The index kept in Tag becomes the image key when the face is inserted into
                    // TextSend. Keys shorter than 32 characters are treated as system faces when
                    // sending and displaying.
                    image.Tag = i;
                    panelFace.EcSystemFace.Items.Add(new EmotionItem(i.ToString(), i.ToString(), image));
                }
                catch
                {

                }
            }
        }


        /// <summary>
        /// 初始化界面事件
        /// </summary>
        private void IniControlAndEvents()
        {
            TextSend.AllowDrop = true;

            #region TextSend事件

            // KeyDown does not suppress the key, so Return still reaches the box after SendMsg has
            // cleared it.
            TextSend.KeyDown += (s, e) =>
            {

                if (e.KeyCode == Keys.Return)
                    SendMsg();

            };
            TextSend.KeyUp += (s, e) =>
            {

                // Clears the newline that Return left behind and puts the caret back at the start.
                if (e.KeyCode == Keys.Return)
                {
                    TextSend.Clear();
                    TextSend.Focus();
                    TextSend.Select(0, 0);
                }

            };
            #endregion

            #region 工具栏
            this.tsButFace.Click += (s, e) => this.panelFace.Show(this.toolStrip2);

            // The chosen color and font apply to all of TextSend, and GetSendMsg copies them into
            // the message, so formatting is per message, not per character run.
            this.tsButColor.Click += (s, e) =>
            {
                ColorDialog d = new ColorDialog();
                d.Color = TextSend.ForeColor;

                if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    TextSend.ForeColor = d.Color;
            };


            this.tsButSetFont.Click += (s, e) =>
            {
                FontDialog d = new FontDialog();
                d.Font = TextSend.Font;
                if (d.ShowDialog() == DialogResult.OK)
                    TextSend.Font = d.Font;
            };

            //截图
            this.tsButCaptureImageTool.Click += tsButCaptureImageTool_Click;
            #endregion


            //选择表情
            panelFace.EcSystemFace.ItemClick += (s, e) =>
                                                    {
                                                        //添加表情
                                                        TextSend.AddImage(e.Item.Image.Tag.ToString(), e.Item.Image);
                                                    };

        }

        public void SendMsg()
        {
            try
            {
                string content = TextSend.Text;
                // Nothing is sent when there is neither text nor an image. Whitespace-only text
                // still passes; GetSendMsg then trims it to "".
                if (content.Length == 0 && TextSend.GetImageInfo().Length == 0) return;
                // Building the message also starts uploads for the screenshots it contains.
                Message msg = this.GetSendMsg();
                msg.DateTime = DateTime.Now.ToString();
                msg.From = UserID;
                msg.FromName = UserName;

                // Subscribers see the message before it is shown locally.
                if (CreateMsgAfter != null) CreateMsgAfter(this, msg);

                //显示到屏幕
                MsgToRichTextBox(msg, true);

                //清空信息
                TextSend.Clear();
            }
            catch (Exception ex)
            {
                // On any exception the error is shown and TextSend is not cleared.
                System.Windows.Forms.MessageBox.Show(this, "Error: " + ex.ToString(), "Error:", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            }
        }



        /// <summary>
        /// 按当前界面的RichTextBox内容,返回发送消息
        /// </summary>
        private Message GetSendMsg()
        {
            Message msg = new Message();
            msg.Content = TextSend.Text.TrimEnd(null);
            msg.FontBold = TextSend.Font.Bold;
            msg.FontItalic = TextSend.Font.Italic;
            msg.FontName = TextSend.Font.Name;
            msg.FontSize = TextSend.Font.Size;
            msg.FontStrikeout = TextSend.Font.Strikeout;
            msg.FontUnderline = TextSend.Font.Underline;
            msg.FontColor = TextSend.ForeColor.ToArgb();

            // The format, as parsed by MsgToRichTextBox, is "position,key;" entries joined with
            // ';' and ending with one.
            msg.ImageInfo = TextSend.GetImageInfo();

            List<string> MD5s = TextSend.GetExistImageMD5s();
            if (MD5s != null)
            {
                foreach (string m in MD5s)
                {
                    // 32-character keys are screenshot MD5s; the shorter numeric face keys need no
                    // upload.
                    if (m.Length == 32)//跳过系统表情
                        this.UpLoadCustomerImageFile(m);
                }
            }


            return msg;
        }


        public void MsgToRichTextBox(Message msg, bool IsSend = false)
        {
            // Remembers where the title starts so that only the title gets the header font and
            // color.
            int start = TextRecord.TextLength;

            Color c = Color.Red;
            string Title = string.Format("{0}({1}){2}", msg.FromName, msg.From, msg.DateTime);
            // Own messages get a red header, received ones a blue header.
            if (!IsSend) c = Color.Blue;
            if (msg.Content == null)
                msg.Content = "";



            TextRecord.AppendText(Title);
            TextRecord.Select(start, TextRecord.TextLength - start);
            TextRecord.SelectionFont = new Font("宋体", 10);
            TextRecord.SelectionColor = c;
            // Ends the header line; the text from here on is styled as the message body.
            TextRecord.AppendText("\n ");//换行并给图片一个标记符

            start = TextRecord.TextLength;


            if (msg.ImageInfo != null && msg.ImageInfo != "")
            {
                string[] iStr = msg.ImageInfo.Split(';');
                int positionStr = 0;
                int positionImg = 0;
                int len = 0;
                // The final split element, after the trailing ';', is empty and is skipped. Trace
                // for Content "abcdef" with ImageInfo "2,k1;4,k2;": "ab" is written, then k1 is
                // inserted; then "c" (Substring(2, 4-3)), then k2; finally "def". Each image
                // counts as one position, while len indexes Content without images.
                for (int i = 0; i < iStr.Length - 1; i++)
                {
                    string[] imgStr = iStr[i].Split(',');

                    positionImg = Convert.ToInt32(imgStr[0]);
                    //记录文字
                    TextRecord.AppendText(msg.Content.Substring(len, positionImg - positionStr));

                    //移动光标
                    TextRecord.SelectionStart = TextRecord.TextLength;

                    len += positionImg - positionStr;

                    positionStr += positionImg - positionStr;//记录前面字符串的长度，在插入图片时好找图片的位置

                    //插入图片
                    Image image = null;
                    // A sent image comes from TextSend. A received one is looked up in TextRecord
                    // first, then face\<key>.gif for short keys, then the ArrivalImage folder for
                    // MD5 keys.
                    if (IsSend)
                        image = TextSend.GetImage(imgStr[1]);
                    else
                    {
                        image = TextRecord.GetImage(imgStr[1]);
                        if (image == null)
                            if (imgStr[1].Length < 32)
                                image = Image.FromFile("face\\" + imgStr[1] + ".gif"); //系统表情
                            else
                            {
                                string file = UserID + "\\ArrivalImage\\" + imgStr[1] + ".gif";
                                if (System.IO.File.Exists(file))//用户表情
                                    image = Image.FromFile(file);
                            }
                    }

                    // Without an image, Resources.Wait is inserted under the same key. UpdateImage
                    // later passes that key and the real image to TextRecord.
                    if (image == null)//未得到图片，先插入加载中的图片
                    {
                        image = Resources.Wait;
                        TextRecord.AddImage(imgStr[1], image);
                    }
                    else
                        TextRecord.AddImage(imgStr[1], image);
                    //继续插入文字

                    positionStr++;
                }
                // Writes the text after the last image, then a line break.
                TextRecord.AppendText(msg.Content.Substring(len, msg.Content.Length - len) + "  \n");//最后也插入两个换行符(\r\n)

            }
            else
            {
                TextRecord.AppendText(msg.Content + "\n");
            }

            //消息显示到TextRecord


            TextRecord.Select(start, TextRecord.TextLength - start);

            //设置字格式       
            TextRecord.SelectionFont = CreateFont.GetFont(msg);
            // The body from start to the end takes the message's own font and color from
            // CreateFont.
            TextRecord.SelectionColor = CreateFont.GetColor(msg);

            // Clears the selection at the end so later appends are not styled by it, and scrolls
            // to the newest line.
            TextRecord.Select(TextRecord.TextLength, 0);
            TextRecord.ScrollToCaret();
        }

        public void UpdateImage(string MD5, Image image)
        {
            this.TextRecord.UpdateImage(MD5, image);
        }





        private void tsButCaptureImageTool_Click(object sender, EventArgs e)
        {
            CaptureImageTool c = new CaptureImageTool();
            if (c.ShowDialog() == DialogResult.OK)
            {
                Image image = c.Image;
                if (image != null)
                {

                    //路径不存在创建路径
                    System.IO.DirectoryInfo path = new System.IO.DirectoryInfo(UserID + "\\" + "sendImage");
                    // Creates the per-user sendImage folder on first capture.
                    if (!path.Exists) path.Create();

                    // The capture is first written to temp.gif so its contents can be hashed.
                    string file = UserID + "\\sendImage\\temp.gif";
                    image.Save(file);


                    string MD5 = Hasher.GetMD5Hash(file);


                    // Files are named by content hash, so identical captures map to one file. If
                    // that file already exists, it is kept as is.
                    string filename = UserID + "\\sendImage\\" + MD5 + ".gif";
                    if (!System.IO.File.Exists(filename))
                    {
                        System.IO.File.Delete(file);
                        image.Save(filename);
                    }




                    //插到发送TEXT
                    this.TextSend.AddImage(MD5, image);

                    // The image was inserted under its MD5 key, so GetExistImageMD5s reports it
                    // and GetSendMsg uploads it when the message is sent.
                    this.TextSend.Focus();
                }
            }
        }
    }
}
