/*
 * Wraps the ServiceController and AssemblyInstaller APIs to query, install, remove, start and stop
 * the Windows service built into this assembly. Each action first checks IsInstalled and returns
 * without action when the service is absent, or for install, already present. Failures in the
 * operation itself propagate to the caller. Installing and removing act on the installers in
 * Service1's assembly; the name passed in is used only for the existence check.
 */
using System;
using System.Configuration.Install;
using System.Security.Permissions;
using System.ServiceProcess;

namespace Ups_Service
{
    class MyServiceInstaller
    {
        // Проверка установлен ли сервис
        public static bool IsInstalled(string serviseName)
        {
            using (ServiceController controller =new ServiceController(serviseName ))
            {
                try
                {
                    // Reading Status queries the service manager and throws when no service with
                    // this name exists. Any exception is taken to mean not installed.
                    ServiceControllerStatus status = controller.Status;
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

		// Работает ли сервис
		public static bool IsRunning(string serviceName)
		{
			using (ServiceController controller = new ServiceController(serviceName))
			{
				if (!IsInstalled(serviceName)) 
					return false;
				// Status is read once, so the answer can be stale as soon as it is returned.
				return (controller.Status == ServiceControllerStatus.Running);
			}
		}

		// Не остановлен ли сервис
		public static bool IsNotStopped(string serviceName)
		{
			using (ServiceController controller = new ServiceController(serviceName))
			{
				if (!IsInstalled(serviceName)) 
					return false;
				return (controller.Status != ServiceControllerStatus.Stopped);
			}
		}

		// Получить объект , который будет устанавливать сервис
		public static AssemblyInstaller GetInstaller()
		{
			// Null command-line arguments give the installer an empty option set. UseNewContext
			// makes it create its own install context instead of sharing one.
			return new AssemblyInstaller(typeof(Service1).Assembly, null)
			{
				UseNewContext = true
			};
		}

        // Установить сервис
        public static void InstallService(string serviceName)
        {
			// Если сервис уже установлено то выход
            if (IsInstalled(serviceName)) 
				return;

			// Если не установлен:
			//          создать объект , из которого устанавить сервис
			//          и установить себя же в службы виндоус
            try
            {
                using (AssemblyInstaller ai = GetInstaller())
                {
                    // The same state dictionary must be passed to Install, Commit and Rollback,
                    // because the installers record in it what they did.
                    System.Collections.IDictionary state = new System.Collections.Hashtable();
                    try
                    {
                        ai.Install(state);
                        ai.Commit(state);
                    }
                    catch
                    {
                        try 
						{
							// Rollback undoes a partial install. Its own failure is ignored, so
							// the original exception is the one rethrown.
							ai.Rollback(state);
						}
                        catch 
						{}
                        throw;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        // Удалить сервис
        public static void UninstallService(string serviceName)
        {
			// Если сервис отсутствует , то и удалить его неполучится
            if (!IsInstalled(serviceName)) 
				return;

            try
            {
				// Создать объект , который будет удалять сервис
				// И вызвать его 
                using (AssemblyInstaller aci = GetInstaller() )
                {
                    System.Collections.IDictionary state = new System.Collections.Hashtable();
                    try
                    {
                        // Uninstall gets a fresh, empty state, and no rollback is attempted if it
                        // fails.
                        aci.Uninstall(state);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        // Запустить сервис
        public static void StartService(string serviceName)
        {
            if (!IsInstalled(serviceName)) 
				return;

            using ( ServiceController controller = new ServiceController(serviceName))
            {
                try
                {
					// Если сервис был запущен , то выход, 
					// иначе запустить
                    if (controller.Status != ServiceControllerStatus.Running)
                    {
                        controller.Start();
						// Blocks up to 10 seconds. If the service has not reached Running by then,
						// WaitForStatus throws a timeout exception to the caller.
						controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        // Остановить сервис
        public static void StopService(string serviceName)
        {
            if (!IsInstalled(serviceName)) 
				return;

            using ( ServiceController controller = new ServiceController(serviceName))
            {
                try
                {
					// Если сервис был остановлен, то выход 
					// . Иначе остановить
					if (controller.Status != ServiceControllerStatus.Stopped)
                    {
                        controller.Stop();
						// The same 10-second wait as StartService, here waiting for Stopped.
						controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
                    }
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
