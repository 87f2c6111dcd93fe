/*
 * Windows service that hosts a single download service instance over HTTP on port 8732 with an
 * unsecured WSHttpBinding, opening the host on start and closing it on stop.
 */
using System;
using System.ServiceModel;
using System.ServiceProcess;
using Lorvibex.Whs.YouTubeDownloader.CommSrv;

namespace Lorvibex.Whs.YouTubeDownloader.Service
{
    /// <summary>
    /// Hosts the download service at the address the add-in's CommSrvHelper calls.
    /// </summary>
    public class DownloaderService : ServiceBase
    {
        private ServiceHost _host;

        public DownloaderService()
        {
            ServiceName = "WhsYouTubeDownloader";
        }

        protected override void OnStart(string[] args)
        {
            var binding = new WSHttpBinding();
            binding.Security.Mode = SecurityMode.None;
            // Hosting a ready-made instance needs the service class to be
            // InstanceContextMode.Single, as it is.
            _host = new ServiceHost(new YouTubeDownloaderCommSrv(), new Uri("http://localhost:8732/YouTubeDownloader/Service1/"));
            // With an empty relative address, the endpoint is the base address itself.
            _host.AddServiceEndpoint(typeof(IYouTubeDownloaderCommSrv), binding, string.Empty);
            _host.Open();
        }

        protected override void OnStop()
        {
            _host.Close();
        }
    }
}
