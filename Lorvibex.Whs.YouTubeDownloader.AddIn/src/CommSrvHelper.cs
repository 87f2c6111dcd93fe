/*
 * Builds a ready-to-use client for the download service, with its binding and endpoint set in
 * code, so the add-in needs no WCF configuration section.
 */
namespace Lorvibex.Whs.YouTubeDownloader.AddIn
{
    public static class CommSrvHelper
    {
        public static CommSrv.YouTubeDownloaderCommSrvClient GetClient()
        {
            System.ServiceModel.WSHttpBinding binding = new System.ServiceModel.WSHttpBinding();
            binding.AllowCookies = false;
            binding.Name = "WSHttpBinding_IYouTubeDownloaderCommSrv";
            // The service's binding must also use no security, or the two sides will not agree on
            // the message format.
            binding.Security.Mode = System.ServiceModel.SecurityMode.None;
            System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress("http://localhost:8732/YouTubeDownloader/Service1/");
            // Every call returns a new client that the caller owns; both Default and Gadget
            // dispose it through using.
            return new CommSrv.YouTubeDownloaderCommSrvClient(binding, address);
        }
    }
}
