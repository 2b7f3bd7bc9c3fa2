/*
 * Starts the whole site for the tests and gives each test a small client for it. Site runs the
 * start script once for the "site" collection, polls until both the site and the Pirate service
 * answer, and kills the script when the collection ends. Browser keeps cookies and the last page,
 * so each Post replays that page's hidden fields as a WebForms postback needs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace PirateSample.Tests
{
    /// <summary>
    /// Runs the start script, as a user starts the site, and stops it by its id when the tests end.
    /// </summary>
    public class Site : IDisposable
    {
        public const string Url = "http://127.0.0.1:8080/";

        private readonly Process start;

        public Site()
        {
            var root = AppContext.BaseDirectory;
            // Walks up from the test output folder to the first folder that holds the start
            // script.
            while (!File.Exists(Path.Combine(root, "start")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            start = Process.Start("bash", Path.Combine(root, "start"));
            // Polls once a second for up to 300 tries, about five minutes, and stops early if the
            // script exits; a refused connection counts as not ready yet.
            for (var tries = 0; tries < 300 && !start.HasExited; tries++)
            {
                // 11 is the smallest pile for two pirates: the nights take it 11, 5, 2, and 2
                // splits evenly in the morning.
                try
                {
                    // the site and the Pirate web service replacement both answer
                    if (new Browser().Get("About.aspx").Contains("<h2>About")
                        && new Browser().Get("http://127.0.0.1:5080/api/Pirate/2") == "11") return;
                }
                catch (HttpRequestException) { }
                Thread.Sleep(1000);
            }
            throw new TimeoutException("the site did not start");
        }

        public void Dispose()
        {
            // kill with no signal sends SIGTERM to the script's process, then the script itself is
            // awaited.
            Process.Start("kill", start.Id.ToString()).WaitForExit();
            start.WaitForExit();
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>
    /// One visitor: keeps its cookies and posts the page it has back with the hidden fields it holds.
    /// </summary>
    public class Browser
    {
        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient client;
        private string path;
        public string Page;

        public Browser(string userAgent = "Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0")
        {
            // The handler shares Cookies, so the cookies set by a Get go back with later posts;
            // relative page names resolve against Site.Url, while a full URL reaches another host.
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new Uri(Site.Url) };
            client.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
        }

        public string Get(string page)
        {
            // Remembers the page so that Post sends the form back to the same address.
            path = page;
            return Page = client.GetStringAsync(page).GetAwaiter().GetResult();
        }

        public HttpResponseMessage Post(params (string Name, string Value)[] fields)
        {
            // Collects each hidden input of the last page, matched in the attribute order WebForms
            // renders, and decodes the entity-encoded values.
            var form = Regex.Matches(Page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // Given fields overwrite hidden ones of the same name, so a test can set
            // __EVENTTARGET.
            foreach (var field in fields) form[field.Name] = field.Value;
            // Unlike Get, a failing status does not throw here, so tests can check a 500 response
            // and its page.
            var response = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            Page = response.Content.ReadAsStringAsync().Result;
            return response;
        }
    }
}
