using System;
using System.Collections;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace CommandDemo
{
    public partial class CommandForm : Form
    {
        /// <summary>
        /// Wraps a received packet for display. Every Show method reads the payload from index 5
        /// onward and writes to form controls, so it must run on the form's UI thread.
        /// </summary>
        private sealed class PacketDisplay
        {
            public CommandForm form;

            public byte[] packetData;

            public PacketDisplay()
            {
            }

            internal void ShowSession()
            {
                // 240 selects the Dev button and 0 to 3 select the matching session. Any other
                // value is logged and the current selection is left unchanged.
                switch (packetData[5])
                {
                    case 240:
                        form.radioButtonSessionDev.Checked = true;
                        break;
                    case 0:
                        form.radioButtonSession0.Checked = true;
                        break;
                    case 1:
                        form.radioButtonSession1.Checked = true;
                        break;
                    case 2:
                        form.radioButtonSession2.Checked = true;
                        break;
                    case 3:
                        form.radioButtonSession3.Checked = true;
                        break;
                    default:
                        form.printLog("\tGet Session:Invalid!!!");
                        break;
                }
            }

            internal void ShowAntiCollisionMode()
            {
                // Only 0 and 1 map to combo items. Other values are logged and the selection is
                // left as it was.
                switch (packetData[5])
                {
                    case 0:
                        form.comboBoxAntiCol.SelectedIndex = 0;
                        break;
                    case 1:
                        form.comboBoxAntiCol.SelectedIndex = 1;
                        break;
                    default:
                        form.printLog("\tGet Anti-collision Mode:Invalid!!!");
                        break;
                }
            }

            internal void ShowQueryParameters()
            {
                // Shift binds tighter than &, so each line is (byte >> n) & mask. Byte 5 holds DR
                // in bit 7, M in bits 6-5, TRext in bit 4, Sel in bits 3-2 and Session in bits
                // 1-0. Byte 6 holds Target in bit 7 and Q in bits 6-3. For example, byte 6 = 0x28
                // gives Target 0 and Q 5. There is no catch here, so each combo needs an item for
                // every index its mask allows: Q needs items 0 to 15.
                form.comboBoxQryDr.SelectedIndex = packetData[5] >> 7 & 1;
                form.comboBoxQryM.SelectedIndex = packetData[5] >> 5 & 3;
                form.comboBoxQryTRext.SelectedIndex = packetData[5] >> 4 & 1;
                form.comboBoxQrySel.SelectedIndex = packetData[5] >> 2 & 3;
                form.comboBoxQrySession.SelectedIndex = packetData[5] & 3;
                form.comboBoxQryTarget.SelectedIndex = packetData[6] >> 7 & 1;
                form.comboBoxQryQ.SelectedIndex = packetData[6] >> 3 & 15;
            }

            internal void ShowSelectParameters()
            {
                // Any exception, such as a short packet or an index past a combo's items, ends the
                // update silently. Fields set before the failure keep their new values.
                try
                {
                    // Byte 5 holds Target in bits 7-5, Action in bits 4-2 and MemBank in bits 1-0.
                    // Bytes 6 and 7 are not read.
                    form.comboBoxSelTarget.SelectedIndex = packetData[5] >> 5 & 7;
                    form.comboBoxSelAction.SelectedIndex = packetData[5] >> 2 & 7;
                    form.comboBoxSelMemBank.SelectedIndex = packetData[5] & 3;
                    // The pointer is big-endian in bytes 8-9 and is shown as four hex digits. For
                    // example, 0x00, 0x20 shows as "0020".
                    form.tbSelPointer.Text = (packetData[8] << 8 | packetData[9]).ToString("X04");
                    // The length in byte 10 counts mask bits.
                    form.tbSelLength.Text = packetData[10].ToString();
                    form.comboBoxSelTruncate.SelectedIndex = packetData[11] >> 7 & 1;
                    StringBuilder mask = new StringBuilder();
                    // + binds tighter than >>, so this is the byte count rounded up: 12 bits gives
                    // (12 + 7) >> 3 = 2 mask bytes, read from index 12 on. Length 0 leaves the
                    // mask empty.
                    for (int x = 0; x < packetData[10] + 7 >> 3; x++)
                    {
                        mask.Append(packetData[x + 12].ToString("X02"));
                    }
                    form.tbSelMask.Text = mask.ToString();
                }
                catch
                {
                }
            }

            internal void ShowChannel()
            {
                // The channel is set as text, not as an index, so a value missing from the list
                // still shows.
                form.cbCh.Text = packetData[5].ToString();
            }

            internal void ShowRegion()
            {
                // Codes other than these three change nothing and log nothing.
                switch (packetData[5])
                {
                    case 33:
                        form.fccRb.Checked = true;
                        break;
                    case 82:
                        // Code 82 is shared by the CCC and NCC buttons. An existing choice between
                        // the two is kept, and CCC is checked only when neither is.
                        if (!form.cccRb.Checked && !form.nccRb.Checked)
                        {
                            form.cccRb.Checked = true;
                        }
                        break;
                    case 17:
                        form.koreaRb.Checked = true;
                        break;
                }
            }

            internal void ShowFhLbt()
            {
                // Each time is a big-endian 16-bit value taken from two bytes.
                form.tbReadTime.Text = (packetData[5] << 8 | packetData[6]).ToString();
                form.tbIdleTime.Text = (packetData[7] << 8 | packetData[8]).ToString();
                form.tbCwSenseTime.Text = (packetData[9] << 8 | packetData[10]).ToString();
                // The cast to short keeps the sign. 0xFF, 0x9C gives -100, which shows as "-10.0".
                // Without the cast, the value would be read as 65436.
                form.tbLbtRfLevel.Text = ((short)(packetData[11] << 8 | packetData[12]) / 10f).ToString("F1");
                // Bytes 13 and 14 together select the mode. Both zero clears all four boxes. In
                // the other branches only the chosen box is checked, and the other three keep
                // their earlier state.
                if (packetData[13] == 0 && packetData[14] == 0)
                {
                    form.cbFH.Checked = false;
                    form.cbLBT.Checked = false;
                    form.cbFHwithLBT.Checked = false;
                    form.cbLBTwithFH.Checked = false;
                }
                else if (packetData[13] < packetData[14])
                {
                    if (packetData[13] == 0)
                    {
                        form.cbLBT.Checked = true;
                    }
                    else
                    {
                        form.cbLBTwithFH.Checked = true;
                    }
                }
                else
                {
                    // Equal non-zero values also land here and check FH with LBT.
                    if (packetData[14] == 0)
                    {
                        form.cbFH.Checked = true;
                    }
                    else
                    {
                        form.cbFHwithLBT.Checked = true;
                    }
                }
            }
        }

        private sealed class VersionDisplay
        {
            public string ver;

            public CommandForm.PacketDisplay owner;

            public VersionDisplay()
            {
            }

            internal void ShowVersion()
            {
                // Only trailing NUL characters are removed. NULs inside the string stay.
                owner.form.label_FWversion.Text = ver.TrimEnd("\0".ToCharArray());
            }
        }

        private sealed class TagDisplay
        {
            public string tagStr;

            public CommandForm.PacketDisplay owner;

            public TagDisplay()
            {
            }

            internal void ShowTag()
            {
                owner.form.accessTb.Text = tagStr;
            }
        }

        private sealed class HoppingDisplay
        {
            public byte tablesize;

            public CommandForm.PacketDisplay owner;

            public HoppingDisplay()
            {
            }

            /// <summary>
            /// The first tablesize entries of form.getRfidChannelIndex are used as item indices, so
            /// it must hold at least that many. Boxes are only checked here, never unchecked.
            /// </summary>
            internal void CheckHoppingChannels()
            {
                for (int i = 0; i < tablesize; i++)
                {
                    owner.form.checkedListBoxHopping.SetItemChecked((int)owner.form.getRfidChannelIndex[i], true);
                }
            }
        }

        /// <summary>
        /// It takes no arguments and returns nothing, which matches the Show methods above.
        /// </summary>
        private delegate void crossThreadUpdateUI();
    }

    public class ListTag
    {
        /// <summary>
        /// All fields start as empty strings, not null.
        /// </summary>
        public string EPC = "";

        public string TID = "";

        public string PC = "";

        public string PORT = "";

        public string RSSI = "";

        public ListTag()
        {
        }
    }

    internal class ListViewColumnSorter : IComparer
    {
        private int ColumnToSort;

        private SortOrder OrderOfSort;

        private CaseInsensitiveComparer ObjectCompare;

        public ListViewColumnSorter()
        {
            ColumnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// Sorting is by the sub-item text of ColumnToSort, compared as strings without regard to
        /// case. Numbers therefore sort by text: "10" comes before "9". Both items must have that
        /// column.
        /// </summary>
        public int Compare(object x, object y)
        {
            int result;
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;
            result = ObjectCompare.Compare(itemX.SubItems[ColumnToSort].Text, itemY.SubItems[ColumnToSort].Text);
            if (OrderOfSort == SortOrder.Ascending)
            {
                return result;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                return -result;
            }
            else
            {
                // With SortOrder.None every pair compares equal.
                return 0;
            }
        }

        public int SortColumn
        {
            get
            {
                return ColumnToSort;
            }
            set
            {
                ColumnToSort = value;
            }
        }

        public SortOrder Order
        {
            get
            {
                return OrderOfSort;
            }
            set
            {
                OrderOfSort = value;
            }
        }
    }

    public class RcpProtocol
    {
        /// <summary>
        /// Some names below share a value: 179, 216, 218, 221 and 255 each appear twice, and 0 is
        /// used three times. A switch cannot list two names with the same value as separate cases.
        /// </summary>
        public const byte PREAMBLE = 187;
        public const byte ENDMARK = 126;
        public const byte HEADER_CMD = 0;
        public const byte RCP_MSG_CMD = 0;
        public const byte RCP_MSG_RSP = 1;
        public const byte RCP_MSG_NOTI = 2;
        public const byte RCP_MSG_TEST = 3;
        public const byte RCP_MSG_CAP = 4;
        public const byte RCP_CMD_INVALID = 0;
        public const byte RCP_CMD_CTL_RD_PWR = 1;
        public const byte RCP_CMD_CTL_RD_CON = 2;
        public const byte RCP_CMD_GET_RD_INF = 3;
        public const byte RCP_CMD_GET_SIG_ST = 4;
        public const byte RCP_CMD_SET_SIG_ST = 5;
        public const byte RCP_CMD_GET_REGION = 6;
        public const byte RCP_CMD_SET_REGION = 7;
        public const byte RCP_CMD_CTL_RESET = 8;
        public const byte RCP_CMD_GET_C_SEL_PARM = 11;
        public const byte RCP_CMD_SET_C_SEL_PARM = 12;
        public const byte RCP_CMD_GET_C_QRY_PARM = 13;
        public const byte RCP_CMD_SET_C_QRY_PARM = 14;
        public const byte RCP_CMD_GET_AT_RD_PARM = 15;
        public const byte RCP_CMD_SET_AT_RD_PARM = 16;
        public const byte RCP_CMD_GET_CH = 17;
        public const byte RCP_CMD_SET_CH = 18;
        public const byte RCP_CMD_GET_FH_LBT = 19;
        public const byte RCP_CMD_SET_FH_LBT = 20;
        public const byte RCP_CMD_GET_MODULE_TX_PWR = 21;
        public const byte RCP_CMD_SET_MODULE_TX_PWR = 22;
        public const byte RCP_CMD_SET_CW = 23;
        public const byte RCP_CMD_SET_ANTENNA = 27;
        public const byte RCP_CMD_READ_C_UII = 34;
        public const byte RCP_CMD_READ_C_UII_RSSI = 35;
        public const byte RCP_CMD_READ_C_UII_DT = 36;
        public const byte RCP_CMD_READ_C_UII_TID = 37;
        public const byte RCP_CMD_READ_C_EX = 38;
        public const byte RCP_CMD_READ_C_DT = 41;
        public const byte RCP_CMD_READ_C_DT_EX = 42;
        public const byte RCP_CMD_READ_MAGNUS_S_SENSOR = 43;
        public const byte RCP_CMD_GET_SESSION = 46;
        public const byte RCP_CMD_SET_SESSION = 47;
        public const byte RCP_CMD_GET_HOPPING_TBL = 48;
        public const byte RCP_CMD_SET_HOPPING_TBL = 49;
        public const byte RCP_CMD_GET_MODULATION = 50;
        public const byte RCP_CMD_SET_MODULATION = 51;
        public const byte RCP_CMD_GET_ANTICOL_MODE = 52;
        public const byte RCP_CMD_SET_ANTICOL_MODE = 53;
        public const byte RCP_CMD_STRT_AUTO_READ = 39;
        public const byte RCP_CMD_STOP_AUTO_READ = 40;
        public const byte RCP_CMD_STRT_AUTO_READ_EX = 54;
        public const byte RCP_CMD_STOP_AUTO_READ_EX = 55;
        public const byte RCP_CMD_STRT_AUTO_READ_RSSI = 56;
        public const byte RCP_CMD_STOP_AUTO_READ_RSSI = 57;
        public const byte RCP_CMD_START_AUTO_READ_MULTI = 58;
        public const byte RCP_CMD_START_AUTO_READ_RFM = 59;
        public const byte RCP_CMD_START_AUTO_READ_EM = 60;
        public const byte RCP_CMD_WRIT_C_DT = 70;
        public const byte RCP_CMD_BLOCKWRITE_C_DT = 71;
        public const byte RCP_CMD_BLOCKERASE_C_DT = 72;
        public const byte RCP_CMD_KILL_RECOM_C = 101;
        public const byte RCP_CMD_SET_GAIN_CTRL = 102;
        public const byte RCP_CMD_GET_GAIN_CTRL = 103;
        public const byte RCP_CMD_LOCK_C = 130;
        public const byte RCP_CMD_PERMALOCK_C = 131;
        public const byte RCP_CMD_SET_DOWNLOAD = 177;
        public const byte RCP_CMD_SET_DUMP = 179;
        public const byte RCP_CMD_SET_MODEM92_REG = 141;
        public const byte RCP_CMD_GET_MODEM92_REG = 142;
        public const byte RCP_CMD_GET_LAST_RST = 161;
        public const byte RCP_CMD_STRT_TEST_MOD = 162;
        public const byte RCP_CMD_STOP_TEST_MOD = 163;
        public const byte RCP_CMD_STRT_RX_TEST = 164;
        public const byte RCP_CMD_STOP_RX_TEST = 165;
        public const byte RCP_CMD_SET_MODEM_REG = 166;
        public const byte RCP_CMD_SET_RF_REG = 167;
        public const byte RCP_CMD_GET_MODEM_REG = 168;
        public const byte RCP_CMD_GET_RF_REG = 169;
        public const byte RCP_CMD_SET_BEEP_ONOFF = 171;
        public const byte RCP_CMD_ISP_DUMP = 179;
        public const byte RCP_CMD_SET_ANT_PATH = 180;
        public const byte RCP_CMD_GET_IAP_VER = 182;
        public const byte RCP_GET_TEMPERATURE = 183;
        public const byte RCP_CMD_SET_TX_OFFSET = 184;
        public const byte RCP_CMD_GET_TX_OFFSET = 185;
        public const byte RCP_CMD_SET_MOD_DEPTH = 188;
        public const byte RCP_CMD_SET_MODULE_TABLE = 189;
        public const byte RCP_CMD_SET_DELI = 190;
        public const byte RCP_CMD_SET_MOD_BLF = 191;
        public const byte RCP_CMD_GET_RX_GAIN = 192;
        public const byte RCP_CMD_SET_RX_GAIN = 193;
        public const byte RCP_CMD_GET_TX_PWR = 194;
        public const byte RCP_CMD_SET_TX_PWR = 195;
        public const byte RCP_CMD_GET_RSSI = 197;
        public const byte RCP_CMD_SCAN_RSSI = 198;
        public const byte RCP_CMD_SET_INDUCTOR = 196;
        public const byte RCP_CMD_SET_SAW_FILTER = 200;
        public const byte RCP_CMD_SET_DTC = 201;
        public const byte RCP_CMD_GET_DTC_RESULT = 202;
        public const byte RCP_CMD_GET_DTC = 203;
        public const byte RCP_CMD_GET_SUPPORT_REGION = 204;
        public const byte RCP_CMD_SET_SUPPORT_REGION = 205;
        public const byte RCP_SET_INT_PARAM = 208;
        public const byte RCP_UPDATE_FLASH = 210;
        public const byte RCP_ERASE_FLASH = 211;
        public const byte RCP_GET_REGISTRY_ITEM = 212;
        public const byte RCP_SET_REGISTRY_ITEM = 213;
        public const byte RCP_GET_MSG_BUF_CNT = 216;
        public const byte RCP_SET_LT = 218;
        public const byte RCP_CMD_GET_MODULE_PWR_TBL = 216;
        public const byte RCP_GET_ADC = 221;
        public const byte RCP_CMD_SET_MODULE_PWR_TBL = 217;
        public const byte RCP_CMD_GET_FB_PARAM = 218;
        public const byte RCP_CMD_SET_FB_PARAM = 219;
        public const byte RCP_CMD_SET_PART_NUMBER = 220;
        public const byte RCP_CMD_CALC_DTC = 221;
        public const byte CUST_RCP_CMD_SET_READERMODE = 225;
        public const byte RCP_CMD_ATTENUATOR_CTRL = 226;
        public const byte RCP_CMD_GET_FH_MODE = 229;
        public const byte RCP_CMD_SET_FH_MODE = 230;
        public const byte RCP_CMD_GET_FH_MODE_REF_LEVEL = 231;
        public const byte RCP_CMD_SET_FH_MODE_REF_LEVEL = 232;
        public const byte RCP_RSP_BOOTLOADER_ALARM = 239;
        public const byte RCP_CMD_HEARTBEAT = 241;
        public const byte RCP_CMD_FEEDDOG = 242;
        public const byte RCP_CMD_STOPFEEDDOG = 243;
        public const byte RCP_CMD_OPEN = 244;
        public const byte RCP_CMD_CLOSE = 245;
        public const byte RCP_CMD_SET_HEARTBEAT = 246;
        public const byte RCP_CMD_SET_READER_HBSEND = 247;
        public const byte RCP_CMD_NACK = 255;
        public const byte RCP_RSP_FAILURE = 255;

        public RcpProtocol()
        {
        }

        public enum InfoType : byte
        {
            RDR_MODEL = 0,

            RDR_SN = 1,

            RDR_MANFACT = 2,

            RDR_FREQ = 3,

            RDR_TAG_TYPE = 4,

            RDR_FW_TIME = 160,

            RDR_CHIP_VER = 161
        }
    }

    internal class SerialClient : IClient
    {
        private string serialPort;

        private SerialPort com;

        public SerialClient(string _serialPort)
        {
            serialPort = _serialPort;
        }

        /// <summary>
        /// Returns false without opening anything when no port name is given.
        /// </summary>
        public bool Connect()
        {
            if (string.IsNullOrEmpty(serialPort))
            {
                Console.WriteLine("没有发现串口！");
                return false;
            }
            else
            {
                // Settings are 115200 baud, 8 data bits, no parity and 1 stop bit. No read timeout
                // is set, but Receive reads only bytes already waiting, so it does not block.
                com = new SerialPort(serialPort, 115200);
                com.DataBits = 8;
                com.StopBits = StopBits.One;
                com.Parity = Parity.None;
                com.ReadBufferSize = 102400;
                com.WriteTimeout = 1000;
                com.DtrEnable = false;
                com.RtsEnable = false;
                try
                {
                    com.Open();
                    // Bytes left from before the open are dropped so they are not parsed as a
                    // reply.
                    com.DiscardInBuffer();
                    com.DiscardOutBuffer();
                }
                catch (Exception)
                {
                    // A failed open leaves com closed, so IsAlive reports false.
                    return false;
                }
                return true;
            }
        }

        public bool DisConnect()
        {
            if (com != null && com.IsOpen)
            {
                com.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns false when the port is closed or the write throws, for example after the 1000 ms
        /// write timeout.
        /// </summary>
        public bool Send(byte[] sendData)
        {
            try
            {
                if (IsAlive())
                {
                    com.Write(sendData, 0, sendData.Length);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null, not an empty array, when nothing is waiting or the link is down. Whatever
        /// is buffered is returned as is, so a packet can arrive split across calls or joined with
        /// the next one. The caller must reassemble them.
        /// </summary>
        public byte[] Receive()
        {
            byte[] buffer = null;
            if (IsAlive())
            {
                if (com.BytesToRead > 0)
                {
                    int count = com.BytesToRead;
                    buffer = new byte[count];
                    com.Read(buffer, 0, count);
                }
            }
            return buffer;
        }

        public bool IsAlive()
        {
            if (com == null)
            {
                return false;
            }
            else if (!com.IsOpen)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    internal class TCPClient : IClient
    {
        private string ip;

        private int port;

        private Socket socket = null;

        public TCPClient(string _ip, int _port)
        {
            ip = _ip;
            port = _port;
        }

        /// <summary>
        /// Accepts only an IPv4 literal. A string that does not parse throws, and the method
        /// returns false.
        /// </summary>
        public bool Connect()
        {
            Socket client = null;
            IAsyncResult connectResult = null;
            try
            {
                IPAddress address = IPAddress.Parse(ip);
                client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 1000);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 102400);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                connectResult = client.BeginConnect(address, port, null, null);
                // Waits at most 5000 ms for the connection.
                bool connected = connectResult.AsyncWaitHandle.WaitOne(5000, true);
                // Assigned before the checks, so DisConnect sees this socket on every failure
                // path.
                socket = client;
                if (!connected)
                {
                    try
                    {
                        client.Close();
                        // EndConnect completes the pending asynchronous connect. Its exception
                        // after Close is expected and ignored.
                        client.EndConnect(connectResult);
                    }
                    catch (Exception)
                    {
                    }
                    DisConnect();
                    return false;
                }
                if (!client.Connected)
                {
                    try
                    {
                        client.Close();
                        client.EndConnect(connectResult);
                    }
                    catch (Exception)
                    {
                    }
                    DisConnect();
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                // If the exception came before BeginConnect, client and connectResult are still
                // null. The inner catch absorbs what EndConnect then throws.
                try
                {
                    client.EndConnect(connectResult);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        public bool DisConnect()
        {
            if (socket != null && socket.Connected)
            {
                // Shutdown ends both directions before Close, on a connected socket only.
                socket.Shutdown(SocketShutdown.Both);
            }
            if (socket != null)
            {
                socket.Close();
            }
            return true;
        }

        public bool Send(byte[] sendData)
        {
            try
            {
                if (IsAlive())
                {
                    socket.Send(sendData, sendData.Length, SocketFlags.None);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.ERROR, GetType(), ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns null when nothing is waiting. Because Available is above zero, Receive does not
        /// block here.
        /// </summary>
        public byte[] Receive()
        {
            byte[] buffer = null;
            if (IsAlive())
            {
                if (socket.Available > 0)
                {
                    int count = socket.Available;
                    buffer = new byte[count];
                    socket.Receive(buffer);
                }
            }
            return buffer;
        }

        public bool IsAlive()
        {
            if (socket != null && socket.Connected)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    internal class Util
    {
        /// <summary>
        /// Produces upper-case hex with no separators, for example {0x0A, 0xFF} gives "0AFF". Null
        /// gives null, and an empty array gives "".
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            if (bytes != null)
            {
                char[] chars = new char[bytes.Length * 2];
                for (int x = 0; x < bytes.Length; x++)
                {
                    int value = bytes[x];
                    chars[x * 2] = hexDigits[value >> 4];
                    chars[x * 2 + 1] = hexDigits[value & 15];
                }
                return new string(chars);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Spaces are removed first, so "0A FF" gives {0x0A, 0xFF}. Other characters that are not
        /// hex make Convert.ToByte throw FormatException.
        /// </summary>
        public static byte[] ToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            // An odd length gets a 0 appended so the length divides by two: "ABC" gives
            // {0xAB, 0xC0}.
            if (hexString.Length % 2 != 0)
            {
                hexString += "0";
            }
            byte[] bytes = new byte[hexString.Length / 2];
            for (int x = 0; x < bytes.Length; x++)
            {
                bytes[x] = Convert.ToByte(hexString.Substring(x * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// Duration makes the result non-negative, so the order of the arguments does not matter.
        /// Only Ticks are used, so DateTimeKind is ignored. Times 1.5 s apart give 1500.
        /// </summary>
        public static double DateDiffMillSecond(DateTime endTime, DateTime startTime)
        {
            double result;
            TimeSpan endSpan = new TimeSpan(endTime.Ticks);
            TimeSpan startSpan = new TimeSpan(startTime.Ticks);
            TimeSpan diff = endSpan.Subtract(startSpan).Duration();
            result = diff.TotalMilliseconds;
            return result;
        }

        public Util()
        {
        }

        private static char[] hexDigits = new char[]
        {
            '0',
            '1',
            '2',
            '3',
            '4',
            '5',
            '6',
            '7',
            '8',
            '9',
            'A',
            'B',
            'C',
            'D',
            'E',
            'F'
        };
    }

    /// <summary>
    /// The common link used for both serial and TCP. Receive returns null when no bytes are
    /// waiting.
    /// </summary>
    public interface IClient
    {
        bool Connect();

        bool DisConnect();

        bool Send(byte[] sendData);

        byte[] Receive();

        bool IsAlive();
    }
}
