// Stand-in for the Windows service manager, which Mono does not implement on Linux. The state of
// the service comes from the environment variable SENTINEL_SERVICE_STATUS (Running or Stopped);
// unset means the service is not installed, and Status throws InvalidOperationException as it
// does on Windows.
using System;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped,
        Running
    }

    public class ServiceController : IDisposable
    {
        private const string StatusVariable = "SENTINEL_SERVICE_STATUS";

        private readonly string _name;

        public ServiceController(string name)
        {
            _name = name;
        }

        public ServiceControllerStatus Status
        {
            get
            {
                string status = Environment.GetEnvironmentVariable(StatusVariable);
                if (string.IsNullOrEmpty(status))
                    throw new InvalidOperationException($"Service {_name} was not found on computer '.'.");
                return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), status, true);
            }
        }

        public void Dispose()
        {
        }
    }
}
