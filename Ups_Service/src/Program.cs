using System.ServiceProcess;

namespace Ups_Service
{
    static class Program
    {
        // /install and /uninstall register the service; without them the service control manager runs it
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/install")
                MyServiceInstaller.InstallService(Service1.Name);
            else if (args.Length > 0 && args[0] == "/uninstall")
                MyServiceInstaller.UninstallService(Service1.Name);
            else
                ServiceBase.Run(new Service1());
        }
    }
}
