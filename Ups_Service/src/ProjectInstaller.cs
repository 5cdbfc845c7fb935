using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Ups_Service
{
    // установщик службы, его находит AssemblyInstaller из MyServiceInstaller.GetInstaller
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            // The service name must equal Service1.Name, the name ServiceBase runs under. The
            // service starts with Windows.
            Installers.Add(new ServiceInstaller { ServiceName = Service1.Name, StartType = ServiceStartMode.Automatic });
        }
    }
}
