/*
 * Drives the running download service through the add-in's client. Each test places a video as a
 * folder of files under the run folder, where the YouTube server the service calls reads them,
 * then checks formats, shared folders, saved files or faults. Downloads finish on the service's
 * worker thread, so Download and the page tests poll with WaitFor until the status or the file
 * appears. The tests use distinct video ids and titles, since the service's status list keeps
 * every item queued and statuses are found by title.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Lorvibex.Whs.YouTubeDownloader.AddIn;
using Lorvibex.Whs.YouTubeDownloader.AddIn.CommSrv;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Calls the running service the way the add-in does, through CommSrvHelper.GetClient(). The
    /// run folder (YTD_RUN) holds the YouTube stand-in's videos and the shared folders' root.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Null when YTD_RUN is unset, and then every Path.Combine with it throws.
        /// </summary>
        internal static readonly string Run = Environment.GetEnvironmentVariable("YTD_RUN");

        /// <summary>
        /// Places a video with two formats (itag 18, mp4, holding the given bytes; itag 43, webm)
        /// in the YouTube stand-in's folder and returns its URL.
        /// </summary>
        internal static string PlaceVideo(string id, string title, byte[] mp4)
        {
            // The video id is the folder name; files named ITAG.QUALITY.EXTENSION become itag,
            // quality and type video/EXTENSION in the server's answer.
            string folder = Path.Combine(Run, "videos", id);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "title.txt"), title);
            File.WriteAllBytes(Path.Combine(folder, "18.medium.mp4"), mp4);
            File.WriteAllBytes(Path.Combine(folder, "43.small.webm"), new byte[10]);
            // Only the v parameter matters to the service; this host is never contacted.
            return "http://www.youtube.com/watch?v=" + id;
        }

        internal static T WaitFor<T>(Func<T> probe) where T : class
        {
            // 60 tries, 500 ms apart: the wait gives up after about 30 seconds.
            for (int i = 0; i < 60; i++)
            {
                T value = probe();
                // A null result means not yet; any non-null value ends the wait and is returned.
                if (value != null)
                {
                    return value;
                }
                Thread.Sleep(500);
            }
            throw new TimeoutException();
        }

        internal static DownloadItemStatus Download(string url, byte format, string title)
        {
            using (var client = CommSrvHelper.GetClient())
            {
                // The Videos folder's id comes from the service, so it is looked up by name.
                FolderData videos = client.GetSharedMediaFolders().Single(f => f.Name == "Videos");
                client.DownloadFile(url, videos.FolderId, format);
                // The title picks out the item, and only a finished one ends the wait.
                return WaitFor(() => client.GetItemStatuses().FirstOrDefault(s => s.Title == title && s.PercentDownloaded == 100));
            }
        }

        [Fact]
        public void GetFormatsListsEachStreamOfTheVideo()
        {
            using (var client = CommSrvHelper.GetClient())
            {
                YouTubeVideoInfo info = client.GetFormats(PlaceVideo("formats", "Two formats", new byte[10]));
                Assert.Equal("Two formats", info.Title);
                // The order 18, then 43, follows the sorted file names in the video's folder.
                Assert.Equal(new byte[] { 18, 43 }, info.Formats.Select(f => f.Code));
                Assert.Equal(new[] { "medium (video/mp4)", "small (video/webm)" }, info.Formats.Select(f => f.Title));
            }
        }

        [Fact]
        public void GetSharedMediaFoldersListsTheSubfoldersOfTheRoot()
        {
            using (var client = CommSrvHelper.GetClient())
            {
                FolderData[] folders = client.GetSharedMediaFolders();
                Assert.Equal(new[] { "Music", "Videos" }, folders.Select(f => f.Name));
                // Ids are made from folder names, so two folders must give two different ids.
                Assert.NotEqual(folders[0].FolderId, folders[1].FolderId);
            }
        }

        [Fact]
        public void DownloadFileSavesTheChosenFormatInTheChosenFolder()
        {
            // 300000 bytes cycling through 0 to 255, more than one 65536-byte buffer, so the
            // worker's loop reads several times and the byte order gets checked.
            byte[] video = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray();
            DownloadItemStatus status = Download(PlaceVideo("download", "Queued clip", video), 18, "Queued clip");
            Assert.Equal(video.Length, status.DownloadSize);
            Assert.Equal(video.Length, status.Downloaded);
            // The file name is the title plus mp4, taken from type video/mp4.
            Assert.Equal(video, File.ReadAllBytes(Path.Combine(Run, "shares", "Videos", "Queued clip.mp4")));
        }

        [Fact]
        public void RequestsTheServiceCannotServeEndInFaults()
        {
            string url = PlaceVideo("faults", "Faults", new byte[10]);
            using (var client = CommSrvHelper.GetClient())
            {
                Guid music = client.GetSharedMediaFolders().Single(f => f.Name == "Music").FolderId;
                // A URL without a v parameter is rejected before any request goes out.
                Assert.Contains("names no video", Assert.ThrowsAny<FaultException>(() => client.GetFormats("http://www.youtube.com/watch")).Message);
                // The server's failure reason arrives unchanged as the fault message.
                Assert.Equal("This video is unavailable.", Assert.ThrowsAny<FaultException>(() => client.GetFormats("http://www.youtube.com/watch?v=missing")).Message);
                // An unknown folder id and an itag the video lacks (22) both end in the same
                // fault.
                Assert.ThrowsAny<FaultException>(() => client.DownloadFile(url, Guid.NewGuid(), 18));
                Assert.ThrowsAny<FaultException>(() => client.DownloadFile(url, music, 22));
            }
        }
    }
}
