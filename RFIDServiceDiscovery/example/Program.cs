// Finds the UHF readers on the network and prints what they report: every reader that answers
// AT+SYSINFO, then the version and network settings of the first one.
// Usage: Example.exe PASSWORD   (the reader's admin password, needed to read network settings)
using System;
using System.Collections.Generic;
using System.Threading;
using RFID;
using RFIDServiceDiscovery;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string password = args.Length > 0 ? args[0] : "";
            List<RFIDReaderInfo.ConnectInfo> readers = new List<RFIDReaderInfo.ConnectInfo>();
            ServiceDiscovery discovery = new ServiceDiscovery();
            discovery.DevicesDiscover += info =>
            {
                // A reader may answer more than once (on each adapter, say): it is listed once.
                lock (readers)
                {
                    if (info.type != SOURCE_TYPE.SOURCE_CONNECTION || readers.Exists(d => d.ReaderMAC == info.device.ReaderMAC))
                    {
                        return;
                    }
                    readers.Add(info.device);
                }
                Console.WriteLine("found {0}: host {1}, nick {2}, MAC {3}, port {4}",
                    info.ReaderIP, info.device.HostName, info.device.NickName, info.device.ReaderMAC, info.device.port);
            };
            Thread.Sleep(1000); // the receive sockets open in the background
            Result found = discovery.GetSysInfo();
            Thread.Sleep(500);  // late answers
            string mac;
            lock (readers)
            {
                if (readers.Count == 0)
                {
                    Console.WriteLine("no reader found ({0})", found);
                    return 1;
                }
                mac = readers[0].ReaderMAC;
            }
            string version;
            Result r = discovery.GetVersion(mac, out version);
            Console.WriteLine("version of {0}: {1} ({2})", mac, version, r);
            RFIDReaderInfo.ReaderWANNInfo wann;
            r = discovery.GetNetworkInfo(mac, password, out wann);
            if (r != Result.OK)
            {
                Console.WriteLine("network settings of {0}: error {1}", mac, (int)r);
                return 2;
            }
            Console.WriteLine("network settings of {0}: IP {1}, mask {2}, gateway {3}, DNS {4}, DHCP {5}",
                wann.ReaderMAC, wann.ReaderIP, wann.ReaderMask, wann.ReaderGW, wann.ReaderDNS, wann.dhcp);
            return 0;
        }
    }
}
