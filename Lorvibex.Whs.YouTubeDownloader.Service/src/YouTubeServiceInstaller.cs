/*
 * Registers DownloaderService as a Windows service that starts automatically and runs as
 * LocalSystem, starts it right after installation, and provides the process entry point. The
 * install tool finds the class through RunInstaller, runs the two child installers added in the
 * constructor, and then calls Commit.
 */
using System.Collections;
using System.ComponentModel; 
using System.Configuration.Install;  
using System.ServiceProcess;

namespace Lorvibex.Whs.YouTubeDownloader.Service
{
    [RunInstaller(true)]
    public class YouTubeServiceInstaller : Installer
    {
        private readonly ServiceProcessInstaller _serviceProcessInstaller;
        private readonly ServiceInstaller _serviceInstaller;
        private IContainer components;
        
        public YouTubeServiceInstaller()
        {
            InitializeComponent();
            _serviceProcessInstaller = new ServiceProcessInstaller {Account = ServiceAccount.LocalSystem, Password = null, Username = null};
            // Commit starts the service by this same name, so any change must be made in both
            // places.
            _serviceInstaller = new ServiceInstaller {ServiceName = "WhsYouTubeDownloader", StartType = ServiceStartMode.Automatic};
            Installers.AddRange(new Installer[] {_serviceProcessInstaller, _serviceInstaller});
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            // Commit runs only after every installer has succeeded, so the service is already
            // registered here. Start only sends the request and does not wait for the service to
            // be running.
            ServiceController controller = new ServiceController("WhsYouTubeDownloader");
            controller.Start();
            controller.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Run hands the service to the service control manager and blocks until the service
            // stops.
            ServiceBase.Run(new ServiceBase[]
            {
                new DownloaderService()
            });
        }
    }
}
