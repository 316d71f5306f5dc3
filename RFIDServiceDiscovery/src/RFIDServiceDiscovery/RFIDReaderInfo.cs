/*
 * Holds what is known about one RFID reader: its address, checksum setting, source type and four
 * grouped sets of details, each a plain property bag with no logic. Nothing keeps repeated fields
 * such as ReaderIP and ReaderMAC in step between the outer object and its groups.
 */
using System.Net.Sockets;

namespace RFIDServiceDiscovery
{
    public class RFIDReaderInfo
    {
        public string ReaderIP { get; set; }
        public RFID.Constants.CRC Crc { get; set; }
        public SOURCE_TYPE type;
        /// <summary>
        /// The groups are created with the object, so callers can set their members without a null
        /// check; their string members start null.
        /// </summary>
        public ReaderVersion version = new ReaderVersion();
        public ReaderCPUUUIDInfo cpuinfo = new ReaderCPUUUIDInfo();
        public ConnectInfo device = new ConnectInfo();
        public ReaderWANNInfo wanninfo = new ReaderWANNInfo();

        public class ConnectInfo
        {
            public string HostName { get; set; }
            public string NickName { get; set; }
            public string clientIP { get; set; }
            public int port { get; set; }
            public string ReaderMAC { get; set; }
        }
        public class ReaderWANNInfo
        {
            public string ReaderIP { get; set; }
            public string ReaderMask { get; set; }
            public string ReaderGW { get; set; }
            public string ReaderDNS { get; set; }
            public string ReaderMAC { get; set; }
            public RFID.Constants.DHCP dhcp { get; set; }
        }


        public class ReaderVersion
        {
            public string CPUuuid { get; set; }
            public string ReaderMAC { get; set; }
            public string version { get; set; }
            public string ReaderIP { get; set; }

        }

        /// <summary>
        /// Has the same members as ReaderVersion but is a separate type.
        /// </summary>
        public class ReaderCPUUUIDInfo
        {
            public string CPUuuid { get; set; }
            public string ReaderMAC { get; set; }
            public string version { get; set; }
            public string ReaderIP { get; set; }
        }

    }
}
