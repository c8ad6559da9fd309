using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs pages in-process under Mono, in the example site's cultures (es-ES, Spanish UI): an ASP.NET
/// application rooted in a temporary folder, one session across the requests of one host, GET
/// requests and form posts that carry the hidden fields of the page last served.
/// </summary>
internal sealed class WebHost
{
    public static readonly string AppFolder = Path.Combine(Path.GetTempPath(), "visualevolution-tests-" + Guid.NewGuid().ToString("N"));

    static WebHost()
    {
        Directory.CreateDirectory(AppFolder);
        AppDomain.CurrentDomain.SetData(".appPath", AppFolder + "/");
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        AppDomain.CurrentDomain.SetData(".appId", "tests");
        AppDomain.CurrentDomain.SetData(".hostingVirtualPath", "/");
        AppDomain.CurrentDomain.SetData(".hostingInstallDir", "/usr/lib/mono/4.5");

        // Mono reads no web.config for an application that is not hosted, so the connection strings
        // that the code asks for by name are added in memory; the tests point the stand-in store at
        // its folder through FileStore.Folder.
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
        ConnectionStringSettingsCollection connectionStrings = ConfigurationManager.ConnectionStrings;
        typeof(ConfigurationElement).GetField("readOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(connectionStrings, false);
        foreach (string name in new[] { "EvolutionDb_", "EvolutionDbDoc_", "ECMConnectionString", "3ipvWr1JI0a9auDRWUfYrg", "IB0zdS-V50qLQ7KOXW5wLQ" })
            connectionStrings.Add(new ConnectionStringSettings(name, "Data Source=~/App_Data"));
        HttpContext.Current = null;
    }

    private readonly SessionStateItemCollection sessionItems = new SessionStateItemCollection();

    public HttpContext Context { get; private set; }

    public string Html { get; private set; }

    /// <summary>The browser's User-Agent header on the requests that follow; none when null.</summary>
    public string UserAgent { get; set; }

    /// <summary>Serves a page whose form holds the controls that <paramref name="build"/> adds.</summary>
    public string Get(Action<Page, Control> build, string query = "")
    {
        return Run(build, query, null);
    }

    /// <summary>Posts the last page back with its hidden fields and the given name=value pairs (which win).</summary>
    public string Post(Action<Page, Control> build, params string[] fields)
    {
        var form = new StringBuilder();
        foreach (Match m in Regex.Matches(Html ?? "", "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            if (Array.TrueForAll(fields, f => !f.StartsWith(m.Groups[1].Value + "=")))
                form.Append(m.Groups[1].Value).Append('=').Append(HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value))).Append('&');
        foreach (string f in fields)
        {
            int eq = f.IndexOf('=');
            form.Append(HttpUtility.UrlEncode(f.Substring(0, eq))).Append('=').Append(HttpUtility.UrlEncode(f.Substring(eq + 1))).Append('&');
        }
        return Run(build, "", form.ToString());
    }

    private string Run(Action<Page, Control> build, string query, string form)
    {
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("es");
        Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
        var output = new StringWriter();
        Context = new HttpContext(new Request("Default.aspx", query, output, form) { UserAgent = UserAgent });
        HttpContext.Current = Context;
        SessionStateUtility.AddHttpSessionStateToContext(Context, new HttpSessionStateContainer("tests", sessionItems,
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        var page = new HostPage(build);
        Context.Handler = page;
        page.ProcessRequest(Context);
        Context.Response.Flush();
        return Html = output.ToString();
    }

    private sealed class HostPage : Page
    {
        private readonly Action<Page, Control> build;

        public HostPage(Action<Page, Control> build)
        {
            this.build = build;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            var form = new HtmlForm { ID = "form1" };
            Controls.Add(form);
            build(this, form);
        }
    }

    private sealed class Request : SimpleWorkerRequest
    {
        private readonly byte[] body;

        public string UserAgent;

        public Request(string page, string query, TextWriter output, string form) : base(page, query, output)
        {
            body = form == null ? null : Encoding.UTF8.GetBytes(form);
        }

        public override string GetHttpVerbName()
        {
            return body == null ? "GET" : "POST";
        }

        public override string GetKnownRequestHeader(int index)
        {
            if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded";
            if (body != null && index == HeaderContentLength) return body.Length.ToString();
            if (index == HeaderUserAgent) return UserAgent;
            return base.GetKnownRequestHeader(index);
        }

        public override byte[] GetPreloadedEntityBody()
        {
            return body;
        }

        public override bool IsEntireEntityBodyIsPreloaded()
        {
            return true;
        }
    }
}
