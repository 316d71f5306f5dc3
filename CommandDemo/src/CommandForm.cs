/*
 * Outgoing commands get a CRC appended and are logged, and incoming bytes are rebuilt into checked
 * frames. SendCommand adds a two-byte CRC16 to the command bytes, logs the result to the on-screen
 * list and the file log, and sends it through client. ReceivePacket creates the shared
 * ProducerConsumerStream pcs and appends every chunk received to it while client reports alive; it
 * then closes the stream and sets pcs to null. ReadPCS loops forever, polls pcs, cuts the buffered
 * bytes into frames, verifies each CRC and passes good frames to ParsePacket. pcs is the only
 * state the two loops share. printLog moves every log line onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using LogHelper;

namespace CommandDemo
{
    public partial class CommandForm : Form
    {
        private System.Threading.Thread monitorHBThread;        //thread of HB check
        private System.Threading.Thread reconnectThread;        //thread of reconnect
        private System.Threading.Thread ReadPcsThread;          //pool read thread
        private ListViewColumnSorter lvwColumnSorter;           //listView排序类

        #region UI
        
        #region Variables Of Form

        /// <summary>
        /// Of the controls declared in this region, the methods in this file use only
        /// commandListBox, which shows the log, and clearLogBtn, which serves only as the Invoke
        /// target in printLog.
        /// </summary>
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.RadioButton ipRb;
        private System.Windows.Forms.RadioButton serialRb;
        private System.Windows.Forms.Button connectBtn;
        private System.Windows.Forms.ComboBox serialCb;
        private System.Windows.Forms.Button disconnectBtn;
        private System.Windows.Forms.Button sendBtn;
        private System.Windows.Forms.TextBox commandTb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox commandListBox;
        private System.Windows.Forms.Button clearLogBtn;
        private System.Windows.Forms.GroupBox basicGb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton writeRb;
        private System.Windows.Forms.RadioButton readRb;
        private System.Windows.Forms.Button executeBtn;
        private System.Windows.Forms.Button stopInvBtn;
        private System.Windows.Forms.Button startInvBtn;
        private System.Windows.Forms.RadioButton inventoryRb;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox ant0Cb;
        private System.Windows.Forms.NumericUpDown ant1PowerNb;
        private System.Windows.Forms.CheckBox ant1Cb;
        private System.Windows.Forms.Button setAntPowerBtn;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button setRegionListBtn;
        private System.Windows.Forms.RadioButton koreaRb;
        private System.Windows.Forms.RadioButton cccRb;
        private System.Windows.Forms.RadioButton fccRb;
        private System.Windows.Forms.Panel accessPanel;
        private System.Windows.Forms.TextBox accessTb;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown countNb;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown offsetNb;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox accessPwdTb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox accessGb;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton reservedRb;
        private System.Windows.Forms.RadioButton userRb;
        private System.Windows.Forms.RadioButton tidRb;
        private System.Windows.Forms.RadioButton epcRb;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_port;
        private System.Windows.Forms.RadioButton nccRb;
        private System.Windows.Forms.ComboBox comboBoxTargetEPC;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBox_enableHB;
        private System.Windows.Forms.CheckBox checkBox_HBSend;
        private System.Windows.Forms.CheckBox checkBox_reconnect;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label_FWversion;
        private System.Windows.Forms.CheckBox checkBox_ReaderHbSend;
        private System.Windows.Forms.ComboBox comboBox_invType;
        private System.Windows.Forms.CheckBox checkBoxTid;
        private System.Windows.Forms.RadioButton rb_zh_CHS;
        private System.Windows.Forms.RadioButton rb_zh_CHT;
        private System.Windows.Forms.RadioButton rb_en_US;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button ChangeEPCLengthBtn;
        private System.Windows.Forms.NumericUpDown numericUpDown_epcLength;
        private System.Windows.Forms.Button btnControlPanel;
        private System.Windows.Forms.TabControl tabControlDetails;
        private System.Windows.Forms.TabPage tabProtocol;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBoxQManualQ;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBoxQStep;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox textBoxQMax;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox textBoxQMin;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox textBoxQStart;
        private System.Windows.Forms.Button buttonGetAntiCol;
        private System.Windows.Forms.Button buttonSetAntiCol;
        private System.Windows.Forms.ComboBox comboBoxAntiCol;
        private System.Windows.Forms.GroupBox groupBoxQry;
        private System.Windows.Forms.Button buttonGetQueryParam;
        private System.Windows.Forms.Button buttonSetQueryParam;
        private System.Windows.Forms.ComboBox comboBoxQryQ;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBoxQryTarget;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboBoxQrySession;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox comboBoxQrySel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox comboBoxQryTRext;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox comboBoxQryM;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox comboBoxQryDr;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox groupBoxSel;
        private System.Windows.Forms.Button buttonGetSelectParam;
        private System.Windows.Forms.TextBox tbSelLength;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button buttonSetSelectParam;
        private System.Windows.Forms.ComboBox comboBoxSelTruncate;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox tbSelMask;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox comboBoxSelMemBank;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox tbSelPointer;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox comboBoxSelAction;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox comboBoxSelTarget;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBoxSession;
        private System.Windows.Forms.RadioButton radioButtonSession3;
        private System.Windows.Forms.RadioButton radioButtonSession2;
        private System.Windows.Forms.RadioButton radioButtonSession1;
        private System.Windows.Forms.RadioButton radioButtonSession0;
        private System.Windows.Forms.RadioButton radioButtonSessionDev;
        private System.Windows.Forms.Button buttonGetSession;
        private System.Windows.Forms.Button buttonSetSession;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label lbFreqency;
        private System.Windows.Forms.Button buttonGetCh;
        /// <summary>
        /// buttonSetCh, cbCh, buttonFhLbt and button_SetFHT are public, unlike the other controls,
        /// so code outside the form can reach them.
        /// </summary>
        public  System.Windows.Forms.Button buttonSetCh;
        public System.Windows.Forms.ComboBox cbCh;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button getRegionListBtn;
        
        /// <summary>
        /// The tag list is a ListViewNF; its columns for id, EPC, antenna, PC, TID, count and RSSI
        /// are the ColumnHeader fields that follow.
        /// </summary>
        private ListViewNF listView_tag;
        private System.Windows.Forms.ColumnHeader columnHeader_id;
        private System.Windows.Forms.ColumnHeader columnHeader_epc;
        private System.Windows.Forms.ColumnHeader columnHeader_ant;
        private System.Windows.Forms.ColumnHeader columnHeader_pc;
        private System.Windows.Forms.ColumnHeader columnHeader_tid;
        private System.Windows.Forms.ColumnHeader columnHeader_count;

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Clear;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader_rssi;
        private System.Windows.Forms.Button buttonUpdateDevices;
        private System.Windows.Forms.ComboBox comboBoxIP;
        private System.Windows.Forms.TabPage tabFHT;
        private System.Windows.Forms.GroupBox groupBoxFhLbtSetting;
        private System.Windows.Forms.CheckBox cbLBTwithFH;
        private System.Windows.Forms.CheckBox cbFHwithLBT;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Button buttonGetFhLbt;
        private System.Windows.Forms.TextBox tbCwSenseTime;
        private System.Windows.Forms.Label label37;
        public System.Windows.Forms.Button buttonFhLbt;
        private System.Windows.Forms.TextBox tbLbtRfLevel;
        private System.Windows.Forms.CheckBox cbFH;
        private System.Windows.Forms.CheckBox cbLBT;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox tbIdleTime;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox tbReadTime;
        private System.Windows.Forms.GroupBox groupBox_FHT;
        private System.Windows.Forms.Button button_GetFHT;
        public System.Windows.Forms.Button button_SetFHT;
        private System.Windows.Forms.LinkLabel linkLabelDel;
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        private System.Windows.Forms.CheckedListBox checkedListBoxHopping;
        private System.Windows.Forms.CheckBox ant7Cb;
        private System.Windows.Forms.CheckBox ant8Cb;
        private System.Windows.Forms.CheckBox ant6Cb;
        private System.Windows.Forms.CheckBox ant5Cb;
        private System.Windows.Forms.CheckBox ant4Cb;
        private System.Windows.Forms.CheckBox ant3Cb;
        private System.Windows.Forms.Label label10;
        #endregion
        #endregion
        #region Function

        /// <summary>
        /// This buffer is shared by two loops: ReceivePacket creates it and is its only writer, and
        /// ReadPCS is its reader. A null value means no receive loop has started yet or the last
        /// one has ended, and ReadPCS then just waits.
        /// </summary>
        private ProducerConsumerStream pcs;
        //打印日志方法
        private void printLog(string logInfo)
        {
            // The delegate holds every change to commandListBox so that it runs on the thread that
            // owns the controls and not on the calling thread, which may be a background thread.
            crossThreadUpdateUI invoker = delegate()
            {
                // The oldest line is removed before the new one is added, so the list peaks at 201
                // entries: at 200 nothing is removed and the add makes 201; at 201 one is removed
                // and the add brings it back to 201.
                if (commandListBox.Items.Count > 200)
                {
                    commandListBox.Items.RemoveAt(0);
                }
                commandListBox.Items.Add(logInfo);
                // The list jumps to the newest line only when some line is already selected; with
                // no selection (index -1) the scroll position is left as it is.
                if (commandListBox.SelectedIndex > -1)
                {
                    commandListBox.SelectedIndex = commandListBox.Items.Count - 1;
                }
            };
            try
            {
                // Invoke runs the delegate synchronously through clearLogBtn's owning thread. Any
                // exception is swallowed, so that log line is lost from the screen while the
                // caller goes on normally.
                clearLogBtn.Invoke(invoker);
            }
            catch
            {
                //一个Button的Invoke方法，开销过大，通信频繁时，容易出异常，暂时屏蔽
            }
        }
        //发送命令
        private void SendCommand(byte[] data)
        {
            // The outgoing frame is the caller's bytes followed by two CRC bytes.
            byte[] total = new byte[data.Length + 2];
            Array.Copy(data, 0, total, 0, data.Length);

            // The CRC covers only the caller's bytes, not the two slots reserved for it.
            ushort crc_temp = CRCCalculator.Cal_CRC16(data);

            // The CRC is stored high byte first; for example, a CRC of 0x1A2B puts 0x1A and then
            // 0x2B at the end of the frame.
            total[total.Length - 2] = (byte)((crc_temp >> 8) & 0xFF);
            total[total.Length - 1] = (byte)(crc_temp & 0xFF);

            // The full frame, CRC included, is logged twice: as hex to the on-screen list, and to
            // the file log tagged with readerIP.
            printLog("【Send   】" + Util.ToHexString(total));
            LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.DEBUG, GetType(), "["+readerIP+"],【Send   】" + Util.ToHexString(total));
            // Nothing here catches errors, so a failing Send throws to whoever called SendCommand,
            // after the frame has already been logged.
            client.Send(total);
        }

        //接收报文，存放pcs中
        private void ReceivePacket()
        {
            // Each run of the receive loop starts with a fresh stream and replaces any earlier
            // one, so ReadPCS starts on an empty buffer for the new connection.
            this.pcs = new ProducerConsumerStream();
            // The loop runs only while client reports alive, so the stream is filled for as long
            // as the link lasts.
            while (client.IsAlive())
            {
                byte[] data = client.Receive();
                // A null result means nothing was received; the 2 ms sleep keeps the loop from
                // spinning on an idle link.
                if (data != null)
                {
                    this.pcs.Write(data, 0, data.Length);
                }
                else {
                    System.Threading.Thread.Sleep(2);
               }
            }
            // Closing the stream and nulling the field sends ReadPCS back to its 1 ms polling
            // until a new receive loop creates another stream.
            pcs.Close();
            pcs = null;
        }
        #endregion Function

        #region 解析

        /// <summary>
        /// Runs forever and never returns; each pass of the loop handles at most one frame or one
        /// discarded byte.
        /// </summary>
        private void ReadPCS()
        {
            while (true) {
                // With no stream yet, the loop only sleeps for 1 ms and checks again.
                if (pcs == null)
                {
                    System.Threading.Thread.Sleep(1);
                }
                else
                {
                    try {
                        // Reading begins only once the 5 header bytes are buffered: preamble,
                        // message type, command code and the two length bytes.
                        if (pcs.UnreadLength() < 5) 
                        { System.Threading.Thread.Sleep(1); continue; }
                        // ms keeps a copy of every byte taken from pcs for the current frame, so
                        // that a timed-out or corrupt frame can be logged in full.
                        MemoryStream ms = new MemoryStream();
                        byte h0 = (byte)pcs.ReadByte();                         //读头[8位]
                        // A wrong first byte costs only that one byte, so the next pass looks for
                        // the preamble at the following byte; this lets the reader regain frame
                        // alignment after noise.
                        if (h0 != RcpProtocol.PREAMBLE) {
                            LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.ERROR, this.GetType(), "[" + readerIP + "],First Header ERROR【" + Convert.ToString(h0, 16) + "】");
                            ms.Close(); continue;
                        }
                        ms.WriteByte(h0);
                        byte msgType = (byte)pcs.ReadByte();                    //类型[8位]
                        ms.WriteByte(msgType);
                        byte cmdCode = (byte)pcs.ReadByte();
                        ms.WriteByte(cmdCode);
                        byte lenH = (byte)pcs.ReadByte();
                        byte lenL = (byte)pcs.ReadByte();
                        // The payload length is big-endian across the two bytes; for example, lenH
                        // 0x01 and lenL 0x02 give 258, and the largest value is 65535.
                        int plen = (lenH << 8) | (lenL);                        //长度[16位]
                        ms.WriteByte(lenH);
                        ms.WriteByte(lenL);
                        bool timeOut = false;
                        // The timer starts after the header has been read, so the 5000 ms limit
                        // counts time spent waiting for the rest of the frame.
                        DateTime timenow = DateTime.Now;                        //接收超时 
                        // The loop waits until plen + 3 more bytes are buffered after the 5 header
                        // bytes: the payload, the end mark and two CRC bytes. For plen = 4 it waits
                        // for 7 bytes, making a 12-byte frame.
                        while (pcs.UnreadLength() < plen + 3)
                        {
                            // A dropped link abandons the frame, as a timeout does.
                            if (!client.IsAlive()) { timeOut = true; break; }
                            // After 5000 ms without a full frame, any bytes that did arrive are
                            // drained into the log and the frame is abandoned.
                            if (Util.DateDiffMillSecond(DateTime.Now, timenow) >= 5000)
                            {
                                if (pcs.UnreadLength() > 0)
                                {
                                    // Draining what is buffered empties pcs, so the next header
                                    // search starts with bytes that arrive after the timeout.
                                    byte[] Outdate = new byte[pcs.UnreadLength()];
                                    pcs.Read(Outdate, 0, Outdate.Length);
                                    ms.Write(Outdate, 0, Outdate.Length);
                                    byte[] read = new byte[ms.Length];
                                    ms.Seek(0, SeekOrigin.Begin);
                                    ms.Read(read, 0, (int)ms.Length);
                                    LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.ERROR, this.GetType(), "[" + readerIP + "],Receive Packet TimeOut,Current Data 【" + Util.ToHexString(read) + "】");
                                }
                                timeOut = true;
                                break;
                            }
                            System.Threading.Thread.Sleep(1);
                        }

                        // On a timeout or a dropped link, the header bytes already taken are
                        // discarded along with any drained bytes, and the loop goes back to the
                        // top.
                        if (timeOut) continue;
                        // With plen 0 this array is empty, and the frame is just the header, the
                        // end mark and the CRC.
                        byte[] data = new byte[plen];                       //数据
                        pcs.Read(data, 0, plen);
                        ms.Write(data, 0, plen);
                        /*
                         * 解析数据内容             
                         */
                        byte endMark, crcH, crcL;
                        // The end mark is copied into the frame for the CRC check, but its value
                        // is not compared with any constant here; only the CRC decides if the
                        // frame is accepted.
                        endMark = (byte)pcs.ReadByte();
                        ms.WriteByte(endMark);
                        crcH = (byte)pcs.ReadByte();                            //校验码[16位]
                        crcL = (byte)pcs.ReadByte();
                        ms.WriteByte(crcH);
                        ms.WriteByte(crcL);

                        ms.Flush();

                        // The frame is rebuilt in wire order: 5 header bytes, plen payload bytes,
                        // the end mark, crcH and crcL. For plen = 4 this is 12 bytes, with the end
                        // mark at index 9 and the CRC at indexes 10 and 11.
                        byte[] crcdata = new byte[plen + 8];
                        crcdata[0] = h0;
                        crcdata[1] = msgType;
                        crcdata[2] = cmdCode;
                        crcdata[3] = lenH;
                        crcdata[4] = lenL;
                        Array.Copy(data, 0, crcdata, 5, plen);
                        crcdata[5 + plen] = endMark;
                        crcdata[5 + plen + 1] = crcH;
                        crcdata[5 + plen + 2] = crcL;

                        // The check passes only when the CRC16 over all plen + 8 bytes, end mark
                        // and CRC bytes included, comes out as zero. On failure the whole
                        // frame is logged and dropped, and scanning resumes at the byte after it.
                        if (CRCCalculator.Cal_CRC16(crcdata) != 0)//CRC校验
                        {
                            byte[] read = new byte[ms.Length];
                            ms.Seek(0, SeekOrigin.Begin);
                            ms.Read(read, 0, (int)ms.Length);
                            LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.ERROR, this.GetType(), "[" + readerIP + "],CRC Check Error: 【" + Util.ToHexString(read) + "】");
                            ms.Close();
                            continue;
                        }

                        ms.Close();
                        // ParsePacket receives the whole rebuilt frame, header and CRC included,
                        // so its offsets count from the preamble at index 0.
                        ParsePacket(crcdata);
                        // DropReadBytes is called on the stream only after a frame has been
                        // accepted and parsed, and only while pcs is not null, since ReceivePacket
                        // may already have closed and nulled the stream.
                        if (pcs != null) { pcs.DropReadBytes(); }
                    }

                    catch (Exception e)
                    {
                        // Any exception, including one thrown inside ParsePacket, is written to
                        // the console and the loop goes on; the bytes of the frame already taken
                        // from pcs are not put back.
                        Console.WriteLine(e.ToString());
                    }
                }
               

            }
        }
        #endregion

    }
}
