/*
 * Client proxy that implements IYouTubeDownloaderCommSrv on top of ClientBase, so each operation
 * goes over a WCF channel to the service. The constructors differ only in how the endpoint is
 * found: from configuration by contract or endpoint name, or from a binding and address passed in
 * code, as CommSrvHelper does. The caller owns each instance and must close or dispose it.
 */
namespace Lorvibex.Whs.YouTubeDownloader.AddIn.CommSrv {
    
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class YouTubeDownloaderCommSrvClient : System.ServiceModel.ClientBase<IYouTubeDownloaderCommSrv>, IYouTubeDownloaderCommSrv {
        
        /// <summary>
        /// This constructor uses the configured endpoint whose contract matches the
        /// ConfigurationName of IYouTubeDownloaderCommSrv.
        /// </summary>
        public YouTubeDownloaderCommSrvClient() {
        }
        
        public YouTubeDownloaderCommSrvClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public YouTubeDownloaderCommSrvClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public YouTubeDownloaderCommSrvClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public YouTubeDownloaderCommSrvClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Each method forwards to base.Channel. The first access opens the channel, and service
        /// faults and transport exceptions pass straight to the caller.
        /// </summary>
        public YouTubeVideoInfo GetFormats(string url) {
            return base.Channel.GetFormats(url);
        }
        
        public void DownloadFile(string url, System.Guid folderId, byte format) {
            base.Channel.DownloadFile(url, folderId, format);
        }
        
        public DownloadItemStatus[] GetItemStatuses() {
            return base.Channel.GetItemStatuses();
        }
        
        public FolderData[] GetSharedMediaFolders() {
            return base.Channel.GetSharedMediaFolders();
        }
    }
}
