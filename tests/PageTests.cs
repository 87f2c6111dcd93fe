/*
 * Exercises the add-in's Default.aspx and Home.aspx pages with plain HTTP requests and form posts.
 * Each test fetches a page, posts it back carrying the hidden fields of the previous answer, and
 * checks the returned HTML. Videos are placed and downloads are waited for through ServiceTests'
 * helpers. These tests therefore share the running service, the video folder and the shared
 * folders with those tests.
 */
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Uses the add-in's pages over HTTP, as a browser does, through the stand-in web host.
    /// </summary>
    public class PageTests
    {
        /// <summary>
        /// The page host is expected to listen at this address.
        /// </summary>
        private const string Page = "http://127.0.0.1:8080/Default.aspx";

        /// <summary>
        /// Posts the page back with the given fields and the other hidden fields of its last answer.
        /// </summary>
        private static string PostBack(string html, NameValueCollection fields)
        {
            // Matches only hidden inputs whose attributes come in exactly this order, type, name,
            // id, value, with double quotes; any other hidden input is not carried over.
            foreach (Match field in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                // A value the caller supplied wins; otherwise the hidden field's value is
                // HTML-decoded, since the page wrote it escaped.
                fields[field.Groups[1].Value] = fields[field.Groups[1].Value] ?? WebUtility.HtmlDecode(field.Groups[2].Value);
            }
            using (var web = new WebClient())
            {
                return Encoding.UTF8.GetString(web.UploadValues(Page, fields));
            }
        }

        private static string LoadFormats(string url)
        {
            // Fills the URL box and presses the Load formats button, by posting the button's name
            // with its caption as a submitted button does.
            return PostBack(new WebClient().DownloadString(Page), new NameValueCollection { { "videoUrlField", url }, { "loadFormatsCommand", "Load formats" } });
        }

        [Fact]
        public void FirstLoadShowsTheUrlRowAndTheHelp()
        {
            string html = new WebClient().DownloadString(Page);
            Assert.Contains("id=\"videoUrlField\"", html);
            // A first visit shows only the URL step, with no library or format rows yet.
            Assert.DoesNotContain("id=\"libraryRow\"", html);
            Assert.DoesNotContain("id=\"formatRow\"", html);
            Assert.Contains("<h2>Help</h2>", html);
        }

        [Fact]
        public void LoadFormatsListsTheFormatsAndTheLibraries()
        {
            string html = LoadFormats(ServiceTests.PlaceVideo("page-formats", "Page formats", new byte[10]));
            Assert.Matches("<option [^>]*value=\"18\">medium \\(video/mp4\\)</option>", html);
            Assert.Matches("<option [^>]*value=\"43\">small \\(video/webm\\)</option>", html);
            // Libraries appear sorted by name, Music before Videos, since the shared folders are
            // listed in name order.
            Assert.Matches(">Music</option>\\s*<option [^>]*>Videos</option>", html);
        }

        [Fact]
        public void LoadFormatsOfAnEmptyUrlShowsTheErrorAndStaysAtStep1()
        {
            // An empty URL names no video, so the service faults and the page shows an error
            // instead of moving on to the formats.
            string html = LoadFormats(string.Empty);
            Assert.Contains("<span id=\"errorField\">Error: ", html);
            Assert.DoesNotContain("id=\"formatRow\"", html);
        }

        [Fact]
        public void DownloadQueuesTheVideoIntoTheChosenLibrary()
        {
            string url = ServiceTests.PlaceVideo("page-download", "Page download", new byte[10]);
            string html = LoadFormats(url);
            // The library's option value is the folder id, which the test can only learn from the
            // rendered page.
            string videos = Regex.Match(html, "value=\"([^\"]*)\">Videos<").Groups[1].Value;
            // Posts back from the formats answer so its hidden fields carry step 2's state; format
            // 43 is the webm stream, so the file gets .webm.
            html = PostBack(html, new NameValueCollection { { "videoUrlField", url }, { "librariesList", videos }, { "formatsList", "43" }, { "downloadCommand", "Download" } });
            Assert.Contains("Video is queued for download", html);
            Assert.Contains("<div>Page download: ", html);
            Assert.DoesNotContain("id=\"formatRow\"", html);
            string file = Path.Combine(ServiceTests.Run, "shares", "Videos", "Page download.webm");
            // The download runs on the service's worker thread, so the test polls for the file
            // instead of checking at once.
            ServiceTests.WaitFor(() => File.Exists(file) ? file : null);
        }

        [Fact]
        public void TimerAndRefreshShowTheProgressOfEachDownload()
        {
            // Download returns only once the service reports 100%, so both posts below must show
            // the finished line.
            ServiceTests.Download(ServiceTests.PlaceVideo("page-progress", "Page progress", new byte[2000]), 18, "Page progress");
            string html = new WebClient().DownloadString(Page);
            // Posting with __EVENTTARGET set to the timer's id is how a timer tick posts back.
            string ticked = PostBack(html, new NameValueCollection { { "__EVENTTARGET", "progressTimer" } });
            Assert.Contains("<div>Page progress: 100% (2000 of 2000 bytes)</div>", ticked);
            // Posts from the same first answer again, so the refresh button is tested apart from
            // the tick.
            string refreshed = PostBack(html, new NameValueCollection { { "refreshProgressCommand", "Refresh" } });
            Assert.Contains("<div>Page progress: 100% (2000 of 2000 bytes)</div>", refreshed);
        }

        [Fact]
        public void HomePageGadgetListsTheDownloads()
        {
            ServiceTests.Download(ServiceTests.PlaceVideo("gadget", "Gadget clip", new byte[10]), 43, "Gadget clip");
            string html = new WebClient().DownloadString("http://127.0.0.1:8080/Home.aspx");
            // The gadget's line shows only the percent, without the byte counts that Default.aspx
            // adds.
            Assert.Contains("<div>Gadget clip: 100%</div>", html);
            Assert.DoesNotContain("emptyMessageField", html);
        }
    }
}
