/*
 * Runs the process as a Windows service.
 */
using System.ServiceProcess;

namespace CodeMeterDetection
{
    static class Program
    {
        static void Main()
        {
                // Blocks until the service stops.
                ServiceBase.Run(new ServiceBase[] { new Service1() });
        }
    }
}
