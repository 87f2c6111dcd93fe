using System.Collections;
using System.ComponentModel; 
using System.Configuration.Install;  
using System.ServiceProcess;
using Lorvibex.Whs.YouTubeDownloader.CommSrv; using System.ServiceModel;

namespace Lorvibex.Whs.YouTubeDownloader.Service
{
    /// <summary>
    /// Lets installutil find this installer through reflection.
    /// </summary>
    [RunInstaller(true)]
    public class YouTubeServiceInstaller : Installer
    {
        private readonly ServiceProcessInstaller _serviceProcessInstaller1;
        private readonly ServiceInstaller _serviceInstaller1;
        private IContainer components;
        
        public YouTubeServiceInstaller()
        {
            InitializeComponent();
            // LocalSystem needs no credentials, so Username and Password stay null.
            _serviceProcessInstaller1 = new ServiceProcessInstaller {Account = ServiceAccount.LocalSystem, Password = null, Username = null};
            _serviceInstaller1 = new ServiceInstaller {ServiceName = "WhsYouTubeDownloader", StartType = ServiceStartMode.Automatic};
            Installers.AddRange(new Installer[] {_serviceProcessInstaller1, _serviceInstaller1});
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            // The name must match ServiceName above. Commit runs only after the service is
            // registered, so it can be started here.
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
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new DownloaderService()   
            };
            // Blocks until the services stop, and works only when the service control manager
            // starts the process.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
