/*
 * Implements the download service as one long-lived instance. GetFormats and DownloadFile both ask
 * the configured YouTube address for the video's info. DownloadFile then resolves the chosen
 * format and shared folder, records the item in a list and hands it to a blocking queue. A single
 * background thread, started by the constructor, takes items off that queue one at a time and
 * streams each to disk, updating the item's status object in place. GetItemStatuses returns those
 * same status objects from the list, so callers see progress as the worker writes it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using System.Web;
using Microsoft.WindowsServerSolutions.Storage;

namespace Lorvibex.Whs.YouTubeDownloader.CommSrv
{
    /// <summary>
    /// One instance serves every call, so the queue and the statuses live as long as the service.
    /// Mono's WCF sends a thrown FaultException's reason only when exception details are included.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class YouTubeDownloaderCommSrv : IYouTubeDownloaderCommSrv
    {
        /// <summary>
        /// Every item queued so far, in queue order, finished and failed ones included; it is only
        /// added to, always under a lock on itself, and GetItemStatuses reports from it.
        /// </summary>
        private readonly List<DownloadItem> _items = new List<DownloadItem>();
        /// <summary>
        /// Feeds the worker thread: DownloadFile adds to it and DownloadQueuedItems takes from it
        /// in the same order.
        /// </summary>
        private readonly BlockingCollection<DownloadItem> _queue = new BlockingCollection<DownloadItem>();

        public YouTubeDownloaderCommSrv()
        {
            // A background thread, so a download in progress does not keep the process alive once
            // the foreground threads end.
            new Thread(DownloadQueuedItems) { IsBackground = true }.Start();
        }

        public YouTubeVideoInfo GetFormats(string url)
        {
            NameValueCollection[] streams;
            string title = GetVideoInfo(url, out streams);
            // Each stream becomes a format whose code is its itag and whose title joins quality
            // and type; quality medium with type video/mp4 gives "medium (video/mp4)".
            return new YouTubeVideoInfo
            {
                Title = title,
                Formats = streams.Select(s => new YouTubeVideoFormatInfo { Code = byte.Parse(s["itag"]), Title = s["quality"] + " (" + s["type"] + ")" }).ToArray()
            };
        }

        public void DownloadFile(string url, Guid folderId, byte format)
        {
            NameValueCollection[] streams;
            string title = GetVideoInfo(url, out streams);
            // The comparison is on text, so format 18 must match an itag of exactly "18".
            NameValueCollection stream = streams.FirstOrDefault(s => s["itag"] == format.ToString());
            // Folders are looked up by id on every call, so a folder gone since
            // GetSharedMediaFolders was called is not found.
            SharedFolder folder = SharedFolders.GetAll().FirstOrDefault(f => f.Id == folderId);
            if (stream == null || folder == null)
            {
                throw new FaultException("Unknown folder or format");
            }

            // The extension is the subtype of the MIME type: "video/webm; codecs=..." becomes
            // "video/webm", then "webm".
            string extension = stream["type"].Split(';')[0].Split('/').Last();
            // Each invalid file name character becomes an underscore; a title like "Page download"
            // is kept as is and gives "Page download.webm".
            string fileName = string.Join("_", title.Split(Path.GetInvalidFileNameChars())) + "." + extension;
            var item = new DownloadItem { Url = stream["url"], Path = Path.Combine(folder.Path, fileName), Status = new DownloadItemStatus { Title = title } };
            lock (_items)
            {
                _items.Add(item);
            }
            // The item goes into the list before the queue, so its status can be listed before the
            // worker starts on it.
            _queue.Add(item);
        }

        public DownloadItemStatus[] GetItemStatuses()
        {
            lock (_items)
            {
                // Returns the live status objects rather than copies, so each reply carries
                // whatever progress the worker has written by then.
                return _items.Select(i => i.Status).ToArray();
            }
        }

        public FolderData[] GetSharedMediaFolders()
        {
            return SharedFolders.GetAll().Select(f => new FolderData { FolderId = f.Id, Name = f.Name }).ToArray();
        }

        /// <summary>
        /// Asks the YouTube server for the video named by the URL's v parameter; returns its title
        /// and one form-encoded entry (itag, url, type, quality) for each of its streams.
        /// </summary>
        private static string GetVideoInfo(string url, out NameValueCollection[] streams)
        {
            Uri uri;
            // Only an absolute URL with a non-empty v query parameter gives an id: ...watch?v=abc
            // gives "abc", while ...watch gives none and ends in the fault below.
            string id = Uri.TryCreate(url, UriKind.Absolute, out uri) ? HttpUtility.ParseQueryString(uri.Query)["v"] : null;
            if (string.IsNullOrEmpty(id))
            {
                throw new FaultException("The URL names no video: " + url);
            }

            NameValueCollection reply;
            using (var client = new WebClient())
            {
                // The relative path is resolved against the YouTubeBaseAddress setting, so that
                // setting needs a trailing slash for get_video_info to be appended rather than
                // replace its last segment.
                var baseAddress = new Uri(ConfigurationManager.AppSettings["YouTubeBaseAddress"]);
                reply = HttpUtility.ParseQueryString(client.DownloadString(new Uri(baseAddress, "get_video_info?video_id=" + Uri.EscapeDataString(id))));
            }
            // The server's reason text becomes the fault message, which is how an unknown video id
            // reaches the caller.
            if (reply["status"] == "fail")
            {
                throw new FaultException(reply["reason"]);
            }

            // The stream map is a comma-separated list of form-encoded entries; each is parsed
            // into its own collection, in the server's order.
            streams = reply["url_encoded_fmt_stream_map"].Split(',').Select(HttpUtility.ParseQueryString).ToArray();
            return reply["title"];
        }

        /// <summary>
        /// The one worker: downloads the queued items in order for as long as the service runs.
        /// </summary>
        private void DownloadQueuedItems()
        {
            // Blocks while the queue is empty; the enumeration ends only when the collection is
            // marked complete, which nothing here does.
            foreach (DownloadItem item in _queue.GetConsumingEnumerable())
            {
                try
                {
                    // Fetches the stream URL the server handed out; File.Create replaces any file
                    // already at the target path.
                    using (WebResponse response = WebRequest.Create(item.Url).GetResponse())
                    using (Stream input = response.GetResponseStream())
                    using (FileStream output = File.Create(item.Path))
                    {
                        item.Status.DownloadSize = response.ContentLength;
                        var buffer = new byte[65536];
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            // The counters move after each chunk, so a poll sees progress
                            // mid-file; after 131072 of 300000 bytes, 13107200 / 300000 truncates
                            // to 43 percent.
                            item.Status.Downloaded += read;
                            item.Status.PercentDownloaded = item.Status.Downloaded * 100 / item.Status.DownloadSize;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed item keeps the progress it reached; the worker goes on to the next.
                    Console.Error.WriteLine(item.Url + ": " + ex);
                }
            }
        }

        /// <summary>
        /// Pairs where to fetch and where to write, with Path the full file path inside the shared
        /// folder, and the status object that clients poll.
        /// </summary>
        private class DownloadItem
        {
            public string Url;
            public string Path;
            public DownloadItemStatus Status;
        }
    }
}
