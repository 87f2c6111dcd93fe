/*
 * Defines the WCF contract between the add-in and the download service. The add-in reads a video's
 * title and formats and the shared media folders, asks for one format to be saved into one folder,
 * then polls the progress of the queued downloads. The data classes are the shapes these four
 * operations carry. A format's Code is the stream's itag as a byte, and DownloadFile takes it back
 * as its format argument.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Lorvibex.Whs.YouTubeDownloader.CommSrv
{
    /// <summary>
    /// The contract the add-in calls. Names and the default tempuri.org namespace must stay as
    /// they are: the add-in's client copy matches them.
    /// </summary>
    [ServiceContract]
    public interface IYouTubeDownloaderCommSrv
    {
        [OperationContract]
        YouTubeVideoInfo GetFormats(string url);

        /// <summary>
        /// format must be one of the Codes that GetFormats returned for the same URL, and folderId
        /// one of the ids from GetSharedMediaFolders; otherwise the call ends in a fault.
        /// </summary>
        [OperationContract]
        void DownloadFile(string url, Guid folderId, byte format);

        [OperationContract]
        DownloadItemStatus[] GetItemStatuses();

        [OperationContract]
        FolderData[] GetSharedMediaFolders();
    }

    [DataContract]
    public class YouTubeVideoInfo
    {
        [DataMember]
        public YouTubeVideoFormatInfo[] Formats { get; set; }

        [DataMember]
        public string Title { get; set; }
    }

    [DataContract]
    public class YouTubeVideoFormatInfo
    {
        [DataMember]
        public byte Code { get; set; }

        [DataMember]
        public string Title { get; set; }
    }

    [DataContract]
    public class DownloadItemStatus
    {
        [DataMember]
        public long DownloadSize { get; set; }

        [DataMember]
        public long Downloaded { get; set; }

        /// <summary>
        /// A whole percent, from integer division of Downloaded times 100 by DownloadSize.
        /// </summary>
        [DataMember]
        public long PercentDownloaded { get; set; }

        [DataMember]
        public string Title { get; set; }
    }

    [DataContract]
    public class FolderData
    {
        [DataMember]
        public Guid FolderId { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
