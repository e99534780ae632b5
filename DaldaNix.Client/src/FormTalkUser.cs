/*
 * Runs a one-to-one chat window that also hosts file transfers, remote help and video sessions as
 * tabs in its right-hand panel. Each session keeps its state in a pair of nullable fields, a tab
 * page and the control inside it. The pair is created on demand, then disposed and nulled when the
 * session ends, and SetTabControlWidth reads those fields to widen or narrow the window once. File
 * transfers on both sides are keyed by MD5: the sender announces a request, and later refuse,
 * systemRequest or finished messages carrying the same MD5 drive the matching control on either
 * side. Closing the window cancels every open session and tells the peer.
 */
namespace DaldaNix
{
    #region "using"
    using IMLibrary.Controls.ExControls;
    using IMLibrary.Controls.Win8form;
    using IMLibrary.Controls.KRBTabControl;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    #endregion
    /// <summary>
    /// Chat window for one contact. Every outgoing protocol message, including file, remote help
    /// and video control messages, leaves through CreateMsgAfter; incoming ones arrive through
    /// AddMsg, ReciveFileMsg, SetRemoteHelp and SetAVControl.
    /// </summary>
    public class FormTalkUser : FormEx
    {
        #region "variable"
        /// <summary>
        /// Docked to the right and widened by SetTabControlWidth together with the form. It holds
        /// TabControl1, which receives every session tab.
        /// </summary>
        private Panel panelRight;
        private SharpToolStrip ToolStrip1;
        private ToolStripButton tButAudio;
        /// <summary>
        /// Disabled while a video session is open or being answered. It is re-enabled by the video
        /// control's Cancel handler or by an incoming exit in SetAVControl.
        /// </summary>
        private ToolStripButton tButVoide;
        private ToolStripButton tButSendFiles;
        /// <summary>
        /// Hidden in InitializeComponent and has no case in ToolStrip1_ItemClicked.
        /// </summary>
        private ToolStripButton toolStripButton6;
        /// <summary>
        /// FileTabPage and NewFileFLP are created on the first transfer and disposed and set to
        /// null when the last transfer control leaves. A null NewFileFLP is what
        /// GetFileAVControlVisible reads as "no file transfers".
        /// </summary>
        private TabPageEx FileTabPage = null;
        /// <summary>
        /// Holds one FileTransmitV1 per file. sendFile and ReciveFileMsg search it by TFileInfo.MD5
        /// to find the transfer a message belongs to.
        /// </summary>
        private FlowLayoutPanel NewFileFLP = null;
        /// <summary>
        /// At most one remote help tab and one video tab exist at a time. Only the video tab counts
        /// toward the window widening; the remote help tab does not.
        /// </summary>
        private TabPageEx remoteTabPage = null;
        /// <summary>
        /// Built with the P2P server endpoint. Its Cancel handler removes remoteTabPage from
        /// TabControl1, nulls both fields and re-enables tButRemoteHelp.
        /// </summary>
        private Controls.RemoteHelpControlV1 remoteHelpControl = null;
        private TabPageEx VideoTabPage = null;
        /// <summary>
        /// Set while a video session is open. GetFileAVControlVisible tests this field, so it must
        /// be nulled before SetTabControlWidth is called on teardown.
        /// </summary>
        private Controls.videoControlV1 videoControl = null;
        #region "panel"
        private Panel panel3;
        /// <summary>
        /// Fills panelRight and starts with no tabs. Every tab is added and removed at run time by
        /// the session methods below.
        /// </summary>
        private KRBTabControl TabControl1;
        private ToolStripButton tButRemoteHelp;
        private Panel panelCenter;
        private Panel panelLeft;
        /// <summary>
        /// Shows the conversation and takes input. UserName and UserID are stored on it rather than
        /// on the form, and its own CreateMsgAfter is forwarded by the constructor.
        /// </summary>
        private Controls.PanelMessage panelMessage1;
        private Panel panel2;
        private IMLibrary.Controls.GlassButton ButClose;
        private IMLibrary.Controls.GlassButton ButSend;
        #endregion
        private bool isChangeSize = false;//在打开视频或者接收文件每次只改变一次大小
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region "method"
        #region "构造"
        /// <summary>
        /// Subscribers receive every element this form or its message panel produces. The form
        /// keeps no copy and does nothing further with them.
        /// </summary>
        public event CreateMsgEventHandler CreateMsgAfter;
        /// <summary>
        /// 构造函数
        /// </summary>
        public FormTalkUser()
        {
            // Must run first, because the following lines use ToolStrip1, panelMessage1 and the
            // buttons it creates.
            InitializeComponent();
            // Replaces the SeaShell value set in InitializeComponent with the form's LightCyan
            // back colour, so the strip blends with the window.
            ToolStrip1.FormBackColor = this.BackColor;
            // Messages built by the message panel go out through this form's own CreateMsgAfter,
            // so callers subscribe in one place.
            this.panelMessage1.CreateMsgAfter += (s, e) => this.OnCreateMsgAfter(e);
            // Closing through this button or the window frame both run FormTalkUser_FormClosing,
            // so the teardown lives in one place.
            this.ButClose.Click += (s, e) => this.Close();
            // Nothing is built here. The panel assembles the message from its own input.
            this.ButSend.Click += (s, e) => this.panelMessage1.SendMsg();
            // One handler serves every toolbar button and dispatches on the item's Name.
            this.ToolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(ToolStrip1_ItemClicked);
            // Attached last, once all controls exist, so the handler can inspect the session
            // fields when the window closes.
            this.FormClosing += new FormClosingEventHandler(FormTalkUser_FormClosing);
        }

        /// <summary>
        /// 激发创建消息完成后的事件
        /// </summary>
        /// <param name="msg"></param>
        private void OnCreateMsgAfter(P.Element msg)
        {
            // With no subscriber the message is dropped without error.
            if (this.CreateMsgAfter != null)
                CreateMsgAfter(this, msg);
        }
        #endregion
        #region "属性"
        /// <summary>
        /// 用户名称 
        /// </summary>
        public string UserName
        {
            // The name is kept only on the panel. SetRemoteHelp reads it back to title the remote
            // desktop.
            get { return panelMessage1.UserName; }
            set { panelMessage1.UserName = value; }
        }
        /// <summary>
        /// 用户ID 
        /// </summary>
        public uint UserID
        {
            // Also used in that title. For example, UserName "A" and UserID 5 give "用户A(5)的桌面".
            get { return panelMessage1.UserID; }
            set { panelMessage1.UserID = value; }
        }
        #endregion    
        #region "添加消息"
        /// <summary>
        /// 添加消息 
        /// </summary>
        /// <param name="msg"></param>
        public void AddMsg(P.Message msg)
        {
            // Peer messages go straight to the panel with the second argument false. No session
            // state is touched here.
            panelMessage1.MsgToRichTextBox(msg, false);
        }

        /// <summary>
        /// 更改消息的Htmltext的图片
        /// </summary>
        /// <param name="MD5"></param>
        /// <param name="image"></param>
        public void UpdateImage(string MD5, System.Drawing.Image image)
        {
            // Delegates entirely to the panel, and the MD5 selects which image in the rendered
            // text is replaced.
            panelMessage1.UpdateImage(MD5, image);
        }
        #endregion
        #region "事件"
        #region "form的事件"
        /// <summary>
        /// 窗体关闭时后关闭所有线程
        /// </summary>
        private void FormTalkUser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The peer gets one cancel message for all transfers, not one per file. Its
            // ReciveFileMsg then tears down its whole file tab.
            if (this.NewFileFLP != null)
            {
                // Each transfer control is cancelled locally. Any child that is not a
                // FileTransmitV1 yields null from the as-cast and is skipped.
                foreach (object obj in NewFileFLP.Controls)
                {
                    Daldanix.FileTransmit.FileTransmitV1 fileT = obj as Daldanix.FileTransmit.FileTransmitV1;
                    //取消正在传输的文件
                    if (fileT != null)
                        fileT.CancelTransmit();
                }
                //退出的消息并发送
                this.OnCreateMsgAfter(new P.FileMsg(Daldanix.Enum.OprationType.cancel));
            }
            //退出远程协助
            if (this.remoteHelpControl != null)
            {
                // The peer is told before local cleanup. Its SetRemoteHelp exit branch then closes
                // its remote tab and re-enables its button.
                this.OnCreateMsgAfter(new P.RemoteHelp(Daldanix.Enum.OprationType.exit));
                this.remoteHelpControl.CancelRemoteHelp();
                this.remoteHelpControl.Dispose();
                // Nulling the field means later code that tests remoteHelpControl sees no session
                // open.
                this.remoteHelpControl = null;
            }
            //退出视频
            if (this.videoControl != null)
            {
                // The exit message goes out before the local video is stopped. The peer's
                // SetAVControl exit branch closes its tab and re-enables its button.
                P.AVMsg avMsg = new P.AVMsg(Daldanix.Enum.OprationType.exit);
                this.OnCreateMsgAfter(avMsg);
                this.videoControl.CancelVideo();
                this.videoControl.Dispose();
                this.videoControl = null;
            }
        }
        #endregion
        #region "工具栏的事件处理"   
        /// <summary>
        /// 接收文件 的处理 
        /// </summary>
        private void ToolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Matches on the item Name set in InitializeComponent, so renaming a button there
            // breaks its handler. tButAudio and toolStripButton6 have no case.
            switch (e.ClickedItem.Name)
            {
                case "tButSendFiles":
                    // Multiselect lets one dialog start several transfers. Each path goes through
                    // sendFile on its own, which skips any file whose MD5 is already listed.
                    System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog();
                    openDialog.Multiselect = true;
                    if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string[] fileNames = openDialog.FileNames;
                        for (int i = 0; i < fileNames.Length; i++)
                        {
                            sendFile(fileNames[i]);
                        }
                    }
                    break;
                case "tButRemoteHelp":
                    // Passing true marks this side as the requester. A request message is sent,
                    // and the control is built with its last argument false.
                    AddRemoteHelpTabPage(true);
                    // The button stays disabled until the session's Cancel handler or an exit
                    // message re-enables it. This keeps a second request from being sent while a
                    // session is open.
                    e.ClickedItem.Enabled = false;
                    break;
                case "tButVoide":
                    // Same requester flag as remote help. AddVideoTabPage also widens the window
                    // through SetTabControlWidth.
                    AddVideoTabPage(true);
                    e.ClickedItem.Enabled = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 发送文件 
        /// </summary>
        private void sendFile(string filename)
        {
            // The MD5 is the key that ties this control to the peer's messages: every FileMsg for
            // the file carries it. A file whose MD5 is already in the list is ignored.
            string md5 = IMLibrary.Security.Hasher.GetMD5Hash(filename);
            //如果该文件已经存在FlowFLP中则退出
            if (this.NewFileFLP != null)
            {
                // The list is searched only when it exists. With no list there can be no
                // duplicate, and the tab and list are built below.
                foreach (object obj in NewFileFLP.Controls)
                {
                    Daldanix.FileTransmit.FileTransmitV1 fileT = obj as Daldanix.FileTransmit.FileTransmitV1;
                    if (fileT != null && md5 == fileT.TFileInfo.MD5)
                        return;
                }
            }

            //当文件tabpage为空时创建一个
            if (this.FileTabPage == null)
            {
                // Created and selected once. Later files reuse the tab until the last transfer
                // removes it.
                this.FileTabPage = new TabPageEx();
                this.FileTabPage.Font = new System.Drawing.Font("宋体", 9F);
                this.FileTabPage.Text = "文件";
                TabControl1.TabPages.Add(this.FileTabPage);
                TabControl1.SelectedTab = this.FileTabPage;
            }
            //当FlowLayoutPainel为空时创建一个，创建完成后加入FileTabPage,并且dockfill
            if (this.NewFileFLP == null)
            {
                this.NewFileFLP = new FlowLayoutPanel();
                this.NewFileFLP.AutoScroll = true;
                // Added before Dock is set. Fill then sizes the list to the tab, and that size
                // feeds the control width computed below.
                this.FileTabPage.Controls.Add(this.NewFileFLP);
                this.NewFileFLP.Dock = DockStyle.Fill;
                // Called only after NewFileFLP is assigned, because GetFileAVControlVisible tests
                // it. Calling earlier would leave the window at its narrow width.
                SetTabControlWidth();
            }
            //创建FileTransmit控件,并且加入到NewFileFLP中，宽度为NewFileFLP-25；
            Daldanix.FileTransmit.FileTransmitV1 ft =
                new Daldanix.FileTransmit.FileTransmitV1(filename, md5, Global.OfflineFileServerIP, Global.P2PServerIP, Global.OfflineFileServerPort, Global.P2PServerPort);
            // The sending control was built with both the offline file server and the P2P server
            // endpoints. The receiver for a request, in ReciveFileMsg, gets only the P2P server.
            NewFileFLP.Controls.Add(ft);
            // Width is fixed when the control is added. For example, a 323-pixel list gives a
            // 298-pixel control.
            ft.Width = NewFileFLP.Width - 25;
            // Removing the last control disposes both the list and the tab and nulls them, so the
            // next transfer rebuilds both. The refuse message makes the peer drop its control with
            // the same MD5.
            ft.TransmitCancel += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
            {
                //移除该控件
                NewFileFLP.Controls.Remove(ft);
                //当NewFileFLP没有子控件时移除改控件，并置为空
                if (NewFileFLP.Controls.Count == 0)
                {
                    // The handler reads the NewFileFLP and FileTabPage fields when it fires, not
                    // when it was attached. A list rebuilt after an earlier teardown is therefore
                    // the one it works on.
                    NewFileFLP.Dispose();
                    NewFileFLP = null;
                    FileTabPage.Dispose();
                    FileTabPage = null;
                }
                // Runs whether or not the list emptied. SetTabControlWidth shrinks the window only
                // when neither files nor video remain.
                SetTabControlWidth();
                //发送退出消息
                P.FileMsg fileMsg = new P.FileMsg(ft.TFileInfo.MD5);
                // The peer's ReciveFileMsg treats refuse as "remove, cancel and dispose the
                // control with this MD5".
                fileMsg.OprType = Daldanix.Enum.OprationType.refuse;
                this.OnCreateMsgAfter(fileMsg);
            };
            // Length is reused to carry the server ID. The peer's ReciveFileMsg passes
            // fileMsg.Length to RequestNATIntroduction.
            ft.ServerRegistered += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
            {
                // Constructed with the MD5 so the peer's ReciveFileMsg can find its matching
                // control for the systemRequest branch.
                P.FileMsg fileMsg = new P.FileMsg(ft.TFileInfo.MD5);
                fileMsg.OprType = Daldanix.Enum.OprationType.systemRequest;
                fileMsg.Length = e.ServerID;
                this.OnCreateMsgAfter(fileMsg);
            };
            //当发送完成后，将控件从NewFileFLP中移除
            ft.Transmitted += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
            {
                // The sender's notice shows only the file name. The receiver's notice wraps
                // fullName in a file: link instead.
                panelMessage1.AddSystemMessage(" 文件“" + ft.TFileInfo.Name + "”已经传输结束！");
                //移除该控件
                NewFileFLP.Controls.Remove(ft);
                //当NewFileFLP没有子控件时移除改控件，并置为空
                if (NewFileFLP.Controls.Count == 0)
                {
                    // Same teardown as TransmitCancel, but no message goes to the peer, because
                    // its own control reports completion locally.
                    NewFileFLP.Dispose();
                    NewFileFLP = null;
                    FileTabPage.Dispose();
                    FileTabPage = null;
                }
                SetTabControlWidth();
            };
            //当启动离线传输的时候发送消息
            ft.OfflineFile += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
            {
                // Switching to offline sends refuse, so the peer drops its direct-transfer
                // control. The later finished message with the same MD5 then finds no control
                // there, and the peer creates a new one on the offline server path.
                P.FileMsg fileMsg = new P.FileMsg(ft.TFileInfo.MD5);
                fileMsg.OprType = Daldanix.Enum.OprationType.refuse;
                this.OnCreateMsgAfter(fileMsg);
            };
            //当离线文件发送完成后发送请求离线文件传输消息
            ft.OfflineFileTransmited += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
            {
                // Sent only after the upload to the offline file server completes, so the peer
                // downloads a complete file.
                P.FileMsg fileMsg = new P.FileMsg();
                // Carries the full file header again, because the peer's control for this MD5 was
                // removed by the earlier refuse and must be rebuilt from this message alone.
                fileMsg.OprType = Daldanix.Enum.OprationType.finished;
                fileMsg.Name = ft.TFileInfo.Name;
                fileMsg.MD5 = ft.TFileInfo.MD5;
                fileMsg.Length = ft.TFileInfo.Length;
                fileMsg.Extension = ft.TFileInfo.Extension;
                this.OnCreateMsgAfter(fileMsg);
            };
            //最后发送文件头信息
            P.FileMsg msg = new P.FileMsg();
            // Sent only after the control is listed and all its handlers are attached, so any
            // reply matched by MD5 finds a fully wired control.
            msg.OprType = Daldanix.Enum.OprationType.request;
            msg.Name = ft.TFileInfo.Name;
            msg.MD5 = ft.TFileInfo.MD5;
            msg.Length = ft.TFileInfo.Length;
            msg.Extension = ft.TFileInfo.Extension;
            this.OnCreateMsgAfter(msg);
        }

        /// <summary>
        /// 接收文件的处理
        /// </summary>
        /// <param name="fileMsg"></param>
        public void ReciveFileMsg(P.FileMsg fileMsg)
        {
            //当收到退出消息时直接退出
            if (fileMsg.OprType == Daldanix.Enum.OprationType.cancel)
            {
                // A cancel for this form comes from the peer closing its window. It ends every
                // transfer, sending and receiving alike.
                if (NewFileFLP == null)
                    return;
                // Every child that is a FileTransmitV1 is cancelled and disposed, whichever
                // direction it was transferring.
                foreach (object obj in NewFileFLP.Controls)
                {
                    Daldanix.FileTransmit.FileTransmitV1 fileT = obj as Daldanix.FileTransmit.FileTransmitV1;
                    if(fileT != null)
                    {                                              
                        //取消正在传输的文件
                        fileT.CancelTransmit();
                        fileT.Dispose();
                    }
                }
                // Only FileTabPage is disposed here. It is never removed from
                // TabControl1.TabPages, unlike the remote and video tabs. SetTabControlWidth is
                // not called, so the window keeps its extra width.
                NewFileFLP.Controls.Clear();
                // The list is detached from the tab, disposed and nulled before the tab itself.
                if (FileTabPage != null)
                {
                    FileTabPage.Controls.Remove(NewFileFLP);
                    NewFileFLP.Dispose();
                    NewFileFLP = null;
                    FileTabPage.Dispose();
                    FileTabPage = null;                    
                }
            }
            else
            {
                // Messages are matched to a transfer only by MD5. Two files with the same MD5
                // share one control.
                Daldanix.FileTransmit.FileTransmitV1 ft = null;
                //如果是当已经存在FileTransmit时，处理
                if (NewFileFLP != null)
                {
                    // Linear search by MD5, and the first match wins.
                    foreach (Control obj in NewFileFLP.Controls)
                    {
                        Daldanix.FileTransmit.FileTransmitV1 fileT = obj as Daldanix.FileTransmit.FileTransmitV1;
                        //如果查找的FileTransmit已经存在，则将信息交给它处理
                        if (fileT !=null &&fileMsg.MD5 == fileT.TFileInfo.MD5)
                        {
                            // Combined with the branches below, some messages are ignored: a
                            // request or finished for an MD5 already listed, and a refuse or
                            // systemRequest for one not listed.
                            ft = fileT;
                            break;
                        }
                    }
                }
                //如果没有查找到传输对象，则新建文件对象
                if (ft == null && fileMsg.OprType == Daldanix.Enum.OprationType.request)
                {
                    //创建一个FileInfo传给FileTrasmit做构造函数参数
                    Daldanix.FileTransmit.TFileInfo fileInfo = new Daldanix.FileTransmit.TFileInfo(fileMsg.MD5, fileMsg.Extension);
                    // TFileInfo takes the MD5 and extension in its constructor. Length and name
                    // from the request are copied in afterwards.
                    fileInfo.Length = fileMsg.Length;
                    fileInfo.Name = fileMsg.Name;
                    // The receiver for a direct transfer talks only to the P2P server.
                    ft = new Daldanix.FileTransmit.FileTransmitV1(fileInfo, Global.P2PServerIP, Global.P2PServerPort, true);
                    //当文件tabpage为空时创建一个
                    if (this.FileTabPage == null)
                    {
                        // Same lazy creation as in sendFile and the finished branch. The three
                        // copies must stay in step, or the tab text, font and selection will
                        // differ by path.
                        this.FileTabPage = new TabPageEx();
                        this.FileTabPage.Font = new System.Drawing.Font("宋体", 9F);
                        this.FileTabPage.Text = "文件";
                        TabControl1.TabPages.Add(this.FileTabPage);
                        TabControl1.SelectedTab = this.FileTabPage;
                    }
                    //当FlowLayoutPainel为空时创建一个，创建完成后加入FileTabPage,并且dockfill
                    if (this.NewFileFLP == null)
                    {
                        this.NewFileFLP = new FlowLayoutPanel();
                        this.NewFileFLP.AutoScroll = true;
                        this.FileTabPage.Controls.Add(this.NewFileFLP);
                        this.NewFileFLP.Dock = DockStyle.Fill;
                        SetTabControlWidth();
                    }
                    //加入到NewFileFLP中，宽度为NewFileFLP-25；
                    NewFileFLP.Controls.Add(ft);
                    // Same 25-pixel margin as on the sending side. For example, a 323-pixel list
                    // gives a 298-pixel control.
                    ft.Width = NewFileFLP.Width - 25;
                    //添加事件处理
                    ft.TransmitCancel += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
                           {
                               //移除该控件
                               NewFileFLP.Controls.Remove(ft);
                               //当NewFileFLP没有子控件时移除改控件，并置为空
                               if (NewFileFLP.Controls.Count == 0)
                               {
                                   NewFileFLP.Dispose();
                                   NewFileFLP = null;
                                   FileTabPage.Dispose();
                                   FileTabPage = null;
                               }
                               // If no video is open, the window shrinks back when this was the
                               // last transfer.
                               SetTabControlWidth();
                               //发送退出消息
                               P.FileMsg file = new P.FileMsg(ft.TFileInfo.MD5);
                               file.OprType = Daldanix.Enum.OprationType.refuse;
                               this.OnCreateMsgAfter(file);
                           };
                    // The receiver also registers and reports its server ID. Both sides then send
                    // systemRequest, and each calls RequestNATIntroduction with the other's ID.
                    ft.ServerRegistered += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
                    {
                        P.FileMsg file = new P.FileMsg(ft.TFileInfo.MD5);
                        file.OprType = Daldanix.Enum.OprationType.systemRequest;
                        file.Length = e.ServerID;
                        this.OnCreateMsgAfter(file);
                    };
                    //当发送完成后，将控件从NewFileFLP中移除
                    ft.Transmitted += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
                    {
                        // Unlike the sender's notice, the local path is wrapped as a file: link
                        // built from fullName.
                        panelMessage1.AddSystemMessage(" 文件“<file:\\\\" + ft.TFileInfo.fullName + ">”已经传输结束！");
                        //移除该控件
                        NewFileFLP.Controls.Remove(ft);
                        //当NewFileFLP没有子控件时移除改控件，并置为空
                        if (NewFileFLP.Controls.Count == 0)
                        {
                            NewFileFLP.Dispose();
                            NewFileFLP = null;
                            FileTabPage.Dispose();
                            FileTabPage = null;
                        }
                        SetTabControlWidth();
                    };
                }
                else if (ft == null && fileMsg.OprType == Daldanix.Enum.OprationType.finished)
                {
                    // Reached when the sender's offline upload has completed, or when an offline
                    // finished message arrives after a refuse cleared the direct control.
                    Daldanix.FileTransmit.TFileInfo fileInfo = new Daldanix.FileTransmit.TFileInfo(fileMsg.MD5, fileMsg.Extension);
                    fileInfo.Length = fileMsg.Length;
                    fileInfo.Name = fileMsg.Name;
                    fileInfo.IsSend = false;
                    // This constructor takes only the offline server endpoint, and no
                    // ServerRegistered handler is attached. No systemRequest goes out for offline
                    // files.
                    ft = new Daldanix.FileTransmit.FileTransmitV1(fileInfo, Global.OfflineFileServerIP, Global.OfflineFileServerPort);
                    //当文件tabpage为空时创建一个
                    if (this.FileTabPage == null)
                    {
                        this.FileTabPage = new TabPageEx();
                        this.FileTabPage.Font = new System.Drawing.Font("宋体", 9F);
                        this.FileTabPage.Text = "文件";
                        TabControl1.TabPages.Add(this.FileTabPage);
                        TabControl1.SelectedTab = this.FileTabPage;
                    }
                    //当FlowLayoutPainel为空时创建一个，创建完成后加入FileTabPage,并且dockfill
                    if (this.NewFileFLP == null)
                    {
                        this.NewFileFLP = new FlowLayoutPanel();
                        this.NewFileFLP.AutoScroll = true;
                        this.FileTabPage.Controls.Add(this.NewFileFLP);
                        this.NewFileFLP.Dock = DockStyle.Fill;
                        SetTabControlWidth();
                    }
                    //加入到NewFileFLP中，宽度为NewFileFLP-25；
                    NewFileFLP.Controls.Add(ft);
                    ft.Width = NewFileFLP.Width - 25;
                    //添加事件处理
                    ft.TransmitCancel += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
                           {
                               //移除该控件
                               NewFileFLP.Controls.Remove(ft);
                               //当NewFileFLP没有子控件时移除改控件，并置为空
                               if (NewFileFLP.Controls.Count == 0)
                               {
                                   NewFileFLP.Dispose();
                                   NewFileFLP = null;
                                   FileTabPage.Dispose();
                                   FileTabPage = null;
                               }
                               SetTabControlWidth();
                           };
                    //当发送完成后，将控件从NewFileFLP中移除
                    ft.Transmitted += delegate(object s, Daldanix.FileTransmit.fileTransmitEvnetArgs e)
                    {
                        panelMessage1.AddSystemMessage(" 文件“<file:\\\\" + ft.TFileInfo.fullName + ">”已经传输结束！");
                        //移除该控件
                        NewFileFLP.Controls.Remove(ft);
                        //当NewFileFLP没有子控件时移除改控件，并置为空
                        if (NewFileFLP.Controls.Count == 0)
                        {
                            NewFileFLP.Dispose();
                            NewFileFLP = null;
                            FileTabPage.Dispose();
                            FileTabPage = null;
                        }
                        SetTabControlWidth();
                    };
                }
                else if (ft != null && fileMsg.OprType == Daldanix.Enum.OprationType.refuse)
                {
                    // Removed from the list before cancel and dispose, so the empty check below
                    // sees the updated count. For example, with two transfers the count drops to 1
                    // and the tab stays.
                    NewFileFLP.Controls.Remove(ft);
                    ft.CancelTransmit();
                    ft.Dispose();
                    if (NewFileFLP.Controls.Count == 0)
                    {
                        NewFileFLP.Dispose();
                        NewFileFLP = null;
                        FileTabPage.Dispose();
                        FileTabPage = null;
                    }
                    // Shrinks the window only if this emptied the list and no video is open.
                    SetTabControlWidth();
                }
                else if (ft != null && fileMsg.OprType == Daldanix.Enum.OprationType.systemRequest)
                {
                    // Length holds the server ID the peer put there in its ServerRegistered
                    // handler.
                    ft.RequestNATIntroduction(fileMsg.Length);
                }
            }
        }
        #endregion
        #region "远程协助和视频的处理"
        /// <summary>
        /// 添加远程协助tabpage
        /// </summary>
        private void AddRemoteHelpTabPage(bool isSelf)
        {
            //最多能开一个远程
            if (this.remoteTabPage == null)
            {
                // A second call while the tab exists does nothing. No message is sent, so a
                // repeated request from the peer is ignored.
                this.remoteTabPage = new TabPageEx();
                this.remoteTabPage.Font = new System.Drawing.Font("宋体", 9F);
                this.remoteTabPage.Text = "远程";
                TabControl1.TabPages.Add(this.remoteTabPage);
                // An existing control is reused only if one outlived its tab. Otherwise a new one
                // is built with its event handlers attached.
                if (this.remoteHelpControl == null)
                {
                    // The third argument is true on the answering side (isSelf false) and false on
                    // the requesting side.
                    this.remoteHelpControl = new Controls.RemoteHelpControlV1(Global.P2PServerIP, Global.P2PServerPort, !isSelf);
                    //传递计算机id和屏幕信息后，发送远程协助请求。
                    this.remoteHelpControl.ServerRegistered += delegate(object s, P.RemoteHelp e)
                    {
                        // Forwards the control's own element unchanged. The peer's SetRemoteHelp
                        // reads RemoteHostID, ScreenWidth and ScreenHeight from a systemRequest
                        // element.
                        OnCreateMsgAfter(e);
                    };
                    //当退出远程协助的时候
                    this.remoteHelpControl.Cancel += delegate(object s, P.RemoteHelp e)
                    {
                        // Teardown finishes before the element is forwarded, so the form is back
                        // to idle when subscribers see it. SetTabControlWidth is not called
                        // because remote help never widened the window.
                        this.remoteTabPage.Controls.Remove(remoteHelpControl);
                        this.remoteHelpControl.Dispose();
                        this.remoteHelpControl = null;
                        TabControl1.TabPages.Remove(this.remoteTabPage);
                        this.remoteTabPage.Dispose();
                        this.remoteTabPage = null;
                        tButRemoteHelp.Enabled = true;
                        OnCreateMsgAfter(e);
                    };
                }
                // Placed after the inner if, so it runs for a reused control as well as a new one.
                this.remoteTabPage.Controls.Add(remoteHelpControl);
                this.remoteHelpControl.Dock = DockStyle.Fill;
                this.TabControl1.SelectTab(this.remoteTabPage);
                //如果是发起端则发送远程协助请求
                if (isSelf == true)
                {
                    // Only the requester sends request. The answering side waits for the control's
                    // ServerRegistered to announce itself.
                    P.RemoteHelp msg = new P.RemoteHelp(Daldanix.Enum.OprationType.request);
                    OnCreateMsgAfter(msg);
                }
            }
        }

        /// <summary>
        /// 设置暂程协助的状态
        /// </summary>
        public void SetRemoteHelp(P.RemoteHelp msg)
        {
            //当收到对方请求远程栏目的时候
            if (msg.OprType == Daldanix.Enum.OprationType.request)
            {
                // Disabled before the tab is added so the local user cannot send a request of
                // their own while answering this one.
                tButRemoteHelp.Enabled = false;
                AddRemoteHelpTabPage(false);
            }
            //收到响应建议的时候
            else if (msg.OprType == Daldanix.Enum.OprationType.systemRequest)
            {
                // Ignored if no remote help control is open.
                if (remoteHelpControl != null)
                    remoteHelpControl.setRemoteHostIDandScreen("用户" + this.UserName + "(" + this.UserID + ")的桌面", msg.RemoteHostID, msg.ScreenWidth, msg.ScreenHeight);
            }
            //接受退出远程协助的时候
            else if (msg.OprType == Daldanix.Enum.OprationType.exit)
            {
                // Tolerates a missing tab, as for an exit that arrives after the session was
                // already closed locally. The button is re-enabled either way.
                if (this.remoteTabPage != null)
                {
                    if (this.remoteHelpControl != null)
                    {
                        this.remoteTabPage.Controls.Remove(this.remoteTabPage);
                        // Called here but not in the local Cancel handler, which is raised by the
                        // control itself.
                        this.remoteHelpControl.CancelRemoteHelp();
                        this.remoteHelpControl.Dispose();
                        this.remoteHelpControl = null;
                    }
                    TabControl1.TabPages.Remove(this.remoteTabPage);
                    this.remoteTabPage.Dispose();
                    this.remoteTabPage = null;
                }
                // Re-enabled even when no session existed, so the button cannot stay disabled
                // after the peer ends things.
                tButRemoteHelp.Enabled = true;
            }
        }

        /// <summary>
        /// 添加视频通话
        /// </summary>
        private void AddVideoTabPage(bool isSelf)
        {
            //最多能开一个视频
            if (this.VideoTabPage == null)
            {
                // Same shape as AddRemoteHelpTabPage, except the Cancel handler and the tail of
                // the method also resize the window.
                this.VideoTabPage = new TabPageEx();
                this.VideoTabPage.Font = new System.Drawing.Font("宋体", 9F);
                this.VideoTabPage.Text = "视频";
                TabControl1.TabPages.Add(this.VideoTabPage);
                if (this.videoControl == null)
                {
                    // As with remote help, the last argument is true on the answering side.
                    this.videoControl = new Controls.videoControlV1(Global.P2PServerIP, Global.P2PServerPort, !isSelf);
                    this.videoControl.ServerRegistered += delegate(object s, P.AVMsg e)
                    {
                        // The peer's SetAVControl systemRequest branch passes this element's
                        // RemoteHostID to its own video control.
                        OnCreateMsgAfter(e);
                    };
                    this.videoControl.Cancel += delegate(object s, P.AVMsg e)
                        {
                            this.VideoTabPage.Controls.Remove(videoControl);
                            this.videoControl.Dispose();
                            this.videoControl = null;
                            TabControl1.TabPages.Remove(this.VideoTabPage);
                            this.VideoTabPage.Dispose();
                            this.VideoTabPage = null;
                            tButVoide.Enabled = true;
                            // Must follow nulling videoControl, since GetFileAVControlVisible
                            // tests that field. With no files open the form shrinks from 698 to
                            // 548.
                            SetTabControlWidth();
                            OnCreateMsgAfter(e);
                        };
                    
                }
                // Placed after the inner if, so a reused control is attached too.
                this.VideoTabPage.Controls.Add(videoControl);
                this.videoControl.Dock = DockStyle.Fill;
                this.TabControl1.SelectTab(this.VideoTabPage);
                //如果是发起端则发送视频请求
                if (isSelf == true)
                {
                    // Only the requester sends request. The peer's SetAVControl disables its
                    // button and opens the answering tab.
                    P.AVMsg msg = new P.AVMsg(Daldanix.Enum.OprationType.request);
                    OnCreateMsgAfter(msg);
                }
            }
            // Called on every path, including when the tab already exists. The isChangeSize flag
            // keeps repeated calls from widening the window twice.
            SetTabControlWidth();
        }

        /// <summary>
        /// 处理视频协助
        /// </summary>
        public void SetAVControl(P.AVMsg msg)
        {
            //当收到对方请求远程栏目的时候
            if (msg.OprType == Daldanix.Enum.OprationType.request)
            {
                // Same pattern as SetRemoteHelp: the button is disabled first, then the receiving
                // side's tab is opened.
                tButVoide.Enabled = false;
                // Passing false builds the answering control and sends no request back.
                AddVideoTabPage(false);
            }
            //收到响应建议的时候
            else if (msg.OprType == Daldanix.Enum.OprationType.systemRequest)
            {
                // RemoteHostID from the peer's ServerRegistered message is handed to the video
                // control's NAT introduction. The message is ignored if no video is open.
                if (this.videoControl != null)
                    this.videoControl.RequestNATIntroduction(msg.RemoteHostID);
            }
            //接受退出远程协助的时候
            else if (msg.OprType == Daldanix.Enum.OprationType.exit)
            {
                // Tolerates an exit with no video tab, as when the session was already closed
                // locally.
                if (this.VideoTabPage != null)
                {
                    if (this.videoControl != null)
                    {
                        // The control is detached from its tab before being stopped and disposed,
                        // then the tab is removed from TabControl1.
                        this.VideoTabPage.Controls.Remove(this.videoControl);
                        this.videoControl.CancelVideo();
                        this.videoControl.Dispose();
                        this.videoControl = null;
                    }
                    TabControl1.TabPages.Remove(this.VideoTabPage);
                    this.VideoTabPage.Dispose();
                    this.VideoTabPage = null;
                }
                // Re-enabled and resized even when no video existed. With isChangeSize false and
                // nothing open, SetTabControlWidth does nothing.
                tButVoide.Enabled = true;
                SetTabControlWidth();
            }
        }
        #endregion
        #region "退出前的资源释放清理处理"
        /// <summary>
        /// 获取是否退出了Tab控件
        /// </summary>
        /// <returns></returns>
        private bool GetFileAVControlVisible()
        {
            // Remote help is deliberately not counted, so only file transfers and video widen the
            // window.
            if (this.NewFileFLP != null) //文件列表不为空则为true
                return true;
            else if (this.videoControl != null) //视频不为空则为true
                return true;
            // False when only remote help is open or nothing is, which lets SetTabControlWidth
            // shrink the window.
            return false;
        }

        /// <summary>
        /// 设置TAbpage的宽度，是否显示
        /// </summary>
        private void SetTabControlWidth()
        {
            // Extra width in pixels, added to the form and panelRight together so the chat panel
            // keeps its size. For example, 548 → 698 for the form and 173 → 323 for panelRight,
            // reversed when neither files nor video remain. isChangeSize makes both directions
            // happen at most once, whatever the number of calls.
            int width = 150;
            if (!this.isChangeSize && GetFileAVControlVisible()) //当视频或者文件存在的时候，并且还没有改变大小的时候改变大小
            {
                // The form and panelRight grow by the same amount, so the new pixels go to the
                // right panel.
                this.Width = this.Width + width;
                this.panelRight.Width = this.panelRight.Width + width;
                this.isChangeSize = true;
            }
            else if (this.isChangeSize && GetFileAVControlVisible() == false) //当视频或者文件控件都不存在的时候
            {
                // Subtracts from the current width, not a saved value, so a manual resize in
                // between is kept. For example, 800 grows to 950 and returns to 800.
                this.Width = this.Width - width;
                this.panelRight.Width = this.panelRight.Width - width;
                this.isChangeSize = false;
            }
        }
        #endregion
        #endregion
        #endregion

        #region "designer无法格式化的代码"
        #region "构造"
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. Sessions are stopped and the peer is
            // told in FormTalkUser_FormClosing, which runs before disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the form's child controls, including any session tabs still
            // attached.
            base.Dispose(disposing);
        }
        #endregion
        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTalkUser));
            this.panelRight = new System.Windows.Forms.Panel();
            this.TabControl1 = new IMLibrary.Controls.KRBTabControl.KRBTabControl();
            this.ToolStrip1 = new IMLibrary.Controls.Win8form.SharpToolStrip();
            this.tButSendFiles = new System.Windows.Forms.ToolStripButton();
            this.tButAudio = new System.Windows.Forms.ToolStripButton();
            this.tButVoide = new System.Windows.Forms.ToolStripButton();
            this.tButRemoteHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelMessage1 = new DaldaNix.Controls.PanelMessage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ButClose = new IMLibrary.Controls.GlassButton();
            this.ButSend = new IMLibrary.Controls.GlassButton();
            this.panelRight.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelRight
            // 
            this.panelRight.BackColor = System.Drawing.Color.Snow;
            this.panelRight.Controls.Add(this.TabControl1);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(374, 64);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(173, 385);
            this.panelRight.TabIndex = 0;
            // 
            // TabControl1
            // 
            this.TabControl1.AllowDrop = true;
            this.TabControl1.BackgroundHatcher.HatchType = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
            this.TabControl1.BorderColor = System.Drawing.Color.Transparent;
            this.TabControl1.BorderStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.ControlBorderStyle.HandledMouse;
            this.TabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl1.IsCaptionVisible = false;
            this.TabControl1.IsDrawHeader = false;
            this.TabControl1.IsShowCloseButton = false;
            this.TabControl1.IsShowScroller = false;
            this.TabControl1.ItemSize = new System.Drawing.Size(0, 26);
            this.TabControl1.Location = new System.Drawing.Point(0, 0);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.Size = new System.Drawing.Size(173, 385);
            this.TabControl1.TabBorderColor = System.Drawing.Color.LightGreen;
            this.TabControl1.TabGradient.ColorEnd = System.Drawing.Color.WhiteSmoke;
            this.TabControl1.TabGradient.ColorStart = System.Drawing.Color.WhiteSmoke;
            this.TabControl1.TabGradient.TabPageSelectedTextColor = System.Drawing.Color.DimGray;
            this.TabControl1.TabGradient.TabPageTextColor = System.Drawing.Color.DimGray;
            this.TabControl1.TabHOffset = 5;
            this.TabControl1.TabIndex = 11;
            this.TabControl1.TabPageCloseIconColor = System.Drawing.Color.SlateBlue;
            this.TabControl1.UpDownStyle = IMLibrary.Controls.KRBTabControl.KRBTabControl.UpDown32Style.HandledMouse;
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.ToolStrip1.ClickedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ToolStrip1.ClickedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolStrip1.FormBackColor = System.Drawing.Color.SeaShell;
            this.ToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tButSendFiles,
            this.tButAudio,
            this.tButVoide,
            this.tButRemoteHelp,
            this.toolStripButton6});
            this.ToolStrip1.Location = new System.Drawing.Point(4, 4);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.SelectedBackColor = System.Drawing.Color.Cyan;
            this.ToolStrip1.SelectedBorderColor = System.Drawing.Color.Red;
            this.ToolStrip1.Size = new System.Drawing.Size(115, 31);
            this.ToolStrip1.TabIndex = 15;
            this.ToolStrip1.Text = "sharpToolStrip1";
            // 
            // tButSendFiles
            // 
            this.tButSendFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButSendFiles.Image = ((System.Drawing.Image)(resources.GetObject("tButSendFiles.Image")));
            this.tButSendFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButSendFiles.Name = "tButSendFiles";
            this.tButSendFiles.Size = new System.Drawing.Size(28, 28);
            this.tButSendFiles.Text = "发送文件 ";
            // 
            // tButAudio
            // 
            this.tButAudio.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButAudio.Image = ((System.Drawing.Image)(resources.GetObject("tButAudio.Image")));
            this.tButAudio.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButAudio.Name = "tButAudio";
            this.tButAudio.Size = new System.Drawing.Size(28, 28);
            this.tButAudio.Text = "音频对话";
            // 
            // tButVoide
            // 
            this.tButVoide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButVoide.Image = ((System.Drawing.Image)(resources.GetObject("tButVoide.Image")));
            this.tButVoide.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButVoide.Name = "tButVoide";
            this.tButVoide.Size = new System.Drawing.Size(28, 28);
            this.tButVoide.Text = "视频对话";
            // 
            // tButRemoteHelp
            // 
            this.tButRemoteHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tButRemoteHelp.Image = ((System.Drawing.Image)(resources.GetObject("tButRemoteHelp.Image")));
            this.tButRemoteHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tButRemoteHelp.Name = "tButRemoteHelp";
            this.tButRemoteHelp.Size = new System.Drawing.Size(28, 28);
            this.tButRemoteHelp.Text = "远程协助";
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton6.Text = "视频对话";
            this.toolStripButton6.Visible = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.ToolStrip1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(1, 26);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(546, 38);
            this.panel3.TabIndex = 16;
            // 
            // panelCenter
            // 
            this.panelCenter.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelCenter.Location = new System.Drawing.Point(373, 64);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(1, 385);
            this.panelCenter.TabIndex = 18;
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.panelMessage1);
            this.panelLeft.Controls.Add(this.panel2);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeft.Location = new System.Drawing.Point(1, 64);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(372, 385);
            this.panelLeft.TabIndex = 19;
            // 
            // panelMessage1
            // 
            this.panelMessage1.BackColor = System.Drawing.Color.Transparent;
            this.panelMessage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMessage1.Location = new System.Drawing.Point(0, 0);
            this.panelMessage1.Name = "panelMessage1";
            this.panelMessage1.Size = new System.Drawing.Size(372, 354);
            this.panelMessage1.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ButClose);
            this.panel2.Controls.Add(this.ButSend);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 354);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(372, 31);
            this.panel2.TabIndex = 4;
            // 
            // ButClose
            // 
            this.ButClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButClose.BackColor = System.Drawing.Color.Tan;
            this.ButClose.ForeColor = System.Drawing.Color.DimGray;
            this.ButClose.Location = new System.Drawing.Point(223, 2);
            this.ButClose.Name = "ButClose";
            this.ButClose.Size = new System.Drawing.Size(70, 28);
            this.ButClose.TabIndex = 1;
            this.ButClose.Text = "关闭(&C)";
            // 
            // ButSend
            // 
            this.ButSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButSend.BackColor = System.Drawing.Color.Tan;
            this.ButSend.ForeColor = System.Drawing.Color.DimGray;
            this.ButSend.Location = new System.Drawing.Point(300, 2);
            this.ButSend.Name = "ButSend";
            this.ButSend.Size = new System.Drawing.Size(70, 28);
            this.ButSend.TabIndex = 0;
            this.ButSend.Text = "发送(&S)";
            // 
            // FormTalkUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ClientSize = new System.Drawing.Size(548, 450);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panel3);
            this.ForeColor = System.Drawing.Color.DimGray;
            this.MinimumSize = new System.Drawing.Size(548, 450);
            this.Name = "FormTalkUser";
            this.Padding = new System.Windows.Forms.Padding(1, 26, 1, 1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "与张三(10000001)聊天";
            this.panelRight.ResumeLayout(false);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelLeft.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Signature of CreateMsgAfter: Msg is the protocol element to send to the peer.
        /// </summary>
        public delegate void CreateMsgEventHandler(object sender, P.Element Msg);
    }
}
