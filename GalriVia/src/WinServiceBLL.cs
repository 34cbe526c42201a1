/*
 * Static helpers that check for and start Windows services on the local machine, matching names
 * exactly and case-sensitively.
 */
using System.ServiceProcess;

namespace GalriVia
{
    public class WinServiceBLL
    {
        /// <summary>
        /// Only starts a service that is not Running and never stops one; any exception from
        /// reading the status or starting gives false.
        /// </summary>
        public static bool RestartService(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController())
                {
                    sc.MachineName = "localhost";
                    sc.ServiceName = serviceName;
                    if (sc.Status != ServiceControllerStatus.Running)
                    {
                        // Start sends the request without waiting, so true can return before the
                        // service reaches Running.
                        sc.Start();
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断某个服务是否已经存在
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public static bool ServiceIsExisted(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController s in services)
            {
                if (s.ServiceName == serviceName)
                    return true;
            }

            return false;
        }

        public static bool ServiceIsRunning(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController s in services)
            {
                // False covers both a missing service and one in any state other than Running,
                // such as StartPending.
                if (s.ServiceName == serviceName)
                    return s.Status == ServiceControllerStatus.Running;
            }

            return false;
        }
    }
}
