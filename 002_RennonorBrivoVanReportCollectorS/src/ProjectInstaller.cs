/*
 * RunInstaller(true) lets installation tools find this installer, which registers the service as
 * ReportCollectorService under the LocalSystem account, which takes no user name or password.
 * Adding both installers makes installing create the service entry and uninstalling remove it.
 */
using System.Configuration.Install;
using System.ServiceProcess;

namespace Rennonor.BrivoVan.ReportCollectorService
{
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;
        private System.ComponentModel.IContainer components = null;


        public ProjectInstaller()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();

            this.serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;

            this.serviceInstaller1.DisplayName = "ReportCollectorService";
            this.serviceInstaller1.ServiceName = "ReportCollectorService";
             
            this.Installers.AddRange(new Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});
        }
    }
}
