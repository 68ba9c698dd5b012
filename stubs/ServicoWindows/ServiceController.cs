// Stand-in for the Windows service control manager as BLL.Cliente.integraCliente reads it
// (System.ServiceProcess.ServiceController.GetServices, ServiceName, Status), written for this
// project: under Mono GetServices throws, there being no service manager. Declared in namespace BLL,
// so the unchanged call in 001_BLL/src/Cliente.cs binds here while BLL references this assembly;
// GetServices lists the services registered with registra, with the status given there.
using System.Collections.Generic;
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
            lock (servicos)
            {
                return servicos.ToArray();
            }
        }
    }
}
