/*
 * Checks the pages that share the site master. About and Contact must render in it with the
 * navigation links and the style bundle, and a postback must fail once the anti-XSRF cookie from
 * its first Get is gone. A mobile user agent must get the mobile master instead.
 */
using System.Net;
using Xunit;

namespace PirateSample.Tests
{
    [Collection("site")]
    public class SiteTests
    {
        [Theory]
        [InlineData("About.aspx", "<h2>About</h2>")]
        [InlineData("Contact.aspx", "<h2>Contact</h2>")]
        public void PlainPagesRenderInTheSiteMasterWithLinks(string page, string heading)
        {
            var html = new Browser().Get(page);

            Assert.Contains(heading, html);
            Assert.Contains("id=\"ctl00_MainUpdate\"", html);
            Assert.Contains("<a href=\"Default.aspx\">Home</a> <a href=\"About.aspx\">About</a> <a href=\"Contact.aspx\">Contact</a>", html);
        }

        [Fact]
        public void SiteMasterRendersTheStyleBundle()
        {
            // The bundle's file ~/Content/Site.css is made absolute, and each file gets one link.
            Assert.Contains("<link href=\"/Content/Site.css\" rel=\"stylesheet\"/>", new Browser().Get("About.aspx"));
        }

        [Fact]
        public void PostbackIsRefusedWithoutTheAntiXsrfCookieOfItsFirstGet()
        {
            var browser = new Browser();
            browser.Get("About.aspx");

            // A post with only the page's hidden fields succeeds while the cookie is present;
            // expiring it drops it from the container, so the next post fails the token check.
            Assert.Equal(HttpStatusCode.OK, browser.Post().StatusCode);
            browser.Cookies.GetCookies(new System.Uri(Site.Url))["__AntiXsrfToken"].Expired = true;
            Assert.Equal(HttpStatusCode.InternalServerError, browser.Post().StatusCode);
            Assert.Contains("Validation of Anti-XSRF token failed.", browser.Page);
        }

        [Fact]
        public void MobileBrowsersGetAboutInTheMobileMaster()
        {
            // Only the user agent differs between the two requests, so the change of master comes
            // from it alone.
            var mobile = new Browser("BlackBerry9700/5.0.0.351 Profile/MIDP-2.1 Configuration/CLDC-1.1 VendorID/123").Get("About.aspx");
            var desktop = new Browser().Get("About.aspx");

            Assert.Contains("<title>Pirate Sample (mobile)</title>", mobile);
            Assert.Contains("id=\"ctl00_form1\"", mobile);
            Assert.DoesNotContain("ctl00_MainUpdate", mobile);
            Assert.Contains("ctl00_MainUpdate", desktop);
            Assert.DoesNotContain("(mobile)", desktop);
        }
    }
}
