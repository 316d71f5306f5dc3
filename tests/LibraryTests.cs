using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using DiscoveryService;
using ReaderStandIn;
using RFID;
using RFIDServiceDiscovery;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library's calls against the text-protocol stand-in, inside the test's own network
    /// namespace (stubs/run.sh). One ServiceDiscovery serves every test, the one that the search
    /// of the window starts, because each instance keeps its reply port for the life of the process.
    /// </summary>
    public class LibraryTests
    {
        private const string Mac = "00:11:22:33:44:55";
        private const string OtherMac = "00:11:22:33:44:66";
        private const string Password = AtReader.DefaultPassword;
        private const Result WrongPassword = (Result)(-9040);
        private const Result NoAnswer = (Result)(-8000);

        private static AtReader reader;

        public static ServiceDiscovery Discovery()
        {
            if (reader == null)
            {
                reader = new AtReader(ReaderStandIn.Program.DefaultPort, Password);
                reader.Start();
                DiscoveryFactory.StartAllDiscovery();
                DiscoveryFactory.StopAllDiscovery();
                Thread.Sleep(1000);
            }
            return (ServiceDiscovery)typeof(DiscoveryFactory).GetField("discovery", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// What DevicesDiscover reports while the call runs.
        /// </summary>
        private static List<RFIDReaderInfo> Reported(Func<ServiceDiscovery, Result> call)
        {
            ServiceDiscovery discovery = Discovery();
            List<RFIDReaderInfo> reported = new List<RFIDReaderInfo>();
            ServiceDiscovery.OnDevicesDiscovered handler = info => { lock (reported) reported.Add(info); };
            discovery.DevicesDiscover += handler;
            try
            {
                Assert.Equal(Result.OK, call(discovery));
                Thread.Sleep(300);
            }
            finally
            {
                discovery.DevicesDiscover -= handler;
            }
            lock (reported)
            {
                return reported.ToList();
            }
        }

        [Fact]
        public void DiscoveryReportsEachKindOfAnswer()
        {
            RFIDReaderInfo found = Reported(d => d.GetSysInfo()).First(i => i.type == SOURCE_TYPE.SOURCE_CONNECTION);
            Assert.Equal("127.0.0.1", found.ReaderIP);
            Assert.Equal("UHF-Reader", found.device.HostName);
            Assert.Equal(Mac, found.device.ReaderMAC);
            Assert.Equal(ReaderStandIn.Program.DefaultPort, found.device.port);
            Assert.Contains(Reported(d => d.GetSysInfoNowait()), i => i.type == SOURCE_TYPE.SOURCE_CONNECTION);
            Assert.Contains(Reported(d => d.GetNetworkInfo()), i => i.type == SOURCE_TYPE.SOURCE_NETWORKINFO && i.wanninfo.ReaderMAC == Mac);
            Assert.Contains(Reported(d => d.GetCRC()), i => i.type == SOURCE_TYPE.SOURCE_CRC);
            Assert.Contains(Reported(d => d.GetVersion()), i => i.type == SOURCE_TYPE.SOURCE_VERSION && i.version.version == "V1.0.0-standin");
            Assert.Contains(Reported(d => d.GetCPUUUID()), i => i.type == SOURCE_TYPE.SOURCE_CPUUUID && i.cpuinfo.ReaderMAC == Mac);

            ServiceDiscovery discovery = Discovery();
            List<string> received = new List<string>();
            ServiceDiscovery.OnATCommandReceive handler = (ip, text) => { lock (received) received.Add(ip + " " + text); };
            discovery.AtCommandReceive += handler;
            discovery.GetSysInfo();
            discovery.AtCommandReceive -= handler;
            lock (received)
            {
                Assert.Contains(received, r => r.StartsWith("127.0.0.1 OK+SYSINFO,UHF-Reader,"));
            }

            int timeout;
            discovery.SetResponseTimeout(500);
            discovery.GetResponseTimeout(out timeout);
            Assert.Equal(1000, timeout);
            discovery.SetResponseTimeout(1700);
        }

        [Fact]
        public void NetworkSettingsAreReadAndSetByMac()
        {
            ServiceDiscovery d = Discovery();
            RFIDReaderInfo info;
            Assert.Equal(Result.OK, d.GetNetworkInfo(Mac, Password, out info));
            Assert.Equal("127.0.0.1", info.wanninfo.ReaderIP);
            Assert.Equal(Constants.DHCP.DISABLE, info.wanninfo.dhcp);

            Assert.Equal(Result.OK, d.SetNetworkInfo("127.0.0.9", "255.255.0.0", "127.0.0.1", "127.0.0.53", Constants.DHCP.DISABLE, Mac, Password));
            RFIDReaderInfo.ReaderWANNInfo wann;
            Assert.Equal(Result.OK, d.GetNetworkInfo(Mac, Password, out wann));
            Assert.Equal(new[] { "127.0.0.9", "255.255.0.0", "127.0.0.53" }, new[] { wann.ReaderIP, wann.ReaderMask, wann.ReaderDNS });

            info.wanninfo.ReaderIP = "127.0.0.1";
            info.wanninfo.ReaderMask = "255.0.0.0";
            info.wanninfo.ReaderDNS = "127.0.0.1";
            Assert.Equal(Result.OK, d.SetNetworkInfo(info, Password));
            Assert.Equal(Result.OK, d.GetNetworkInfo(Mac, Password, out wann));
            Assert.Equal("127.0.0.1", wann.ReaderIP);

            Assert.Equal(WrongPassword, d.GetNetworkInfo(Mac, "wrong", out wann));
            Assert.Equal(WrongPassword, d.SetNetworkInfo("127.0.0.9", "255.0.0.0", "127.0.0.1", "127.0.0.1", Constants.DHCP.DISABLE, Mac, "wrong"));
            Assert.Equal(NoAnswer, d.GetNetworkInfo(OtherMac, Password, out wann));
            Assert.Equal(Result.InvalidParameter, d.GetNetworkInfo("", Password, out info));
            Assert.Equal(Result.InvalidParameter, d.SetNetworkInfo("127.0.0.999", "255.0.0.0", "127.0.0.1", "127.0.0.1", Constants.DHCP.DISABLE, Mac, Password));
        }

        [Fact]
        public void StatusAndResets()
        {
            ServiceDiscovery d = Discovery();
            Assert.Equal(Result.OK, d.GetStatus(Mac));
            Assert.Equal(Result.OK, d.ResetSystem(Mac, Password));
            Assert.Equal(Result.OK, d.ResetModule(Mac, Password));
            Assert.Equal(WrongPassword, d.ResetModule(Mac, "wrong"));
            Assert.Equal(WrongPassword, d.ResetSystem(Mac, "wrong"));
            Assert.Equal(NoAnswer, d.GetStatus(OtherMac));
            Assert.Equal(Result.InvalidParameter, d.GetStatus("00-11"));
            Assert.Equal(Result.InvalidParameter, d.ResetModule(Mac, ""));
        }

        [Fact]
        public void CrcIsSwitchedAndVersionReadByMac()
        {
            ServiceDiscovery d = Discovery();
            Assert.Equal(Result.OK, d.SetCRC(Constants.CRC.CRC_DISABLE, Mac, Password));
            Assert.Equal(Constants.CRC.CRC_DISABLE, Reported(x => x.GetCRC()).First(i => i.type == SOURCE_TYPE.SOURCE_CRC).Crc);
            Assert.Equal(Result.OK, d.SetCRC(Constants.CRC.ON, Mac, Password));
            Assert.Equal(Constants.CRC.CRC_ENABLE, Reported(x => x.GetCRC()).First(i => i.type == SOURCE_TYPE.SOURCE_CRC).Crc);
            Assert.Equal(WrongPassword, d.SetCRC(Constants.CRC.ON, Mac, "wrong"));

            string version;
            Assert.Equal(Result.OK, d.GetVersion(Mac.ToLower(), out version));
            Assert.Equal("V1.0.0-standin", version);
            Assert.Equal(Result.InvalidParameter, d.GetVersion("", out version));
        }

        [Fact]
        public void ClocksAreSetAndReadBack()
        {
            ServiceDiscovery d = Discovery();
            string date;
            Assert.Equal(Result.OK, d.sendATCmd(Password, "AT+RTC=010112002020.00 000," + Mac + "," + Password));
            Thread.Sleep(300);
            Assert.Equal(Result.OK, d.GetRTC(Mac, Password, out date));
            Assert.StartsWith("2020-01-01 12:00", date);
            Assert.Equal(Result.OK, d.SetRTC(Mac, Password));
            Assert.Equal(Result.OK, d.GetRTC(Mac, Password, out date));
            Assert.InRange(DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            Assert.Equal(Result.OK, d.SetSysclock(Mac, Password));
            Assert.Equal(Result.OK, d.GetSysclock(Mac, Password, out date));
            Assert.InRange(DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Equal(WrongPassword, d.SetSysclock(Mac, "wrong"));
            Assert.Equal(Result.InvalidParameter, d.GetRTC(Mac, "", out date));
        }

        [Fact]
        public void SystemServicesAreSwitchedAndRead()
        {
            ServiceDiscovery d = Discovery();
            bool on;
            Assert.Equal(Result.OK, d.SetSYSSERVICE("telnet", Mac, Password, true));
            Assert.Equal(Result.OK, d.GetSYSSERVICE("telnet", Mac, Password, out on));
            Assert.True(on);
            Assert.Equal(Result.OK, d.SetSYSSERVICE("telnet", Mac, Password, false));
            Assert.Equal(Result.OK, d.GetSYSSERVICE("telnet", Mac, Password, out on));
            Assert.False(on);
            Assert.Equal(WrongPassword, d.GetSYSSERVICE("telnet", Mac, "wrong", out on));
            Assert.Equal(Result.InvalidParameter, d.SetSYSSERVICE("", Mac, Password, true));
        }

        [Fact]
        public void WiFiSettingsAreSetAndReadBack()
        {
            ServiceDiscovery d = Discovery();
            Assert.Equal(Result.OK, d.SetWiFiConfig("MyNet", "WPA2", "secret123", Mac));
            string ssid, encrypt, passphrase;
            Assert.Equal(Result.OK, d.GetWiFiConfig(Mac, out ssid, out encrypt, out passphrase));
            Assert.Equal(new[] { "MyNet", "WPA2", "secret123" }, new[] { ssid, encrypt, passphrase });
            Assert.Equal(Result.InvalidParameter, d.SetWiFiConfig("MyNet", "WPA2", "secret123", "bad-mac"));
            Assert.Equal(NoAnswer, d.GetWiFiConfig(OtherMac, out ssid, out encrypt, out passphrase));

            // A reader whose password isn't the library's admin password refuses the setting.
            reader.Stop();
            AtReader other = new AtReader(ReaderStandIn.Program.DefaultPort, "other");
            other.Start();
            try
            {
                Assert.Equal(WrongPassword, d.SetWiFiConfig("MyNet", "WPA2", "secret123", Mac));
            }
            finally
            {
                other.Stop();
                reader.Start();
            }
        }

        [Fact]
        public void RawCommandNeedsTheAdminPassword()
        {
            ServiceDiscovery d = Discovery();
            List<string> received = new List<string>();
            ServiceDiscovery.OnATCommandReceive handler = (ip, text) => { lock (received) received.Add(text); };
            d.AtCommandReceive += handler;
            try
            {
                Assert.Equal((Result)(-1), d.sendATCmd("wrong", "AT+CPUUUID=?"));
                Assert.Equal(Result.OK, d.sendATCmd(Password, "AT+CPUUUID=?"));
                Window.WaitFor(() => { lock (received) return received.Any(r => r.StartsWith("OK+CPUUUID,")); }, "the reply to the raw command");
                lock (received)
                {
                    Assert.Equal(1, received.Count(r => r.StartsWith("OK+CPUUUID,")));
                }
            }
            finally
            {
                d.AtCommandReceive -= handler;
            }
        }

        [Fact]
        public void CommandBuildersAddTheChecksumOrRefuseBadParameters()
        {
            Assert.Equal("AT+SYSINFO=?,47\r\n", ATCommand.CMD_AT_SYSINFO());
            string[] built =
            {
                ATCommand.CMD_AT_RFID_POWER(30), ATCommand.CMD_AT_RFID_POWER(0, 1, 2, 30), ATCommand.CMD_AT_RFID_START_INV(99000),
                ATCommand.CMD_AT_RFID_WRITE(0, 0, "AB", 0, "00000000", true), ATCommand.CMD_AT_RFID_READ(0, 0, 0, "00000000"),
                ATCommand.CMD_AT_RFID_FILTER(0, 0, "E2", true), ATCommand.CMD_AT_CRC(Constants.CRC.ON, Mac, "p"),
                ATCommand.CMD_AT_WANN(null, null, null, null, Constants.DHCP.ON, Mac, "p"), ATCommand.CMD_AT_RTC("d", Mac, "p"),
                ATCommand.CMD_AT_SYSSERVICE("ssh", true, Mac, "p"), ATCommand.CMD_AT_WIFI(null, null, null, Mac, "p"),
                ATCommand.CMD_AT_RFID_LOCK(0, "00000000", "0A0B0C"),
            };
            foreach (string command in built)
            {
                Assert.EndsWith("\r\n", command);
                Assert.True(RFID.Util.CheckATCommandCRC(command.TrimEnd()), command);
            }
            Assert.All(new[] { "OK+CRC,true,zz", "OK+CRC,true,", "OK+CRC,true,1ff" }, line => Assert.False(RFID.Util.CheckATCommandCRC(line), line));
            Assert.StartsWith("AT+CRC=true,00:11:22:33:44:55,p,", ATCommand.CMD_AT_CRC(Constants.CRC.ON, Mac, "p"));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.StartsWith("AT+RFID_Channel=902.25,903.5,", ATCommand.CMD_AT_RFID_Channel(new[] { 902.25, 903.5 }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.StartsWith("AT+WANN=,,,,dhcp,00:11:22:33:44:55,p,", ATCommand.CMD_AT_WANN(null, null, null, null, Constants.DHCP.ON, Mac.ToUpper(), "p"));

            string[] refused =
            {
                ATCommand.CMD_AT_RFID_POWER(31), ATCommand.CMD_AT_RFID_POWER(-1), ATCommand.CMD_AT_RFID_POWER(0, 0, 0, 31),
                ATCommand.CMD_AT_RFID_START_INV(99001), ATCommand.CMD_AT_RFID_START_FINV(99001), ATCommand.CMD_AT_RFID_START_INV_ONE(99001),
                ATCommand.CMD_AT_RFID_FILTER(0, 0, "XYZ", true), ATCommand.CMD_AT_RFID_FILTER(0, -1, "E2", true), ATCommand.CMD_AT_RFID_FILTER(0, 0, "", true),
                ATCommand.CMD_AT_RFID_WRITE(0, 0, "", 0, "00", true), ATCommand.CMD_AT_RFID_WRITE(0, 0, "AB", -1, "00", true), ATCommand.CMD_AT_RFID_WRITE(0, 0, "AB", 0, "zz", true),
                ATCommand.CMD_AT_RFID_READ(0, -1, 0, "00"), ATCommand.CMD_AT_RFID_READ(0, 0, 0, ""), ATCommand.CMD_AT_RFID_LOCK(0, "00", ""),
                ATCommand.CMD_AT_RFID_RSSIFILTER(0.5), ATCommand.CMD_AT_CRC(Constants.CRC.ON, "", "p"),
                ATCommand.CMD_AT_WANN("", "255.0.0.0", "1.1.1.1", "1.1.1.1", Constants.DHCP.OFF, Mac, "p"), ATCommand.CMD_AT_WANN(null, null, null, null, Constants.DHCP.ON, Mac, ""),
                ATCommand.CMD_AT_SYSRST("", "p"), ATCommand.CMD_AT_RFID_RST(Mac, ""), ATCommand.CMD_AT_RFID_STATUS(""), ATCommand.CMD_AT_WIFI_QUERY(""),
                ATCommand.CMD_AT_WIFI("s", "e", "p", Mac, ""), ATCommand.CMD_AT_RTC("", Mac, "p"), ATCommand.CMD_AT_RTC_QUERY(Mac, ""),
                ATCommand.CMD_AT_SYSCLOCK("", Mac, "p"), ATCommand.CMD_AT_SYSCLOCK_QUERY("", "p"), ATCommand.CMD_AT_SYSSERVICE("", true, Mac, "p"),
                ATCommand.CMD_AT_SYSSERVICE_QUERY("ssh", Mac, ""),
            };
            Assert.All(refused, r => Assert.Equal("ERROR+InvalidParameter", r));
            Assert.StartsWith("ERROR+InvalidParameter,", ATCommand.CMD_AT_RFID_NName("a\nb"));
            Assert.StartsWith("AT+RFID_NName=Dock 1,", ATCommand.CMD_AT_RFID_NName("Dock 1"));
        }
    }
}
