using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Daldanix.Tests.FrameBasic
{
    /// <summary>
    /// Requests made in the test process, without a web server: the application root is a temporary
    /// folder, and a page runs its whole life cycle into a string.
    /// </summary>
    static class WebHost
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "daldanix-web-" + System.Diagnostics.Process.GetCurrentProcess().Id) + "/";

        static WebHost()
        {
            Directory.CreateDirectory(Root + "Temp");
            AppDomain.CurrentDomain.SetData(".appPath", Root);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        class Request : SimpleWorkerRequest
        {
            readonly string cookie;

            public Request(string page, string cookie, TextWriter output) : base("/", Root, page, "", output) { this.cookie = cookie; }

            public override string MapPath(string path) { return Root + path.TrimStart('/'); }

            public override string GetKnownRequestHeader(int index) { return index == HeaderCookie ? cookie : base.GetKnownRequestHeader(index); }
        }

        /// <summary>Makes the current request for the page; what it writes goes to output once flushed.</summary>
        public static HttpContext Begin(string page, TextWriter output, string cookie = null)
        {
            return HttpContext.Current = new HttpContext(new Request(page, cookie, output));
        }

        /// <summary>Runs a page whose Load event calls build with the page and its form; returns the HTML.</summary>
        public static string Render(Action<Page, HtmlForm> build)
        {
            var output = new StringWriter();
            var context = Begin("Default.aspx", output);
            var page = new Page();
            var form = new HtmlForm { ID = "form1" };
            page.Controls.Add(form);
            page.Load += delegate { build(page, form); };
            ((IHttpHandler)page).ProcessRequest(context);
            context.Response.Flush();
            return output.ToString();
        }
    }
}
