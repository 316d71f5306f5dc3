/*
 * Builds the text lines sent to an RFID reader as AT commands. Each public builder checks its
 * arguments, fills one of the format templates declared beside it, and hands the result to
 * Util.GetATCommandCRC, which appends a comma, an XOR checksum in hex and CRLF. When a check
 * fails, most builders return "ERROR+" followed by Result.InvalidParameter instead, with no
 * checksum, so the two kinds of result are told apart by that prefix. Templates ending in "=?" are
 * queries with no arguments, while some queries place "?" among other fields. The static templates
 * are never reassigned, so no state carries over between calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace RFID
{
    public class ATCommand
    {
        /// <summary>
        /// Accepts exactly six two-digit uppercase hex pairs joined by colons. For example,
        /// "0A:1B:2C:3D:4E:5F" matches, but the lowercase "0a:1b:2c:3d:4e:5f" and the bare
        /// "0A1B2C3D4E5F" do not.
        /// </summary>
        static private bool IsValidMac(string mac)
        {
            Regex regex = new Regex("^([0-9A-F][0-9A-F]:[0-9A-F][0-9A-F]:[0-9A-F][0-9A-F]:[0-9A-F][0-9A-F]:[0-9A-F][0-9A-F]:[0-9A-F][0-9A-F])$");
            Match match = regex.Match(mac);
            if (match.Success)
                return true;
            else
                return false;
        }

        /// <summary>
        /// {0} takes the heartbeat flag, while the query and bare forms below carry no arguments.
        /// </summary>
        static string AT_HB = "AT+HB={0}";
        static string AT_HB_QUERY = "AT+HB=?";
        static string AT_HB_DATA = "AT+HB";

        /// <summary>
        /// Sends the bare heartbeat command, so with its checksum the line is "AT+HB,18\r\n".
        /// </summary>
        public static string CMD_HB_DATA()
        {
            return Util.GetATCommandCRC(AT_HB_DATA);
        }

        public static string CMD_AT_HB(Constants.Heartbeat hb)
        {
            // The bool is formatted by its own ToString, so the reader sees "AT+HB=True" or
            // "AT+HB=False" with a capital letter, unlike CMD_AT_CRC, which writes lowercase
            // literals.
            var cmd = String.Format(AT_HB, hb == Constants.Heartbeat.ON ? true : false);
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_HB_QUERY(Constants.Heartbeat hb)
        {
            return Util.GetATCommandCRC(AT_HB_QUERY);
        }

        /// <summary>
        /// Four slots, one per antenna, in the order 0 to 3.
        /// </summary>
        static string AT_RFID_ANT = "AT+RFID_ANT={0},{1},{2},{3}";
        static string AT_RFID_ANT_QUERY = "AT+RFID_ANT=?";

        public static string CMD_AT_RFID_ANT(bool ant0, bool ant1, bool ant2, bool ant3)
        {
            // Each antenna flag becomes 1 or 0 in fixed order, so (true, false, false, true) gives
            // "AT+RFID_ANT=1,0,0,1".
            var cmd = string.Format(AT_RFID_ANT, ant0 ? 1 : 0, ant1 ? 1 : 0, ant2 ? 1 : 0, ant3 ? 1 : 0);
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_RFID_ANT_QUERY()
        {
            return Util.GetATCommandCRC(AT_RFID_ANT_QUERY);
        }

        static string AT_RFID_POWER = "AT+RFID_POWER={0},{1},{2},{3}";
        static string AT_RFID_POWER_QUERY = "AT+RFID_POWER=?";

        /// <summary>
        /// One level for all four antennas. The value must lie in 0..30 inclusive and is repeated
        /// into every slot, so 20 gives "AT+RFID_POWER=20,20,20,20".
        /// </summary>
        public static string CMD_AT_RFID_POWER(int powerLevel)
        {
            var ret = "ERROR+";
            // param check
            if (powerLevel < 0 || powerLevel > 30)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // Convert.ToInt16 cannot overflow here because the range check above has already
            // bounded the value to 0..30.
            var cmd = String.Format(AT_RFID_POWER, Convert.ToInt16(powerLevel), Convert.ToInt16(powerLevel), Convert.ToInt16(powerLevel), Convert.ToInt16(powerLevel));
            return Util.GetATCommandCRC(cmd);
        }

        /// <summary>
        /// Per-antenna levels are checked one by one in antenna order. The first value outside
        /// 0..30 returns the error string, so (10, 31, -1, 5) stops at the second argument and
        /// nothing is formatted.
        /// </summary>
        public static string CMD_AT_RFID_POWER(int powerLevel0, int powerLevel1, int powerLevel2, int powerLevel3)
        {
            var ret = "ERROR+";
            // param check
            if (powerLevel0 < 0 || powerLevel0 > 30)
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            if (powerLevel1 < 0 || powerLevel1 > 30)
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            if (powerLevel2 < 0 || powerLevel2 > 30)
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            if (powerLevel3 < 0 || powerLevel3 > 30)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = String.Format(AT_RFID_POWER, Convert.ToInt16(powerLevel0), Convert.ToInt16(powerLevel1), Convert.ToInt16(powerLevel2), Convert.ToInt16(powerLevel3));
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_RFID_POWER_QUERY()
        {
            return Util.GetATCommandCRC(AT_RFID_POWER_QUERY);
        }


        static string AT_RFID_REGION = "AT+RFID_REGION={0}";
        static string AT_RFID_REGION_QUERY = "AT+RFID_REGION=?";

        public static string CMD_AT_RFID_REGION(Constants.Region s)
        {
            // String.Format writes an enum by its member name, not its number, so renaming a
            // Constants.Region member changes the command text the reader receives.
            var cmd = string.Format(AT_RFID_REGION, s);
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_RFID_REGION_QUERY()
        {
            return Util.GetATCommandCRC(AT_RFID_REGION_QUERY);
        }


        static string AT_RFID_MODE = "AT+RFID_MODE={0}";
        static string AT_RFID_MODE_QUERY = "AT+RFID_MODE=?";

        public static string CMD_AT_RFID_MODE(Constants.OperationMode mode)
        {
            // The mode goes out by member name, as the region does above.
            var cmd = string.Format(AT_RFID_MODE, mode);
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_RFID_MODE_QUERY()
        {
            return Util.GetATCommandCRC(AT_RFID_MODE_QUERY);
        }

        static string AT_RFID_TARGET = "AT+RFID_TARGET={0}";
        static string AT_RFID_TARGET_QUERY = "AT+RFID_TARGET=?";

        public static string CMD_AT_RFID_TARGET(Constants.Target target)
        {
            // The target goes out by member name.
            var cmd = string.Format(AT_RFID_TARGET, target);
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_RFID_TARGET_QUERY()
        {
            return Util.GetATCommandCRC(AT_RFID_TARGET_QUERY);
        }

        static string AT_RFID_SESSION = "AT+RFID_SESSION={0}";
        static string AT_RFID_SESSION_QUERY = "AT+RFID_SESSION=?";

        public static string CMD_AT_RFID_SESSION(Constants.Session session)
        {
            // The session goes out by member name.
            var cmd = string.Format(AT_RFID_SESSION, session);
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_RFID_SESSION_QUERY()
        {
            return Util.GetATCommandCRC(AT_RFID_SESSION_QUERY);
        }

        /// <summary>
        /// The three start templates share one millisecond argument and differ only in command
        /// name.
        /// </summary>
        static string AT_RFID_START_INV = "AT+RFID_START_INV={0}";
        static string AT_RFID_START_FINV = "AT+RFID_START_FINV={0}";
        static string AT_RFID_START_INV_ONE = "AT+RFID_START_INV_ONE={0}";

        /// <summary>
        /// mseconds is unsigned, so only the upper bound needs checking. Values 0..99000 inclusive
        /// pass, and the default 0 gives "AT+RFID_START_INV=0".
        /// </summary>
        public static string CMD_AT_RFID_START_INV(uint mseconds = 0)
        {
            var ret = "ERROR+";
            // param check
            if (mseconds > 99000)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = string.Format(AT_RFID_START_INV, mseconds);
            return Util.GetATCommandCRC(cmd);
        }

        /// <summary>
        /// Same 0..99000 limit as CMD_AT_RFID_START_INV.
        /// </summary>
        public static string CMD_AT_RFID_START_FINV(uint mseconds = 0)
        {
            var ret = "ERROR+";
            // param check
            if (mseconds > 99000)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = string.Format(AT_RFID_START_FINV, mseconds);
            return Util.GetATCommandCRC(cmd);
        }

        /// <summary>
        /// Same 0..99000 limit as the other two start builders.
        /// </summary>
        public static string CMD_AT_RFID_START_INV_ONE(uint mseconds = 0)
        {
            var ret = "ERROR+";
            // param check
            if (mseconds > 99000)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = string.Format(AT_RFID_START_INV_ONE, mseconds);
            return Util.GetATCommandCRC(cmd);
        }



        static string AT_RFID_STOP_INV = "AT+RFID_STOP_INV";

        public static string CMD_AT_RFID_STOP_INV()
        {
            return Util.GetATCommandCRC(AT_RFID_STOP_INV);
        }

        static string AT_RFID_FILTER = "AT+RFID_FILTER={0},{1},{2},{3}";
        static string AT_RFID_CLS_FILTER = "AT+RFID_CLS_FILTER";

        /// <summary>
        /// Filter must be a non-empty hex string and offset non-negative. The bank is written by
        /// enum member name and bMatch as "True" or "False", giving
        /// "AT+RFID_FILTER=&lt;bank&gt;,&lt;offset&gt;,&lt;hex&gt;,True" for a match.
        /// </summary>
        public static string CMD_AT_RFID_FILTER(Constants.MemoryBank mb, int offset, string Filter, bool bMatch)
        {
            var ret = "ERROR+";

            Regex regex = new Regex("^[0-9A-Fa-f]*$");
            // The hex pattern uses "*", so an empty string passes here and is rejected only by the
            // null-or-empty check further down. A null skips this test rather than reaching
            // IsMatch.
            if (Filter != null && !regex.IsMatch(Filter))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // param check
            if (offset < 0)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // param check
            if (Filter == null || Filter.Equals(""))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = string.Format(AT_RFID_FILTER, mb, offset, Filter, bMatch);
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_RFID_CLS_FILTER()
        {
            return Util.GetATCommandCRC(AT_RFID_CLS_FILTER);
        }


        /// <summary>
        /// Six fields in order: bank, offset, data, EPC length, password, match flag.
        /// </summary>
        static string AT_RFID_WRITE = "AT+RFID_WRITE={0},{1},{2},{3},{4},{5}";

        /// <summary>
        /// Checks run in a fixed order (offset, epcLength, data present, password present, then
        /// both hex), and the first failure returns. Hex digits of either case pass and are sent
        /// unchanged.
        /// </summary>
        public static string CMD_AT_RFID_WRITE(Constants.MemoryBank mb, int offset, string data, int epcLength, string password, bool bMatch)
        {
            var ret = "ERROR+";

            // Built once per call and shared by the data and password tests below.
            Regex regex = new Regex("^[0-9A-Fa-f]*$");

            // param check
            if (offset < 0)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // param check
            if (epcLength < 0)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // param check
            if (data == null || data.Equals(""))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // param check
            if (password == null || password.Equals(""))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // Both strings are already known non-null and non-empty here, so IsMatch never
            // receives null.
            if (!regex.IsMatch(data) || !regex.IsMatch(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = string.Format(AT_RFID_WRITE, mb, offset, data, epcLength, password, bMatch);
            return Util.GetATCommandCRC(cmd);
        }


        /// <summary>
        /// Four fields: bank, offset, length, password.
        /// </summary>
        static string AT_RFID_READ = "AT+RFID_READ={0},{1},{2},{3}";

        /// <summary>
        /// Offset and len must be non-negative, and password must be a non-empty hex string. A len
        /// of 0 passes the check and is sent as is.
        /// </summary>
        public static string CMD_AT_RFID_READ(Constants.MemoryBank mb, int offset, int len, string password)
        {
            var ret = "ERROR+";
            Regex regex = new Regex("^[0-9A-Fa-f]*$");

            // param check
            if (offset < 0)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // param check
            if (len < 0)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // param check
            if (password == null || password.Equals(""))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            if (!regex.IsMatch(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = string.Format(AT_RFID_READ, mb, offset, len, password);
            return Util.GetATCommandCRC(cmd);
        }

        static string AT_RFID_LOCK = "AT+RFID_LOCK={0},{1},{2}";

        /// <summary>
        /// Bank, password and lock data, one placeholder each; password and data must be non-empty
        /// hex strings.
        /// </summary>
        public static string CMD_AT_RFID_LOCK(Constants.MemoryBank mb, string password, string data)
        {
            var ret = "ERROR+";
            Regex regex = new Regex("^[0-9A-Fa-f]*$");

            // param check
            if (password == null || password.Equals(""))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            // param check
            if (data == null || data.Equals(""))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            if (!regex.IsMatch(data) || !regex.IsMatch(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = string.Format(AT_RFID_LOCK, mb, password, data);
            return Util.GetATCommandCRC(cmd);
        }

        static string AT_RFID_Channel = "AT+RFID_Channel={0}";

        /// <summary>
        /// Every frequency must lie in 860.0..960.0 inclusive, and an empty array passes with no
        /// channels. Values are written with a decimal point whatever the culture, so they don't
        /// merge with the list separators.
        /// </summary>
        public static string CMD_AT_RFID_Channel(double[] freList)
        {
            // ret starts as the error prefix. Once every frequency passes, it is overwritten with
            // the formatted command before the checksum is added.
            var ret = "ERROR+";
            // param check
            if (freList == null)
            {
                ret += Result.InvalidParameter;
                return ret;
            }


            // param check

            foreach (var fre in freList)
            {
                if (fre < 860.0 || fre > 960.0)
                {
                    ret += Result.InvalidParameter;
                    return ret;
                }
            }

            // {902.75, 915.25} joins to "902.75,915.25", giving "AT+RFID_Channel=902.75,915.25";
            // an empty array gives "AT+RFID_Channel=".
            var data = String.Join(",", freList.Select(fre => fre.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            ret = String.Format(AT_RFID_Channel, data);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_RFID_ChannelStatus = "AT+RFID_ChannelStatus=?";

        public static string CMD_AT_RFID_ChannelStatus()
        {
            return Util.GetATCommandCRC(AT_RFID_ChannelStatus);
        }

        static string AT_RFID_AntennaCheck = "AT+RFID_AntennaCheck";

        public static string CMD_AT_RFID_AntennaCheck()
        {
            return AT_RFID_AntennaCheck;
        }

        static string AT_RFID_GPI_MODE = "AT+RFID_GPI_MODE={0},{1}";

        public string CMD_AT_RFID_GPI_MODE(Constants.GPI gpiNum, Constants.GpiMode mode)
        {
            // gpiNum goes out as its underlying number through Convert.ToInt16, while mode goes
            // out by member name, so the two fields use different encodings.
            var cmd = string.Format(AT_RFID_GPI_MODE, Convert.ToInt16(gpiNum), mode);
            return Util.GetATCommandCRC(cmd);
        }

        static string AT_RFID_GPO = "AT+RFID_GPO={0},{1}";

        public static string CMD_AT_RFID_GPO(Constants.GPO gpo, Constants.GpoLevel level)
        {
            // Same mix as the GPI builder: the output is sent as a number and the level by member
            // name.
            var cmd = string.Format(AT_RFID_GPO, Convert.ToInt16(gpo), level);
            return Util.GetATCommandCRC(cmd);
        }

        static string AT_RFID_NName = "AT+RFID_NName={0}";
        static string AT_RFID_NName_QUERY = "AT+RFID_NName=?";

        /// <summary>
        /// The nickname is rejected when null, empty or containing '\n'. Any other text, commas
        /// included, is placed into the command unchanged.
        /// </summary>
        public static string CMD_AT_RFID_NName(string nickname)
        {
            var ret = "ERROR+";
            // param check
            if (nickname == null || nickname.Equals(""))
            {
                ret += Result.InvalidParameter;
            }
            else
            {
                if (nickname.IndexOf('\n') > -1)
                {
                    ret += Result.InvalidParameter;
                }
                else
                    ret = String.Format(AT_RFID_NName, nickname);
            }
            return Util.GetATCommandCRC(ret);
        }


        public static string CMD_AT_RFID_NName_QUERY()
        {
            return Util.GetATCommandCRC(AT_RFID_NName_QUERY);
        }

        static string AT_RFID_Version = "AT+RFID_Version";

        public static string CMD_AT_RFID_Version()
        {
            return Util.GetATCommandCRC(AT_RFID_Version);
        }

        static string AT_RFID_SAVECONF = "AT+RFID_SAVECONF";

        public static string CMD_AT_RFID_SAVECONF()
        {
            return Util.GetATCommandCRC(AT_RFID_SAVECONF);
        }

        static string AT_RFID_DefaultConfig = "AT+RFID_DefaultConfig";

        public static string CMD_AT_RFID_DefaultConfig()
        {
            return Util.GetATCommandCRC(AT_RFID_DefaultConfig);
        }

        static string AT_DISCONNECT = "AT+DISCONNECT";

        public static string CMD_AT_DISCONNECT()
        {
            return Util.GetATCommandCRC(AT_DISCONNECT);
        }

        static string AT_RFID_RSSIFILTER = "AT+TAG_RSSIFILTER={0}";
        static string AT_RFID_RSSIFILTER_QUERY = "AT+TAG_RSSIFILTER=?";

        /// <summary>
        /// Only values above zero are rejected; zero and every negative value pass. For example,
        /// -65.5 gives "AT+TAG_RSSIFILTER=-65.5" where the current culture uses a point as decimal
        /// separator.
        /// </summary>
        public static string CMD_AT_RFID_RSSIFILTER(double RSSI)
        {
            var ret = "ERROR+";

            // param check
            if (RSSI > 0)
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            var cmd = string.Format(AT_RFID_RSSIFILTER, RSSI);
            return Util.GetATCommandCRC(cmd);
        }

        public static string CMD_AT_RFID_RSSIFILTER_QUERY()
        {
            return Util.GetATCommandCRC(AT_RFID_RSSIFILTER_QUERY);
        }


        static string AT_CRC = "AT+CRC={0},{1},{2}";
        static string AT_CRC_QUERY = "AT+CRC=?";

        /// <summary>
        /// mac and password must be non-empty. crc is written as lowercase "true" or "false", so ON
        /// gives "AT+CRC=true,&lt;mac&gt;,&lt;password&gt;".
        /// </summary>
        public static string CMD_AT_CRC(Constants.CRC crc, string mac, string password)
        {
            var ret = "ERROR+";
            if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            ret = String.Format(AT_CRC, (crc == Constants.CRC.ON ? "true" : "false"), mac, password);
            return Util.GetATCommandCRC(ret);
        }

        public static string CMD_AT_CRC_QUERY()
        {
            return Util.GetATCommandCRC(AT_CRC_QUERY);
        }

        static string AT_VERSION_QUERY = "AT+VERSION=?";
        static string AT_VERSION_BY_MAC = "AT+VERSION={0}";

        public static string CMD_AT_VERSION_QUERY()
        {
            return Util.GetATCommandCRC(AT_VERSION_QUERY);
        }

        public static string CMD_AT_VERSION_BY_MAC(string MAC)
        {
            // MAC is inserted without checks, and String.Format writes a null as an empty field,
            // giving "AT+VERSION=".
            var cmd = String.Format(AT_VERSION_BY_MAC, MAC);
            return Util.GetATCommandCRC(cmd);
        }


        static string AT_SYSINFO = "AT+SYSINFO=?";

        public static string CMD_AT_SYSINFO()
        {
            return Util.GetATCommandCRC(AT_SYSINFO);
        }

        static string AT_WANN_QUERY = "AT+WANN=?";

        public static string CMD_AT_WANN_QUERY()
        {
            return Util.GetATCommandCRC(AT_WANN_QUERY);
        }

        /// <summary>
        /// Seven fields: ip, netmask, gateway, dns, addressing mode, mac, password.
        /// </summary>
        static string AT_WANN = "AT+WANN={0},{1},{2},{3},{4},{5},{6}";

        /// <summary>
        /// With DHCP.OFF all six strings must be non-empty. With DHCP on, only mac and password are
        /// required, and null address fields become empty, e.g.
        /// "AT+WANN=,,,,dhcp,&lt;mac&gt;,&lt;password&gt;".
        /// </summary>
        public static string CMD_AT_WANN(string ip, string netmask, string gateway, string dns, Constants.DHCP dhcp, string mac, string password)
        {
            var ret = "ERROR+";
            if (dhcp == Constants.DHCP.OFF)
            {
                if (string.IsNullOrEmpty(ip) || string.IsNullOrEmpty(netmask) || string.IsNullOrEmpty(gateway) || string.IsNullOrEmpty(dns) || string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
                {
                    ret += Result.InvalidParameter;
                    return ret;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
                {
                    ret += Result.InvalidParameter;
                    return ret;
                }
            }

            // mac is lowercased before sending. It is known non-null here because both branches
            // above reject an empty one.
            ret = String.Format(AT_WANN, ip, netmask, gateway, dns, dhcp == Constants.DHCP.ON ? "dhcp" : "static", mac.ToLower(), password);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_SYSRST = "AT+SYSRST={0},{1}";

        /// <summary>
        /// Both fields must be non-empty; nothing else about them is checked.
        /// </summary>
        public static string CMD_AT_SYSRST(string mac, string password)
        {
            var ret = "ERROR+";
            if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            ret = String.Format(AT_SYSRST, mac, password);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_RFID_RST = "AT+RFID_RST={0},{1}";

        /// <summary>
        /// Same requirement as the system reset: non-empty mac and password.
        /// </summary>
        public static string CMD_AT_RFID_RST(string mac, string password)
        {
            var ret = "ERROR+";
            if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            ret = String.Format(AT_RFID_RST, mac, password);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_RFID_STATUS = "AT+RFID_STATUS={0}";

        /// <summary>
        /// Only the MAC is required, filling the single field.
        /// </summary>
        public static string CMD_AT_RFID_STATUS(string mac)
        {
            var ret = "ERROR+";
            if (string.IsNullOrEmpty(mac))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            ret = String.Format(AT_RFID_STATUS, mac);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_CPUUUID_QUERY = "AT+CPUUUID=?";

        public static string CMD_AT_CPUUUID_QUERY()
        {
            return Util.GetATCommandCRC(AT_CPUUUID_QUERY);
        }

        static string AT_WIFI_QUERY = "AT+WIFISETTING=?,{0}";

        /// <summary>
        /// The "?" marker comes before the target MAC here, giving "AT+WIFISETTING=?,&lt;mac&gt;".
        /// </summary>
        public static string CMD_AT_WIFI_QUERY(string targetmac)
        {
            var ret = "ERROR+";
            if (string.IsNullOrEmpty(targetmac))
            {
                ret += Result.InvalidParameter;
                return ret;
            }

            ret = String.Format(AT_WIFI_QUERY, targetmac);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_WIFI_SETTING = "AT+WIFISETTING={0},{1},{2},{3},{4}";

        /// <summary>
        /// Only targetmac and password are required. ssid, encrypt and passphrase may be empty or
        /// null, and then they leave empty fields.
        /// </summary>
        public static string CMD_AT_WIFI(string ssid, string encrypt, string passphrase, string targetmac, string password)
        {
            var ret = "ERROR+";
            if (string.IsNullOrEmpty(targetmac) || string.IsNullOrEmpty(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            ret = String.Format(AT_WIFI_SETTING, ssid, encrypt, passphrase, targetmac, password);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_RTC = "AT+RTC={0},{1},{2}";
        /// <summary>
        /// This query carries mac and password after "?", unlike the plain "=?" queries, which take
        /// none.
        /// </summary>
        static string AT_RTC_QUERY = "AT+RTC=?,{0},{1}";


        /// <summary>
        /// All three fields must be non-empty, and datestr is sent as given.
        /// </summary>
        public static string CMD_AT_RTC(string datestr, string mac, string password)
        {
            var ret = "ERROR+";
            if ((string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password)) || string.IsNullOrEmpty(datestr))
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            ret = String.Format(AT_RTC, datestr, mac, password);
            return Util.GetATCommandCRC(ret);
        }

        public static string CMD_AT_RTC_QUERY(string mac, string password)
        {
            var ret = "ERROR+";
            if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            ret = String.Format(AT_RTC_QUERY, mac, password);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_SYSCLOCK = "AT+SYSCLOCK={0},{1},{2}";
        static string AT_SYSCLOCK_QUERY = "AT+SYSCLOCK=?,{0},{1}";

        public static string CMD_AT_SYSCLOCK_QUERY(string mac, string password)
        {
            var ret = "ERROR+";
            if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            ret = String.Format(AT_SYSCLOCK_QUERY, mac, password);
            return Util.GetATCommandCRC(ret);
        }

        /// <summary>
        /// Same checks and field order as CMD_AT_RTC.
        /// </summary>
        public static string CMD_AT_SYSCLOCK(string str, string mac, string password)
        {
            var ret = "ERROR+";
            if ((string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password)) || string.IsNullOrEmpty(str))
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            ret = String.Format(AT_SYSCLOCK, str, mac, password);
            return Util.GetATCommandCRC(ret);
        }

        static string AT_SYSSERVICE = "AT+SYSSERVICE={0},{1},{2},{3}";
        /// <summary>
        /// The query keeps the service name first and puts "?" in the status slot, e.g.
        /// "AT+SYSSERVICE=&lt;name&gt;,?,&lt;mac&gt;,&lt;password&gt;".
        /// </summary>
        static string AT_SYSSERVICE_QUERY = "AT+SYSSERVICE={0},?,{1},{2}";

        public static string CMD_AT_SYSSERVICE_QUERY(string servicename, string mac, string password)
        {
            var ret = "ERROR+";
            if ((string.IsNullOrEmpty(servicename) || string.IsNullOrEmpty(mac)) || string.IsNullOrEmpty(password))
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            ret = String.Format(AT_SYSSERVICE_QUERY, servicename, mac, password);
            return Util.GetATCommandCRC(ret);
        }

        public static string CMD_AT_SYSSERVICE(string servicename, bool status, string mac, string password)
        {
            var ret = "ERROR+";
            if ((string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password)) || string.IsNullOrEmpty(servicename))
            {
                ret += Result.InvalidParameter;
                return ret;
            }
            // status is written as "on" or "off" rather than a bool's "True" or "False".
            ret = String.Format(AT_SYSSERVICE, servicename, status == true ? "on" : "off", mac, password);
            return Util.GetATCommandCRC(ret);
        }
    }
}
