// Stands in for the reader's side of the discovery text protocol: it joins the multicast group
// 224.0.0.2 on 127.0.0.1, takes the "AT+NAME=args,xor" commands sent to port 6790, and answers
// each to the sender's address on port 6789 as "OK+NAME,fields,xor" or "ERR+NAME,code,xor", from
// a state of its own that the set commands change. Commands with a bad checksum are ignored, and
// so are those addressed to another MAC; a wrong password gets ERR+NAME,-9040.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ReaderStandIn
{
    public class AtReader
    {
        public const string DefaultPassword = "ADMIN_PASSWORD_PLACEHOLDER";
        public const string Group = "224.0.0.2";
        public const int CommandPort = 6790;
        public const int ReplyPort = 6789;
        private const string WrongPassword = "-9040";
        private const string BadArgument = "-8997";
        private const string SetFormat = "MMddHHmmyyyy.ss fff";
        private const string GetFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly int tcpPort;
        private readonly string password;
        private readonly string hostName = "UHF-Reader";
        private readonly string nickName = "StandIn";
        private readonly string mac = "00:11:22:33:44:55";
        private readonly string version = "V1.0.0-standin";
        private readonly string cpuUuid = "0123456789abcdef0123456789abcdef";
        private string ip = "127.0.0.1", mask = "255.0.0.0", gateway = "127.0.0.1", dns = "127.0.0.1";
        private bool dhcp;
        private bool crc = true;
        private TimeSpan rtcOffset, clockOffset;
        private readonly Dictionary<string, bool> services = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase)
        {
            { "ssh", true }, { "ntp", true }, { "telnet", false },
        };
        private string ssid = "", encrypt = "none", passphrase = "";
        private Socket listener;
        private UdpClient sender;
        private Thread thread;

        public AtReader(int tcpPort, string password)
        {
            this.tcpPort = tcpPort;
            this.password = password;
        }

        public void Start()
        {
            listener = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Bind(new IPEndPoint(IPAddress.Parse(Group), CommandPort));
            listener.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                new MulticastOption(IPAddress.Parse(Group), IPAddress.Loopback));
            sender = new UdpClient(AddressFamily.InterNetwork);
            thread = new Thread(Receive) { IsBackground = true, Name = "AtReader" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
            }
            if (sender != null)
            {
                sender.Close();
            }
            if (thread != null)
            {
                thread.Join(1000);
            }
        }

        private void Receive()
        {
            byte[] buffer = new byte[2048];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n;
                try
                {
                    n = listener.ReceiveFrom(buffer, ref from);
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }
                string text = Encoding.UTF8.GetString(buffer, 0, n).TrimEnd('\r', '\n', '\0', ' ');
                int comma = text.LastIndexOf(',');
                if (comma < 1 || !ChecksumOk(text, comma))
                {
                    Console.WriteLine("at: ignored {0}", text);
                    continue;
                }
                string reply = Answer(text.Substring(0, comma));
                Console.WriteLine("at: {0} -> {1}", text, reply ?? "(silent)");
                if (reply != null)
                {
                    byte[] data = Encoding.UTF8.GetBytes(WithChecksum(reply));
                    try
                    {
                        sender.Send(data, data.Length, new IPEndPoint(((IPEndPoint)from).Address, ReplyPort));
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("at: reply failed: {0}", e.Message);
                    }
                }
            }
        }

        private static byte Xor(string text)
        {
            byte x = 0;
            foreach (byte b in Encoding.UTF8.GetBytes(text))
            {
                x ^= b;
            }
            return x;
        }

        private static bool ChecksumOk(string text, int comma)
        {
            byte given;
            return byte.TryParse(text.Substring(comma + 1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out given)
                && given == Xor(text.Substring(0, comma + 1));
        }

        private static string WithChecksum(string body)
        {
            return body + "," + Convert.ToString(Xor(body + ","), 16) + "\r\n";
        }

        /// <summary>Returns the reply without its checksum, or null to stay silent.</summary>
        private string Answer(string command)
        {
            int eq = command.IndexOf('=');
            if (!command.StartsWith("AT+", StringComparison.OrdinalIgnoreCase) || eq < 0)
            {
                return null;
            }
            string name = command.Substring(3, eq - 3).ToUpperInvariant();
            string[] a = command.Substring(eq + 1).Split(',');
            string err = "ERR+" + name + ",";
            bool query = a[0] == "?" || (name == "SYSSERVICE" && a.Length > 1 && a[1] == "?");
            // Position of the MAC and of the password in each form that carries them.
            int macAt = -1, pwdAt = -1;
            switch (name)
            {
                case "SYSINFO": case "CPUUUID":
                    return !query || a.Length != 1 ? err + BadArgument
                        : name == "SYSINFO" ? Join("OK+SYSINFO", hostName, nickName, ClientIp(), tcpPort.ToString(), mac)
                        : Join("OK+CPUUUID", cpuUuid, mac, version);
                case "WANN":
                    if (query && a.Length == 1)
                    {
                        return Wann();
                    }
                    macAt = a.Length - 2; pwdAt = a.Length - 1;
                    if (a.Length != 2 && a.Length != 7) return err + BadArgument;
                    break;
                case "VERSION":
                    if (query && a.Length == 1)
                    {
                        return Join("OK+VERSION", cpuUuid, mac, version);
                    }
                    macAt = 0;
                    break;
                case "RFID_STATUS": macAt = 0; break;
                case "SYSRST": case "RFID_RST": macAt = 0; pwdAt = 1; break;
                case "CRC": case "RTC": case "SYSCLOCK":
                    if (query && name == "CRC" && a.Length == 1)
                    {
                        return Join("OK+CRC", crc ? "true" : "false");
                    }
                    macAt = 1; pwdAt = 2;
                    break;
                case "SYSSERVICE": macAt = 2; pwdAt = 3; break;
                case "WIFISETTING": macAt = query ? 1 : 3; pwdAt = query ? -1 : 4; break;
                default:
                    return null;
            }
            if (macAt < 0 || a.Length != Math.Max(macAt, pwdAt) + 1)
            {
                return err + BadArgument;
            }
            if (!string.Equals(a[macAt], mac, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            if (pwdAt >= 0 && a[pwdAt] != password)
            {
                return err + WrongPassword;
            }
            return Apply(name, a, query) ? Reply(name, a) : err + BadArgument;
        }

        /// <summary>Carries out a set command (a query changes nothing); false for a bad value.</summary>
        private bool Apply(string name, string[] a, bool query)
        {
            if (query || name == "VERSION" || name == "RFID_STATUS" || name == "SYSRST" || name == "RFID_RST"
                || (name == "WANN" && a.Length == 2))
            {
                return true;
            }
            switch (name)
            {
                case "WANN":
                    string mode = a[4].ToLowerInvariant();
                    bool on = mode == "dhcp" || mode == "enable" || mode == "on" || mode == "true";
                    if (!on && mode != "static" && mode != "disable" && mode != "off" && mode != "false")
                    {
                        return false;
                    }
                    for (int i = 0; i < 4; i++)
                    {
                        IPAddress parsed;
                        if ((a[i] != "" || !on) && !IPAddress.TryParse(a[i], out parsed))
                        {
                            return false;
                        }
                    }
                    dhcp = on;
                    ip = Keep(a[0], ip); mask = Keep(a[1], mask); gateway = Keep(a[2], gateway); dns = Keep(a[3], dns);
                    return true;
                case "CRC":
                    bool flag;
                    if (!bool.TryParse(a[0], out flag))
                    {
                        return false;
                    }
                    crc = flag;
                    return true;
                case "RTC": case "SYSCLOCK":
                    DateTime t;
                    if (!DateTime.TryParseExact(a[0], SetFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
                    {
                        return false;
                    }
                    if (name == "RTC") rtcOffset = t - DateTime.Now; else clockOffset = t - DateTime.Now;
                    return true;
                case "SYSSERVICE":
                    if (a[1] != "on" && a[1] != "off" || a[0] == "")
                    {
                        return false;
                    }
                    services[a[0]] = a[1] == "on";
                    return true;
                case "WIFISETTING":
                    ssid = a[0]; encrypt = a[1]; passphrase = a[2];
                    return true;
            }
            return false;
        }

        private string Reply(string name, string[] a)
        {
            bool on;
            switch (name)
            {
                case "WANN": return Wann();
                case "VERSION": return Join("OK+VERSION", version, mac);
                case "RFID_STATUS": return Join("OK+RFID_STATUS", mac, "up");
                case "CRC": return Join("OK+CRC", crc ? "true" : "false");
                case "RTC": return Join("OK+RTC", (DateTime.Now + rtcOffset).ToString(GetFormat, CultureInfo.InvariantCulture), mac);
                case "SYSCLOCK": return Join("OK+SYSCLOCK", (DateTime.Now + clockOffset).ToString(GetFormat, CultureInfo.InvariantCulture), mac);
                case "SYSSERVICE": return Join("OK+SYSSERVICE", a[0], services.TryGetValue(a[0], out on) && on ? "on" : "off", mac);
                case "WIFISETTING": return Join("OK+WIFISETTING", ssid, encrypt, passphrase, mac);
                default: return Join("OK+" + name, mac, "ok"); // SYSRST, RFID_RST
            }
        }

        private string Wann()
        {
            return Join("OK+WANN", ip, mask, gateway, dns, dhcp ? "dhcp" : "static", mac, tcpPort.ToString());
        }

        private static string Keep(string given, string old)
        {
            return given == "" ? old : given;
        }

        private static string Join(params string[] fields)
        {
            return string.Join(",", fields);
        }

        /// <summary>The address of a client connected to the TCP port (from /proc/net/tcp), or "".</summary>
        private string ClientIp()
        {
            try
            {
                string port = ":" + tcpPort.ToString("X4");
                foreach (string line in File.ReadAllLines("/proc/net/tcp"))
                {
                    string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (f.Length > 3 && f[3] == "01" && f[1].EndsWith(port))
                    {
                        return new IPAddress(long.Parse(f[2].Substring(0, 8), NumberStyles.HexNumber)).ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
