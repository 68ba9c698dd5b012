// Stand-in for the Windows service control manager as BLL.Cliente.integraCliente reads it
// (System.ServiceProcess.ServiceController.GetServices, ServiceName, Status), written for this
// project: under Mono GetServices throws, there being no service manager. Declared in namespace BLL,
// so the unchanged call in 001_BLL/src/Cliente.cs binds here while BLL references this assembly;
// GetServices hands on to the real service manager where it answers (on Windows), and only where
// it throws lists the services registered with registra, with the status given there.
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace BLL
{
    public class ServiceController
    {
        private static readonly List<ServiceController> servicos = new List<ServiceController>();

        public string ServiceName { get; private set; }
        public ServiceControllerStatus Status { get; private set; }

        /// <summary>
        /// Registers a service (or changes the status of the one registered under this name, in any case).
        /// </summary>
        public static void registra(string serviceName, ServiceControllerStatus status)
        {
            lock (servicos)
            {
                servicos.RemoveAll(s => string.Equals(s.ServiceName, serviceName, System.StringComparison.OrdinalIgnoreCase));
                servicos.Add(new ServiceController() { ServiceName = serviceName, Status = status });
            }
        }

        public static ServiceController[] GetServices()
        {
            try
            {
                return System.ServiceProcess.ServiceController.GetServices().Select(s => new ServiceController() { ServiceName = s.ServiceName, Status = s.Status }).ToArray();
            }
            catch (System.Exception)
            {
                lock (servicos)
                {
                    return servicos.ToArray();
                }
            }
        }
    }
}
