using System.Collections.Generic;
using System.Threading;
using RFIDServiceDiscovery;

namespace DiscoveryService
{
    /// <summary>
    /// One reader found on the network: its IP and its product type (the host name it reports).
    /// </summary>
    public class Netinfo
    {
        public string ModelIP { get; set; }
        public string ProductType { get; set; }
    }

    /// <summary>
    /// Finds readers through one ServiceDiscovery. Start asks every reader with AT+SYSINFO=? about
    /// once a second until Stop, so that answers are caught once the receive sockets are up.
    /// </summary>
    public static class DiscoveryFactory
    {
        private static ServiceDiscovery discovery;
        private static Timer askTimer;
        private static List<Netinfo> tcpDevices = new List<Netinfo>();

        public static void StartAllDiscovery()
        {
            lock (tcpDevices)
            {
                tcpDevices.Clear();
                if (discovery == null)
                {
                    discovery = new ServiceDiscovery();
                    discovery.DevicesDiscover += OnDevicesDiscover;
                }
                if (askTimer == null)
                {
                    askTimer = new Timer(state => discovery.GetSysInfoNowait(), null, 0, 1000);
                }
            }
        }

        public static List<Netinfo> GetAllTcpDevices()
        {
            lock (tcpDevices)
            {
                return new List<Netinfo>(tcpDevices);
            }
        }

        public static void StopAllDiscovery()
        {
            lock (tcpDevices)
            {
                if (askTimer != null)
                {
                    askTimer.Dispose();
                    askTimer = null;
                }
            }
        }

        private static void OnDevicesDiscover(RFIDReaderInfo info)
        {
            if (info.type == SOURCE_TYPE.SOURCE_CONNECTION)
            {
                lock (tcpDevices)
                {
                    tcpDevices.Add(new Netinfo { ModelIP = info.ReaderIP, ProductType = info.device.HostName });
                }
            }
        }
    }
}
