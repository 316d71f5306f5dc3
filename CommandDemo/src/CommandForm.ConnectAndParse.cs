/*
 * Connects the form to a reader over a serial port or TCP through an IClient, builds fixed-layout
 * command frames and decodes the frames the reader sends back. Loading the form sets the UI
 * defaults and starts three worker threads that share the heartbeat and reconnect flag fields with
 * the rest of the form. A successful connect starts a ReceivePacket thread and then sends a short
 * series of setup commands, spaced by sleeps. ParsePacket switches on the command byte of each
 * frame. It reports tags through TagReport, collects EPCs in hs_tag, and pushes other results to
 * the UI through Invoke. Disconnect stops inventory and closes the module before dropping the
 * link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.IO.Ports;
using LogHelper;

namespace CommandDemo
{
    /// <summary>
    /// This class is the base demo class for UHF module.
    /// </summary>
    public partial class CommandForm : Form
    {
        /// <summary>
        /// Stays null until the first Connect click and is replaced on every later one;
        /// disconnectBtn_Click checks for null before using it.
        /// </summary>
        private IClient client = null;

        /// <summary>
        /// Holds at most 20 distinct EPC strings. Each tag case adds only while Count is below 20,
        /// and a HashSet ignores duplicates, so EPCs read after the set is full are never recorded.
        /// </summary>
        private HashSet<string> hs_tag = new HashSet<string>();		//EPCs for the target EPC list

        /// <summary>
        /// Copied from checkBox_HBSend when the form loads, before the heartbeat monitor thread
        /// starts.
        /// </summary>
        private bool bEnableSendHB = false;
        /// <summary>
        /// Reset to false just before the monitor thread is created.
        /// </summary>
        private bool bMonitorHBThreadExit = false;

        /// <summary>
        /// Copied from checkBox_reconnect when the form loads, before the reconnect thread starts.
        /// </summary>
        private bool bEnableReconnect = false;
        private bool bReconnectThreadExit = false;
        /// <summary>
        /// Set to true only after a successful connect. It is cleared only by a real click
        /// (non-null sender) on Disconnect, or by a failed Connect click.
        /// </summary>
        private bool bNeedReconnect = false;
        private int ReConnectCount = 0;
        /// <summary>
        /// Set to the connection text after a successful connect and used as the "[...]" prefix of
        /// every log line. Before the first success it is empty.
        /// </summary>
        private String readerIP = "";

        private String contextMenufrControlName = "";
        /// <summary>
        /// Antenna number shown for single-antenna tag replies, which carry no antenna byte of
        /// their own. SetAntenna sets it to 1 or 2.
        /// </summary>
        private int singleAntennaPort = 1;

        private byte[] setRfidChannelIndex = new byte[] { };
        /// <summary>
        /// Filled from a hopping-table reply with every entry reduced by one.
        /// </summary>
        private byte[] getRfidChannelIndex = new byte[] { };
        /// <summary>
        /// Antenna byte placed at payload offset 2 of the two RSSI multi-antenna inventory
        /// commands.
        /// </summary>
        private byte selectAnts = 1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The default constructor.
        /// </summary>
        public CommandForm()
        {
            // Must run first, because listView_tag and every other control used below is created
            // here.
            InitializeComponent();
            // Create an instance of a ListView column sorter and assign it 
            // to the ListView control.
            lvwColumnSorter = new ListViewColumnSorter();
            // The sorter is attached only after InitializeComponent has created the list view.
            this.listView_tag.ListViewItemSorter = lvwColumnSorter;
        }

        /// <summary>
        /// The initialize routine, it will initialize the UI of user control.
        /// </summary>
        private void CommandForm_Load(object sender, EventArgs e)
        {
            this.Width = 790;
            this.Text = String.Format("{0} Ver{1}", this.Text, Assembly.GetExecutingAssembly().GetName().Version);

            // get list of serial port
            serialCb.DataSource = SerialPort.GetPortNames();

            // Only the input for the selected connection type is left enabled. The serial port
            // list and the IP/port fields are each enabled only when their radio button is
            // checked.
            if (serialRb.Checked == false)
            {
                serialCb.Enabled = false;
            }
            else
            {
                serialCb.Enabled = true;
            }

            if (ipRb.Checked == false)
            {
                comboBoxIP.Enabled = false;
                textBox_port.Enabled = false;
            }
            else
            {
                comboBoxIP.Enabled = true;
                textBox_port.Enabled = true;
            }

            // Keeps the two antenna boxes opposite: ant1 ends up checked exactly when ant0 is not.
            if (ant0Cb.Checked)
            {
                ant1Cb.Checked = false;
            }
            else
            {
                ant1Cb.Checked = true;
            }

            comboBox_invType.SelectedIndex = 1; //ISO18k6C

            // Each flag is set before its thread starts, so the thread's first read sees the
            // current checkbox state. IsBackground is left at its default of false, so these
            // threads keep the process alive until their methods return.
            bEnableSendHB = checkBox_HBSend.Checked;
            bMonitorHBThreadExit = false;
            monitorHBThread = new Thread(monitorHBThread_thread);
            monitorHBThread.Start();

            bReconnectThreadExit = false;
            bEnableReconnect = checkBox_reconnect.Checked;
            reconnectThread = new Thread(reconnect_thread);
            reconnectThread.Start();

            ReadPcsThread = new Thread(ReadPCS);
            ReadPcsThread.Start();

            // Resources are loaded before a language is picked. Traditional Chinese is checked
            // when the current culture matches none of the three tests.
            GetResources();
            if (IsChineseTW())
            {
                rb_zh_CHT.Checked = true;
            }
            else if (IsChineseSimple())
            {
                rb_zh_CHS.Checked = true;
            }
            else if (IsEnglish())
            {
                rb_en_US.Checked = true;
            }
            else
            {
                rb_zh_CHT.Checked = true;
            }

            // These default indexes assume the designer filled each combo box with enough items.
            // An index past the end throws ArgumentOutOfRangeException during load.
            comboBoxSelTarget.SelectedIndex = 0;
            comboBoxSelAction.SelectedIndex = 0;
            comboBoxSelMemBank.SelectedIndex = 1;
            comboBoxSelTruncate.SelectedIndex = 0;

            comboBoxQryDr.SelectedIndex = 1;
            comboBoxQryTRext.SelectedIndex = 0;
            comboBoxQryM.SelectedIndex = 3;
            comboBoxQrySel.SelectedIndex = 0;
            comboBoxQrySession.SelectedIndex = 0;
            comboBoxQryTarget.SelectedIndex = 0;
            comboBoxQryQ.SelectedIndex = 4;

            comboBoxAntiCol.SelectedIndex = 0;
        }

        /// <summary>
        /// The event routine for "Connect" button.
        /// It will open the reader selected in "Reader" combo box.
        /// </summary>
        private void connectBtn_Click(object sender, EventArgs e)
        {
            // The IP combo text is split at the first comma and only the part before it is used as
            // the host. For example, "X,Y" connects to "X". Convert.ToInt32 throws on a
            // non-numeric port before any connection is tried.
            if (serialRb.Checked)
                client = new SerialClient(serialCb.Text);
            else
                client = new TCPClient(comboBoxIP.Text.Split(',')[0], Convert.ToInt32(textBox_port.Text));

            if (client.Connect())
            {
                // readerIP keeps the full combo text, including anything after a comma, so log
                // prefixes show the whole entry.
                if (ipRb.Checked)
                {
                    readerIP = comboBoxIP.Text;
                }
                else
                {
                    readerIP = serialCb.Text;
                }
                printLog("Connect reader successfully");

                LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],Connect reader successfully");

                // The receive thread starts before any command is sent, so the replies to the
                // setup commands below already have a reader.
                Thread recvThread = new Thread(ReceivePacket);
                recvThread.Start();
                // The setup commands are spaced by short sleeps so the module gets one command at
                // a time. The order is: open the module, heartbeat, reader heartbeat, firmware
                // version, then the region list request.
                OpenModule();
                Thread.Sleep(100);
                SetHearbeat(checkBox_enableHB.Checked);
                connectBtn.Enabled = false;
                disconnectBtn.Enabled = true;
                mainPanel.Enabled = true;
                // From here on the link counts as wanted, until a user disconnect clears this
                // flag.
                bNeedReconnect = true;
                Thread.Sleep(100);
                SetReaderHbSend(checkBox_ReaderHbSend.Checked);
                Thread.Sleep(100);
                GetFirmwareVersion();
                Thread.Sleep(50);
                // Called with null arguments, the same way a button handler is called from code
                // elsewhere in this class.
                getRegionListBtn_Click(null, null);
            }
            else
            {
                printLog("Unable to connect reader!");
                // A null sender means the call came from code rather than a click. In that case
                // bNeedReconnect stays as it was, so a failed programmatic connect does not cancel
                // an earlier wanted link.
                if (sender != null)
                {
                    bNeedReconnect = false;
                }

                // On a failed connect, readerIP still holds the text from the last successful
                // connection, or is empty if there was none.
                LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.ERROR, this.GetType(), "[" + readerIP + "],Unable to connect reader!");
            }
        }

        /// <summary>
        /// The event routine for "Disconnect" button.
        /// It will disconnect the reader, no matter it is connected or not.
        /// The "CloseReader" command need only be sent while the reader is connected.
        /// </summary>
        private void disconnectBtn_Click(object sender, EventArgs e)
        {
            if (client != null)
            {
                // Stop and close commands are sent only while the link is alive; writing them to a
                // dead link would serve no purpose.
                if (client.IsAlive())
                {
                    //This is a must according to this UHF RFID module spec.
                    //If the inventory command is still on executing, 
                    //then just Stop Inventory, otherwise you won't be able to close module properly.
                    stopInvBtn_Click(null, null);
                    // The pauses give the module time to act on Stop Inventory before Close
                    // arrives, and on Close before the link drops.
                    Thread.Sleep(200);
                    CloseModule();
                    Thread.Sleep(200);
                }
                // DisConnect is called whether or not the link was alive, so a half-dead client is
                // still released.
                client.DisConnect();
            }

            // Only a real click clears bNeedReconnect. A null-sender call from code leaves the
            // link marked as wanted.
            if (sender != null)
            {
                bNeedReconnect = false;
            }

            // The buttons and panel are reset even when no client was ever created.
            connectBtn.Enabled = true;
            disconnectBtn.Enabled = false;
            mainPanel.Enabled = false;
        }

        /// <summary>
        /// Set antenna power.
        /// </summary>
        private void setPower(int antPower)
        {
            // Power is scaled by 10 and sent as a big-endian 16-bit value. For example, 30 gives
            // 300 = 0x012C, so the MSB is 0x01 and the LSB is 0x2C. Values above 6553 lose their
            // upper bits to the 0xFF masks.
            int iPower = antPower * 10;
            byte bPowerLsb = (byte)((iPower) & 0xFF);
            byte bPowerMsb = (byte)((iPower >> 8) & 0xFF);

            // Frame layout used by every command here: preamble, message type, command code, a
            // two-byte big-endian payload length (0x0002), the payload, then ENDMARK.
            byte[] cmdSetParam = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_MODULE_TX_PWR, 0x00, 0x02, bPowerMsb, bPowerLsb, RcpProtocol.ENDMARK };
            SendCommand(cmdSetParam);
        }

        /// <summary>
        /// Send set antenna command.
        /// </summary>
        private void SetAntenna(bool ant0, bool ant1)
        {
            // If both flags are true, ant0 wins. The bitmask 0x02 matches port "1" and 0x04
            // matches port "2" in ParsePacket's antenna switch. singleAntennaPort changes as soon
            // as the command is sent, before any reply arrives.
            if (ant0)
            {
                byte[] cmdSetParam = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_ANTENNA, 0x00, 0x02, 0x02, 0x02, RcpProtocol.ENDMARK };
                SendCommand(cmdSetParam);
                singleAntennaPort = 1;
            }
            else
            {
                byte[] cmdSetParam = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_ANTENNA, 0x00, 0x02, 0x04, 0x04, RcpProtocol.ENDMARK };
                SendCommand(cmdSetParam);
                singleAntennaPort = 2;
            }
        }

        /// <summary>
        /// Send start inventory command.
        /// </summary>
        /// <param name="readtime">It means the command read time = sum(param.) * 100ms</param>
        private void StartInventory(byte readtime)
        {
            // The payload length byte 0x05 must equal the five bytes between it and ENDMARK;
            // readtime sits at payload offset 2.
            byte[] cmdStartInv = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_STRT_AUTO_READ_EX, 0x00, 0x05, 0x02, 0x00, readtime, 0x00, 0x00, RcpProtocol.ENDMARK };
            SendCommand(cmdStartInv);
        }

        /// <summary>
        /// Send multi antenna inventory command.
        /// </summary>
        /// <param name="readtime">It means the command read time = sum(param.) * 100ms</param>
        private void StartInventoryMultiAntWithTID(byte tagnumber, byte readtime)
        {
            // The first payload byte is 0xA0 in both TID variants and 0xC0 in both non-TID
            // variants. The second payload byte is 0x00 here and 0x01 in the RSSI variants.
            byte[] cmdStartInv = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_START_AUTO_READ_MULTI, 0x00, 0x07, 0xA0, 0x00, 0x06, tagnumber, readtime, 0x00, 0x00, RcpProtocol.ENDMARK };
            SendCommand(cmdStartInv);
        }

        /// <summary>
        /// Send multi antenna inventory command.
        /// </summary>
        /// <param name="readtime">It means the command read time = sum(param.) * 100ms</param>
        private void StartInventoryMultiAnt(byte tagnumber, byte readtime)
        {
            // Same seven-byte payload as the TID version, but with 0xC0 as the first byte and 0xFF
            // as the third.
            byte[] cmdStartInv = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_START_AUTO_READ_MULTI, 0x00, 0x07, 0xC0, 0x00, 0xFF, tagnumber, readtime, 0x00, 0x00, RcpProtocol.ENDMARK };
            SendCommand(cmdStartInv);
        }

        /// <summary>
        /// Send multi antenna inventory command with tid and rssi.
        /// </summary>
        /// <param name="readtime">It means the command read time = sum(param.) * 100ms</param>
        private void StartInventoryMultiAntWithTID_RSSI(byte tagnumber, byte readtime)
        {
            // Payload offset 1 is 0x01, and replies echo this byte at packet index 6, which
            // ParsePacket tests to decide whether RSSI bytes follow. selectAnts replaces the fixed
            // antenna byte, and the last two payload bytes are 0xFF.
            byte[] cmdStartInv = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_START_AUTO_READ_MULTI, 0x00, 0x07, 0xA0, 0x01, selectAnts, tagnumber, readtime, 0xFF, 0xFF, RcpProtocol.ENDMARK };
            SendCommand(cmdStartInv);
        }

        /// <summary>
        /// Send multi antenna inventory command with rssi.
        /// </summary>
        /// <param name="readtime">It means the command read time = sum(param.) * 100ms</param>
        private void StartInventoryMultiAntWithRSSI(byte tagnumber, byte readtime)
        {
            // The RSSI version of the non-TID command: payload offset 1 is 0x01 and selectAnts is
            // the antenna byte.
            byte[] cmdStartInv = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_START_AUTO_READ_MULTI, 0x00, 0x07, 0xC0, 0x01, selectAnts, tagnumber, readtime, 0xFF, 0xFF, RcpProtocol.ENDMARK };
            SendCommand(cmdStartInv);
        }

        /// <summary>
        /// Parse a packet received from the reader and report its content.
        /// </summary>
        private void ParsePacket(byte[] packetData)
        {
            // The reply layout mirrors the command frames: byte 1 is the message type, byte 2 is
            // the command code, bytes 3–4 are the big-endian payload length, and the payload
            // starts at index 5. For example, 0x00 0x0E gives 14.
            byte cmdCode = packetData[2];
            int payloadLength = packetData[3] << 8 | packetData[4];

            // Frames shorter than 8 bytes are only logged and never reach the switch or the UI.
            if (packetData.Length < 8)
            {
                Console.WriteLine("undefined code: {0}, {1},\r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.WARN, this.GetType(), "[" + readerIP + "],undefined code:" + Util.ToHexString(packetData));
                return;
            }

            // Bundles the form and the raw frame for the UI callbacks passed to Invoke below.
            PacketDisplay display = new PacketDisplay { form = this, packetData = packetData };
            switch (cmdCode)
            {
                case RcpProtocol.RCP_RSP_FAILURE:
                    // A failure frame carries the error code, the failed command code and a sub
                    // error code in payload bytes 0–2.
                    Console.WriteLine("Error Code:{0}, Cmd Code:{1}, Sub Error Code:{2}", packetData[5], packetData[6], packetData[7]);
                    break;

                case RcpProtocol.RCP_CMD_SET_MODULE_TX_PWR:
                    Console.WriteLine("RCP_CMD_SET_MODULE_TX_PWR");
                    // In every set-type reply, a status byte of 0 at index 5 means success and any
                    // other value means failure.
                    printLog("\tSet Module Tx PWR:" + (packetData[5] == 0 ? "Success!" : "Fail!"));
                    break;

                case RcpProtocol.RCP_CMD_READ_C_UII:
                // Both codes share one decoder, and the presence of RSSI is inferred from the
                // length. packetData[5] >> 3 is the top five bits of the PC word, which give the
                // EPC length in words. (words + 1) * 2 adds the two PC bytes. When the payload
                // exceeds that plus 2, four RSSI bytes are assumed and trimmed from the length.
                case RcpProtocol.RCP_CMD_READ_C_UII_RSSI:
                    {
                        StringBuilder epc = new StringBuilder();
                        StringBuilder pc = new StringBuilder();
                        string rssi = "";

                        // Example: PC byte 0x30 gives 6 words, so (6+1)*2+2 = 16. A payload of 20
                        // therefore takes the RSSI branch, and payloadLength drops to 16.
                        if (((packetData[5] >> 3) + 1) * 2 + 2 < payloadLength)
                        {
                            rssi = CalcTagRssi(packetData);
                            payloadLength -= 4;
                        }

                        // The PC is always bytes 5 and 6. The catch ends the loop early if a frame
                        // is shorter than expected.
                        for (int i = 5; i < 7; i++)
                        {
                            try
                            {
                                pc.Append(packetData[i].ToString("X2") + " ");
                            }
                            catch
                            {
                                break;
                            }
                        }

                        // EPC text takes bytes from index 7 up to but not including payloadLength
                        // + 5, using the length as trimmed above.
                        for (int i = 7; i < payloadLength + 5; i++)
                        {
                            try
                            {
                                epc.Append(packetData[i].ToString("X2") + " ");
                            }
                            catch
                            {
                                break;
                            }
                        }

                        // An empty EPC is logged with the raw frame but is still reported and
                        // added to hs_tag as an empty string.
                        if (epc.Length == 0)
                        {
                            printLog("\t empty epc tag:" + Util.ToHexString(packetData));
                        }

                        // This reply has no antenna byte, so the port comes from the last
                        // SetAntenna call.
                        ListTag tag = new ListTag { PC = pc.ToString(), EPC = epc.ToString(), RSSI = rssi, PORT = singleAntennaPort.ToString() };
                        TagReport(tag);

                        if (hs_tag.Count < 20)
                        {
                            hs_tag.Add(epc.ToString());
                        }
                    }
                    break;

                case RcpProtocol.RCP_CMD_READ_C_UII_TID:
                    // Handled only for notification frames whose byte 5 is not 0x1F; anything else
                    // falls through silently.
                    if (packetData[5] != 0x1F && packetData[1] == RcpProtocol.RCP_MSG_NOTI)
                    {
                        int dataLength = packetData[3] << 8 | packetData[4];
                        int pcWord = packetData[5] << 8 | packetData[6];
                        // The EPC length counts the PC too: (PC >> 11) gives EPC words, times 2
                        // gives bytes, plus 2 PC bytes. For example, PC 0x3000 gives 6 words and
                        // epcLength 14, so the EPC is indices 7–18 and the TID starts at 19.
                        int epcLength = (pcWord >> 11) * 2 + 2;

                        StringBuilder pc = new StringBuilder();
                        StringBuilder epc = new StringBuilder();
                        StringBuilder tid = new StringBuilder();

                        for (int i = 5; i < 7; i++)
                        {
                            pc.Append(packetData[i].ToString("X2") + " ");
                        }

                        for (int i = 7; i < 5 + epcLength; i++)
                        {
                            try
                            {
                                epc.Append(packetData[i].ToString("X2") + " ");
                            }
                            catch
                            {
                                break;
                            }
                        }

                        // The TID is whatever the payload holds after PC and EPC. With dataLength
                        // 26 and epcLength 14, that is 12 bytes from index 19.
                        for (int i = 0; i < dataLength - epcLength; i++)
                        {
                            try
                            {
                                tid.Append(packetData[5 + epcLength + i].ToString("X2") + " ");
                            }
                            catch
                            {
                                break;
                            }
                        }

                        ListTag tag = new ListTag { PC = pc.ToString(), EPC = epc.ToString(), TID = tid.ToString(), PORT = singleAntennaPort.ToString() };
                        TagReport(tag);

                        if (hs_tag.Count < 20)
                        {
                            hs_tag.Add(epc.ToString());
                        }
                    }
                    break;

                case RcpProtocol.RCP_CMD_READ_C_UII_DT:
                    // A payload of a single 0x1F byte is skipped. Otherwise the payload starts
                    // with three bytes before the PC: index 6 is the RSSI flag echoed from the
                    // command and index 7 is the antenna bitmask.
                    if (packetData[5] >= 0x0F && packetData[1] == RcpProtocol.RCP_MSG_NOTI)
                    {
                        int dataLength = packetData[3] << 8 | packetData[4];
                        if (dataLength == 1 && packetData[5] == 0x1F)
                        {
                            break;
                        }

                        // Because of those three leading bytes, the PC is read from 8–9 and the
                        // EPC runs from 10 to 8 + epcLength.
                        int pcWord = packetData[8] << 8 | packetData[9];
                        int epcLength = (pcWord >> 11) * 2 + 2;

                        StringBuilder pc = new StringBuilder();
                        StringBuilder epc = new StringBuilder();
                        StringBuilder tid = new StringBuilder();
                        string rssi = String.Empty;

                        for (int i = 8; i < 10; i++)
                        {
                            pc.Append(packetData[i].ToString("X2") + " ");
                        }

                        for (int i = 10; i < 8 + epcLength; i++)
                        {
                            try
                            {
                                epc.Append(packetData[i].ToString("X2") + " ");
                            }
                            catch
                            {
                                break;
                            }
                        }

                        // Subtracts the three leading bytes, and four more when the RSSI flag is
                        // 1. For example, dataLength 29 with PC 0x3000 gives 29 − 14 − 3 = 12 TID
                        // bytes from index 22. With RSSI and dataLength 33, 33 − 14 − 7 = 12.
                        int tidLength = dataLength - epcLength - 3;
                        if (packetData[6] == 1)
                        {
                            tidLength = dataLength - epcLength - 7;
                            rssi = CalcTagRssi(packetData);
                        }

                        for (int i = 0; i < tidLength; i++)
                        {
                            try
                            {
                                tid.Append(packetData[8 + epcLength + i].ToString("X2") + " ");
                            }
                            catch
                            {
                                break;
                            }
                        }

                        string port = "";
                        // The antenna is a one-hot bitmask: 0x02 through 0x80 map to ports 1–7 and
                        // 0x01 maps to port 8. Zero, or several bits set, leaves port empty.
                        switch (packetData[7])
                        {
                            case 0x02: port = "1"; break;
                            case 0x04: port = "2"; break;
                            case 0x08: port = "3"; break;
                            case 0x10: port = "4"; break;
                            case 0x20: port = "5"; break;
                            case 0x40: port = "6"; break;
                            case 0x80: port = "7"; break;
                            case 0x01: port = "8"; break;
                        }
                        Console.Write(port + "-");

                        ListTag tag = new ListTag { PC = pc.ToString(), EPC = epc.ToString(), TID = tid.ToString(), PORT = port, RSSI = rssi };
                        TagReport(tag);

                        if (hs_tag.Count < 20)
                        {
                            hs_tag.Add(epc.ToString());
                        }
                    }
                    break;

                case RcpProtocol.RCP_CMD_READ_C_EX:
                    // Same layout as the TID-carrying reply above, without the TID. RSSI is read
                    // only when index 6 holds 1.
                    if (packetData[5] >= 0x0F && packetData[1] == RcpProtocol.RCP_MSG_NOTI)
                    {
                        int dataLength = packetData[3] << 8 | packetData[4];
                        if (dataLength == 1 && packetData[5] == 0x1F)
                        {
                            break;
                        }

                        int pcWord = packetData[8] << 8 | packetData[9];
                        int epcLength = (pcWord >> 11) * 2 + 2;

                        StringBuilder pc = new StringBuilder();
                        StringBuilder epc = new StringBuilder();
                        string rssi = String.Empty;

                        for (int i = 8; i < 10; i++)
                        {
                            pc.Append(packetData[i].ToString("X2") + " ");
                        }

                        for (int i = 10; i < 8 + epcLength; i++)
                        {
                            try
                            {
                                epc.Append(packetData[i].ToString("X2") + " ");
                            }
                            catch
                            {
                                break;
                            }
                        }

                        if (packetData[6] == 1)
                        {
                            rssi = CalcTagRssi(packetData);
                        }

                        string port = "";
                        // Uses the same one-hot antenna mapping as the TID case; unmatched values
                        // give an empty port.
                        switch (packetData[7])
                        {
                            case 0x02: port = "1"; break;
                            case 0x04: port = "2"; break;
                            case 0x08: port = "3"; break;
                            case 0x10: port = "4"; break;
                            case 0x20: port = "5"; break;
                            case 0x40: port = "6"; break;
                            case 0x80: port = "7"; break;
                            case 0x01: port = "8"; break;
                        }
                        Console.Write(port + "-");

                        ListTag tag = new ListTag { PC = pc.ToString(), EPC = epc.ToString(), PORT = port, RSSI = rssi };
                        TagReport(tag);

                        if (hs_tag.Count < 20)
                        {
                            hs_tag.Add(epc.ToString());
                        }
                    }
                    break;

                // Reader-mode replies are accepted and deliberately produce no output.
                case RcpProtocol.CUST_RCP_CMD_SET_READERMODE:
                    break;

                // Heartbeat and the other status-only replies below only print and log; they
                // change no state.
                case RcpProtocol.RCP_CMD_HEARTBEAT:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " HEARTBEAT");
                    Console.WriteLine("{0}, {1},heartbeat\r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t HEARTBEAT");
                    break;

                case RcpProtocol.RCP_CMD_FEEDDOG:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " FEEDDOG");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t FEEDDOG");
                    Console.WriteLine("{0}, {1},feeddog \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_STOPFEEDDOG:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " STOPFEEDDOG");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.WARN, this.GetType(), "[" + readerIP + "],\t STOPFEEDDOG");
                    Console.WriteLine("{0}, {1},STOPFEEDDOG \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_SET_HEARTBEAT:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " SET_HEARTBEAT");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t SET_HEARTBEAT");
                    Console.WriteLine("{0}, {1},RCP_CMD_SET_HEARTBEAT \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_OPEN:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " OPEN module");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t OPEN module");
                    Console.WriteLine("{0}, {1},RCP_CMD_OPEN \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_CLOSE:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " CLOSE module");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t CLOSE module");
                    Console.WriteLine("{0}, {1},RCP_CMD_CLOSE \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_STOP_AUTO_READ_EX:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " Stop Inventory");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t Stop Inventory");
                    Console.WriteLine("{0}, {1},Stop Inventory \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_GET_RD_INF:
                    {
                        // The whole payload is taken as ASCII text. Trailing NULs are trimmed only
                        // in the log line, while the UI receives the untrimmed string.
                        int versionLength = (packetData[3] << 8) | packetData[4];
                        string ver = Encoding.ASCII.GetString(packetData, 5, versionLength);
                        printLog("\tFirmware Version:" + ver);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\tFirmware Version:" + ver.TrimEnd("\0".ToCharArray()));
                        // Invoke runs the callback on the UI thread and blocks this thread until
                        // the callback returns.
                        Invoke(new crossThreadUpdateUI(new VersionDisplay { owner = display, ver = ver }.ShowVersion));
                    }
                    break;

                case RcpProtocol.RCP_CMD_SET_READER_HBSEND:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " SET_READER_HBSEND");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t SET_READER_HBSEND");
                    Console.WriteLine("{0}, {1},RCP_CMD_SET_READER_HBSEND \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_CTL_RESET:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " Reset Reader");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t Reset Reader");
                    Console.WriteLine("{0}, {1},Reset Reader \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_START_AUTO_READ_MULTI:
                    printLog("\t" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " MultiAnt_Inventory");
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\t MultiAnt_Inventory");
                    Console.WriteLine("{0}, {1},RCP_CMD_START_AUTO_READ_MULTI \r\n", DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss.fff"), cmdCode.ToString("X"));
                    break;

                case RcpProtocol.RCP_CMD_GET_SESSION:
                    printLog("\tGet Session:" + packetData[5].ToString("X"));
                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "],\tGet Session:" + packetData[5].ToString("X"));
                    // ShowSession runs on the UI thread with the same frame held by display.
                    Invoke(new crossThreadUpdateUI(display.ShowSession));
                    break;

                case RcpProtocol.RCP_CMD_SET_SESSION:
                    printLog("\tSet Session:" + (packetData[5] == 0 ? "Success!" : "Fail!"));
                    break;

                case RcpProtocol.RCP_CMD_GET_ANTICOL_MODE:
                    printLog("\tGet Anti-collision Mode:" + packetData[5].ToString("X"));
                    Invoke(new crossThreadUpdateUI(display.ShowAntiCollisionMode));
                    break;

                case RcpProtocol.RCP_CMD_SET_ANTICOL_MODE:
                    printLog("\tSet Anti-collision Mode:" + (packetData[5] == 0 ? "Success!" : "Fail!"));
                    break;

                case RcpProtocol.RCP_CMD_GET_C_QRY_PARM:
                    // The bytes are printed in base 2 without leading zeros. For example, 0x05
                    // prints as "101".
                    printLog("\tGet Query Param.:" + Convert.ToString(packetData[5], 2) + "," + Convert.ToString(packetData[6], 2) + ",");
                    Invoke(new crossThreadUpdateUI(display.ShowQueryParameters));
                    break;

                case RcpProtocol.RCP_CMD_SET_C_QRY_PARM:
                    printLog("\tSet Query Param:" + (packetData[5] == 0 ? "Success!" : "Fail!"));
                    break;

                case RcpProtocol.RCP_CMD_GET_C_SEL_PARM:
                    // Byte 10 is shown as the select length.
                    printLog("\tGet Select Param.:" + Convert.ToString(packetData[5], 2) + ",length:" + packetData[10].ToString() + ",");
                    Invoke(new crossThreadUpdateUI(display.ShowSelectParameters));
                    break;

                case RcpProtocol.RCP_CMD_SET_C_SEL_PARM:
                    printLog("\tSet Select Param:" + (packetData[5] == 0 ? "Success!" : "Fail!"));
                    break;

                case RcpProtocol.RCP_CMD_GET_CH:
                    printLog("\tGET RF channel:" + packetData[5].ToString() + "," + packetData[6].ToString());
                    Invoke(new crossThreadUpdateUI(display.ShowChannel));
                    break;

                case RcpProtocol.RCP_CMD_SET_CH:
                    printLog("\tSET RF channel:" + (packetData[5] == 0 ? "Success!" : "Fail!"));
                    break;

                case RcpProtocol.RCP_CMD_SET_REGION:
                    printLog("\tSET Region:" + (packetData[5] == 0 ? "Success!" : "Fail!"));
                    break;

                case RcpProtocol.RCP_CMD_GET_REGION:
                    printLog("\tGET Region:" + packetData[5].ToString("X"));
                    Invoke(new crossThreadUpdateUI(display.ShowRegion));
                    break;

                case RcpProtocol.RCP_CMD_SET_ANTENNA:
                    {
                        // The antenna number is the current singleAntennaPort, that is, the value
                        // set by the most recent SetAntenna call.
                        string msg = String.Format("\tSET Antenna{0}:{1}", singleAntennaPort, (packetData[5] == 0 ? "Success!" : "Fail!"));
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;

                case RcpProtocol.RCP_CMD_STRT_AUTO_READ_EX:
                    printLog("\tStart Auto read2:" + (packetData[5] == 0 ? "Success!" : "Fail!"));
                    break;

                case RcpProtocol.RCP_CMD_STRT_AUTO_READ_RSSI:
                    {
                        string msg = "\tStart Auto read RSSI:" + (packetData[5] == 0 ? "Success!" : "Fail!");
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;

                case RcpProtocol.RCP_CMD_WRIT_C_DT:
                    {
                        string msg = "\tWrite Tag:" + (packetData[5] == 0 ? "Success!" : "Fail!");
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;

                case RcpProtocol.RCP_CMD_READ_C_DT:
                    // Only response frames are decoded. The data count comes from length byte 4
                    // alone, and the bytes start at index 5.
                    if (packetData[1] == RcpProtocol.RCP_MSG_RSP)
                    {
                        StringBuilder tagData = new StringBuilder();
                        int tagLength = packetData[4];
                        for (int i = 5; i < tagLength + 5; i++)
                        {
                            try
                            {
                                tagData.Append(packetData[i].ToString("X2") + " ");
                            }
                            catch
                            {
                                break;
                            }
                        }
                        string tagStr = tagData.ToString();
                        printLog("\tread TagData:" + tagStr);
                        Invoke(new crossThreadUpdateUI(new TagDisplay { owner = display, tagStr = tagStr }.ShowTag));
                    }
                    else
                    {
                        string msg = "\tunknown readData:" + Util.ToHexString(packetData);
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.WARN, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;

                case RcpProtocol.RCP_CMD_SET_HOPPING_TBL:
                    {
                        string msg = "\tSET Frequency Hopping Table:" + (packetData[5] == 0 ? "Success!" : "Fail!");
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;

                case RcpProtocol.RCP_CMD_GET_HOPPING_TBL:
                    if (packetData[1] == RcpProtocol.RCP_MSG_RSP)
                    {
                        string msg = "\tGET Frequency Hopping Table:";
                        // Byte 4 is the payload length and byte 5 the entry count. The table is
                        // accepted only when the payload is exactly the count byte plus the
                        // entries; otherwise nothing is logged or shown.
                        byte dataLength = packetData[4];
                        byte tableSize = packetData[5];
                        if (dataLength == tableSize + 1)
                        {
                            getRfidChannelIndex = new byte[tableSize];
                            Array.Copy(packetData, 6, getRfidChannelIndex, 0, tableSize);
                            for (int i = 0; i < tableSize; i++)
                            {
                                // Each entry is reduced by one before it is stored and shown. For
                                // example, a reply table of 1, 5, 10 is logged as "0,4,9". An
                                // entry of 0 wraps to 255.
                                getRfidChannelIndex[i]--;
                            }
                            msg += String.Join<byte>(",", getRfidChannelIndex);
                            printLog(msg);
                            LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "]," + msg);
                            // The UI callback receives the table size, while the entries
                            // themselves stay in getRfidChannelIndex.
                            Invoke(new crossThreadUpdateUI(new HoppingDisplay { owner = display, tablesize = tableSize }.CheckHoppingChannels));
                        }
                    }
                    else
                    {
                        string msg = "\tunknown readData:" + Util.ToHexString(packetData);
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.WARN, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;

                case RcpProtocol.RCP_CMD_SET_FH_LBT:
                    {
                        string msg = "\tSET FH and LBT:" + (packetData[5] == 0 ? "Success!" : "Fail!");
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.INFO, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;

                case RcpProtocol.RCP_CMD_GET_FH_LBT:
                    // Only response frames reach ShowFhLbt; any other message type is logged as
                    // unknown.
                    if (packetData[1] == RcpProtocol.RCP_MSG_RSP)
                    {
                        printLog("\tGET FH and LBT:Success!");
                        Invoke(new crossThreadUpdateUI(display.ShowFhLbt));
                    }
                    else
                    {
                        string msg = "\tunknown readData:" + Util.ToHexString(packetData);
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.WARN, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;

                // Any command code not matched above is logged with the full frame in hex so it
                // can be inspected.
                default:
                    {
                        string msg = "\tunhandled packetData:" + Util.ToHexString(packetData);
                        printLog(msg);
                        LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.WARN, this.GetType(), "[" + readerIP + "]," + msg);
                    }
                    break;
            }
        }

    }
}
