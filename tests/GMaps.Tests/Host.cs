/*
 * Starts the test web site once for the whole run, waits until it answers and stops it at the end,
 * and gives the tests static helpers to fetch, post, post back and read failing pages. xUnit
 * creates one Host through the "host" collection fixture and disposes it after every test in that
 * collection has run. Each helper uses a new WebClient with UTF-8 and no proxy.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Serves tests/site through serve.sh (fastcgi-mono-server4 behind nginx) for the whole run.
/// </summary>
public class Host : IDisposable
{
    public const int Port = 8181;
    readonly Process serve;

    public Host()
    {
        // The start script is looked for from the test binaries' directory upward; if it is never
        // found, GetDirectoryName ends in null and Path.Combine throws.
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "serve.sh")))
            root = Path.GetDirectoryName(root);
        serve = Process.Start(new ProcessStartInfo("bash", $"serve.sh tests/site {Port}") { WorkingDirectory = root, UseShellExecute = false });
        // Polls up to 240 times, half a second apart, for the page that has no key; a 500 counts
        // as started, since that page is expected to fail that way, as MapTests checks.
        for (int i = 0; i < 240; i++)
        {
            try { Get("/nokey/Map.aspx"); return; }
            catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.InternalServerError) { return; }
            catch (WebException) { System.Threading.Thread.Sleep(500); }
        }
        throw new TimeoutException("the test host did not start");
    }

    public void Dispose()
    {
        // kill sends SIGTERM to the script's process, which is then given up to ten seconds to
        // exit.
        Process.Start("kill", "-TERM " + serve.Id).WaitForExit();
        serve.WaitForExit(10000);
    }

    static WebClient Client() => new WebClient { Encoding = Encoding.UTF8, Proxy = null };

    /// <summary>
    /// DownloadString throws a WebException on an error status, which Fail and the constructor rely
    /// on.
    /// </summary>
    public static string Get(string path) => Client().DownloadString($"http://127.0.0.1:{Port}{path}");

    public static string Post(string path, NameValueCollection form, params (string, string)[] headers)
    {
        var client = Client();
        foreach (var (name, value) in headers)
            client.Headers[name] = value;
        return Encoding.UTF8.GetString(client.UploadValues($"http://127.0.0.1:{Port}{path}", form));
    }

    /// <summary>Gets the page, then posts it back with its hidden fields and the given ones.</summary>
    public static string PostBack(string path, NameValueCollection fields, params (string, string)[] headers)
    {
        var form = new NameValueCollection();
        // Only hidden inputs named with two underscores and upper-case letters, such as
        // __VIEWSTATE, are copied, HTML-decoded; the given fields come after and replace any with
        // the same name.
        foreach (Match m in Regex.Matches(Get(path), "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (string key in fields)
            form[key] = fields[key];
        return Post(path, form, headers);
    }

    /// <summary>The scripts that the page includes through WebResource.axd, one after another.</summary>
    public static string Scripts(string html)
    {
        var all = new StringBuilder();
        // Each src is HTML-decoded before it is fetched, because the query's ampersands appear in
        // the markup as &amp;.
        foreach (Match m in Regex.Matches(html, "<script src=\"(/WebResource.axd[^\"]*)\""))
            all.Append(Get(WebUtility.HtmlDecode(m.Groups[1].Value)));
        return all.ToString();
    }

    /// <summary>The status and body of a request that fails.</summary>
    public static (HttpStatusCode, string) Fail(string path)
    {
        // A request that succeeds reaches the throw below and fails the test; a failure without a
        // response is not caught.
        try { Get(path); }
        catch (WebException e) when (e.Response is HttpWebResponse r)
        {
            using (var reader = new StreamReader(r.GetResponseStream())) return (r.StatusCode, reader.ReadToEnd());
        }
        throw new Xunit.Sdk.XunitException(path + " did not fail");
    }
}

/// <summary>
/// Binds the name used by [Collection("host")] to one shared Host.
/// </summary>
[CollectionDefinition("host")]
public class HostCollection : ICollectionFixture<Host> { }
