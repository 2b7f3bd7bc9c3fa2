/*
 * Drives the home page with one Browser per test. A submit posts the pirate count, and a second
 * post that names the timer as event target acts as the timer's tick and fetches the answer. Each
 * test asserts on the markup the server returns. The "site" collection shares one running Site
 * with SiteTests, so the site starts once for both classes.
 */
using Xunit;

namespace PirateSample.Tests
{
    [Collection("site")]
    public class HomeTests
    {
        private const string TextBox = "ctl00$MainContent$NumberPiratesTextBox";
        private const string Loading = "id=\"ctl00_MainContent_LoadingImage\"";
        /// <summary>
        /// Matches the timer's settings as serialized into the page, enabled with a 500 ms
        /// interval; its absence after a rejected submit shows that no lookup was scheduled.
        /// </summary>
        private const string TimerEnabled = "\"enabled\":true,\"interval\":500,\"uniqueID\":\"ctl00$MainContent$LookupValueTimer\"";
        private const string SubmitDisabled = "value=\"Submit\" disabled=\"disabled\"";
        private const string Validation = "Please enter a number of pirates greater than 0.";

        /// <summary>
        /// Gets the page first so Post has its hidden fields and path, then sends the button's name
        /// and value, which is how WebForms tells which button was clicked.
        /// </summary>
        private static Browser Submit(string numberPirates)
        {
            var browser = new Browser();
            browser.Get("Default.aspx");
            browser.Post((TextBox, numberPirates), ("ctl00$MainContent$SubmitButton", "Submit"));
            return browser;
        }

        private static void Tick(Browser browser)
        {
            // Posts only the event target over the last page's hidden fields, so no button click
            // is raised, only the timer's.
            browser.Post(("__EVENTTARGET", "ctl00$MainContent$LookupValueTimer"));
        }

        [Fact]
        public void SubmitShowsLoadingThenTheTickShowsTheMinGoldCoins()
        {
            var browser = Submit("5");
            Assert.Contains(Loading, browser.Page);
            Assert.Contains(TimerEnabled, browser.Page);
            Assert.Contains(SubmitDisabled, browser.Page);

            Tick(browser);
            // 3121 is the smallest pile for five pirates; the Clear test relies on 765 for four.
            Assert.Contains("Min Gold Coins: 3121</span>", browser.Page);
            Assert.DoesNotContain(Loading, browser.Page);
        }

        [Theory]
        [InlineData("abc")]
        [InlineData("0")]
        public void TextThatIsNotAWholeNumberAboveZeroStartsNoLookup(string numberPirates)
        {
            var browser = Submit(numberPirates);

            Assert.Contains(Validation, browser.Page);
            Assert.DoesNotContain(Loading, browser.Page);
            Assert.DoesNotContain(TimerEnabled, browser.Page);
        }

        [Fact]
        public void ClearAfterAResultResetsThePage()
        {
            var browser = Submit("4");
            Tick(browser);
            Assert.Contains("Min Gold Coins: 765</span>", browser.Page);

            // Resends the count along with Clear, as a browser would post the box's contents.
            browser.Post((TextBox, "4"), ("ctl00$MainContent$ClearButton", "Clear"));
            Assert.Contains("<input type=\"text\" name=\"" + TextBox + "\"", browser.Page);
            Assert.Contains("Min Gold Coins: </span>", browser.Page);
            Assert.DoesNotContain(SubmitDisabled, browser.Page);
        }

        [Fact]
        public void NoAnswerFromTheServiceShowsNoResult()
        {
            // With one pirate, pile % 1 is never 1, so the service's search tries no pile and
            // answers Not Found; the page is then expected to show an empty result and no loading
            // image.
            var browser = Submit("1");
            Tick(browser);

            Assert.Contains("Min Gold Coins: </span>", browser.Page);
            Assert.DoesNotContain(Loading, browser.Page);
        }
    }
}
