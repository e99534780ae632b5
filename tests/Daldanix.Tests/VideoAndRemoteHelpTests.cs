/*
 * Drives two FormTalkUser windows against a real P2PServer on a free port, with each window's
 * CreateMsgAfter output passed directly to the other's SetAVControl or SetRemoteHelp in place of
 * the round trip through the server. Talk builds this pair and tears it down even when the test
 * fails. Start performs the caller's toolbar click and the callee's accept link. Find, Click and
 * the ClientTests helpers reach private controls and handlers by name.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DaldaNix;
using Daldanix.Server;
using Xunit;
using static Daldanix.Tests.ClientTests;

namespace Daldanix.Tests
{
    /// <summary>
    /// Video calls and remote help between two chat windows whose AVMsg and RemoteHelp messages go
    /// straight to each other (as FormMain hands them on), over P2P with the real P2P server.
    /// </summary>
    public class VideoAndRemoteHelpTests
    {
        [Fact]
        public void AVideoCallAcceptedByTheFriendShowsMovingFramesOnBothSides()
        {
            Talk((caller, callee) =>
            {
                Start(caller, callee, "tButVoide", "videoControl");
                foreach (var f in new[] { caller, callee })
                {
                    var remote = Find<PictureBox>(Field<Control>(f, "videoControl"), "picRemote");
                    Pump(() => remote.Image != null);
                    // The first frame is kept so the next Pump only succeeds once a different
                    // Image object appears, showing that frames keep arriving rather than one
                    // still picture.
                    Image first = remote.Image;
                    Pump(() => remote.Image != first);
                    Assert.NotNull(Find<PictureBox>(Field<Control>(f, "videoControl"), "picLocal").Image);
                }
            });
        }

        [Fact]
        public void TheHelperSeesTheHelpedDesktopAndHisClickMovesTheCursorThere()
        {
            Talk((helped, helper) =>
            {
                var control = Start(helped, helper, "tButRemoteHelp", "remoteHelpControl");
                var screen = Find<PictureBox>(control, "picScreen");
                Pump(() => screen.Image != null);
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                // The desktop image arrives at full primary-screen size; the picture box only
                // shows it smaller.
                Assert.Equal(bounds.Size, screen.Image.Size);

                // The cursor is parked near the top-left corner first, so ending up near the
                // middle can only come from the click.
                Cursor.Position = new Point(bounds.X + 1, bounds.Y + 1);
                var centre = new MouseEventArgs(MouseButtons.Left, 1, screen.Width / 2, screen.Height / 2, 0);
                // The mouse handlers are called directly with a press and release at the picture
                // box's centre.
                Call(control, "picScreen_MouseDown", screen, centre);
                Call(control, "picScreen_MouseUp", screen, centre);
                // the picture shows the desktop smaller: one of its pixels covers this many of the desktop's
                int pixel = bounds.Width / screen.Width + 1;
                // Example with the desktop at the origin: 1920x1080 shown in a 480-wide box gives
                // pixel = 1920/480+1 = 5, so a cursor within 5 px of (960,540) passes.
                Point middle = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                Pump(() => Math.Abs(Cursor.Position.X - middle.X) <= pixel && Math.Abs(Cursor.Position.Y - middle.Y) <= pixel);
            });
        }

        /// <summary>
        /// Cases: the callee cancels a video call; the caller cancels remote help; the caller ends
        /// remote help by closing the whole window.
        /// </summary>
        [Theory]
        [InlineData("tButVoide", "videoControl", "VideoTabPage", false)]
        [InlineData("tButRemoteHelp", "remoteHelpControl", "remoteTabPage", true)]
        [InlineData("tButRemoteHelp", "remoteHelpControl", "remoteTabPage", true, true)]
        public void EitherSideEndingClosesThePanelOnBothSides(string button, string control, string tab, bool callerEnds, bool closesWindow = false)
        {
            Talk((caller, callee) =>
            {
                Start(caller, callee, button, control);
                // Waits until the callee's state label shows the established prefix, so a live
                // session is ended; the two controls name that label differently.
                Pump(() => Find<Label>(Field<Control>(callee, control), control == "videoControl" ? "label1" : "labelState").Text.StartsWith("已建立"));
                if (closesWindow) (callerEnds ? caller : callee).Close();
                else Click(Field<Control>(callerEnds ? caller : callee, control), "linkLabelCancel");
                // A closed window is disposed and skipped; each remaining side must have dropped
                // its control and tab page and re-enabled the toolbar button.
                foreach (var f in new[] { caller, callee }.Where(f => !f.IsDisposed))
                {
                    Assert.Null(Field<Control>(f, control));
                    Assert.Null(Field<Control>(f, tab));
                    Assert.True(Field<ToolStripButton>(f, button).Enabled);
                }
            });
        }

        /// <summary>
        /// Two chat windows joined as FormMain joins them through the server, with the P2P server on a free port.
        /// </summary>
        static void Talk(Action<FormTalkUser, FormTalkUser> test)
        {
            int port = ZeroMQTests.FreePort();
            var server = new P2PServer(port);
            server.Start();
            // Set before the windows are created and shown so both talk through this server.
            Global.P2PServerPort = port;
            var a = new FormTalkUser { UserName = "alice", UserID = 10000 };
            var b = new FormTalkUser { UserName = "bob", UserID = 10001 };
            a.CreateMsgAfter += (s, msg) => Deliver(b, msg);
            b.CreateMsgAfter += (s, msg) => Deliver(a, msg);
            a.Show();
            b.Show();
            try
            {
                test(a, b);
            }
            finally
            {
                // Closing and disposing both windows before stopping the server also runs their
                // teardown while it is still up.
                a.Close();
                b.Close();
                a.Dispose();
                b.Dispose();
                server.Stop();
            }
        }

        static void Deliver(FormTalkUser to, P.Element msg)
        {
            // Messages of any other type are dropped.
            if (msg is P.AVMsg)
                to.SetAVControl((P.AVMsg)msg);
            else if (msg is P.RemoteHelp)
                to.SetRemoteHelp((P.RemoteHelp)msg);
        }

        /// <summary>
        /// The caller presses the toolbar button; the callee, whose panel opened, accepts. Returns the callee's control.
        /// </summary>
        static Control Start(FormTalkUser caller, FormTalkUser callee, string button, string control)
        {
            // The toolbar handler is invoked as if the button were clicked, and the caller's panel
            // must exist straight after.
            Call(caller, "ToolStrip1_ItemClicked", null, new ToolStripItemClickedEventArgs(Field<ToolStripButton>(caller, button)));
            Assert.NotNull(Field<Control>(caller, control));
            Control accepting = Field<Control>(callee, control);
            Click(accepting, "linkLabelRec");
            return accepting;
        }

        static T Find<T>(Control control, string name) where T : Control
        {
            // Single throws when no nested control, or more than one, has that name.
            return (T)control.Controls.Find(name, true).Single();
        }

        static void Click(Control control, string name)
        {
            var link = Find<LinkLabel>(control, name);
            // A link hidden in the control's current state fails the test instead of being
            // clicked.
            Assert.True(link.Visible, name + " not offered");
            // OnLinkClicked is protected, so it is invoked by reflection with the link's first
            // Link to raise LinkClicked.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }
    }
}
