/*
 * Builds command frames for the reader and connects the CommandForm controls to them. Most frames
 * built here share one shape: PREAMBLE, RCP_MSG_CMD, a command code, a two-byte payload length
 * with the high byte first, the payload, then ENDMARK. The tag read, write, lock and EPC-length
 * builders also carry a four-byte access password and a length-prefixed EPC that selects the
 * target tag. Button and checkbox handlers read the controls, pack the user's choices into bytes
 * and call these builders, and everything goes out through SendCommand. Two worker loops share
 * flags with the handlers: one sends heartbeats, the other watches the client and reconnects
 * through the connect and disconnect handlers.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using CommandDemo.Properties;
using DotNet.Utilities;
using LogHelper;

namespace CommandDemo
{
    public partial class CommandForm : Form
    {
        private String CalcTagRssi(byte[] Data)
        {
            double P;

            int rssi_i_msg = Data[Data.Length - 7];
            int rssi_q_msg = Data[Data.Length - 6];
            int ATTEN1_msg = Data[Data.Length - 5];
            int ATTEN2_msg = Data[Data.Length - 4];

            double levelI = (20 * Math.Log10(rssi_i_msg) - ATTEN1_msg - 33 - 30);
            double levelQ = (20 * Math.Log10(rssi_q_msg) - ATTEN2_msg - 33 - 30);
            levelI = Math.Pow(10, levelI / 20);
            levelQ = Math.Pow(10, levelQ / 20);
            P = Math.Sqrt(Math.Pow(levelI, 2) + Math.Pow(levelQ, 2));

            return string.Format("{0:0.0}", 20 * Math.Log10(P));
        }

        /// <summary>
        /// The payload is four bytes: tag count, read time, then two zero bytes. The callers in
        /// this file pass 0 for both values.
        /// </summary>
        private void StartInventoryWithTID( byte tagnumber,  byte readtime)
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_READ_C_UII_TID, 0x00, 0x04, tagnumber, readtime, 0x00, 0x00, RcpProtocol.ENDMARK });
        }
        /// <summary>
        /// The payload is five bytes: a leading 0x02, tag count, read time and two 0xFF bytes. The
        /// length field 0x00 0x05 must match that count.
        /// </summary>
        private void StartInventoryWithRSSI( byte tagnumber,  byte readtime)
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_STRT_AUTO_READ_RSSI, 0x00, 0x05, 0x02, tagnumber, readtime, 0xFF, 0xFF, RcpProtocol.ENDMARK });
        }
        /// <summary>
        /// Empty payload. It is sent from the stop button, and again during form closing before the
        /// module is closed.
        /// </summary>
        private void StopInventory()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_STOP_AUTO_READ_EX, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// Only the low byte of regionList is sent. setRegionListBtn_Click passes 0x21, 0x11 or
        /// 0x52.
        /// </summary>
        private void SetRegion( int regionList)
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_REGION, 0x00, 0x01, (byte)regionList, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// getRegionListBtn_Click sends this and then rebuilds the channel list from the region
        /// radio buttons, not from the reply.
        /// </summary>
        private void GetRegion()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_REGION, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// Sends a one-byte payload of 0x01. CloseModule sends the same shape with 0x00.
        /// </summary>
        private void OpenModule()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_OPEN, 0x00, 0x01, 0x01, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// During form closing this follows StopInventory, with 200 ms pauses around it, before the
        /// client disconnects.
        /// </summary>
        private void CloseModule()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_CLOSE, 0x00, 0x01, 0x00, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// Sends a one-byte heartbeat payload of 0xF1 and logs the time to the millisecond. It
        /// always returns true, so callers cannot learn from the result whether the frame went out.
        /// It is called from the heartbeat loop and from checkBox_HBSend_CheckedChanged.
        /// </summary>
        private bool SendHB()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_HEARTBEAT, 0x00, 0x01, 0xF1, RcpProtocol.ENDMARK });
            printLog("\t"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " Send HB");
            return true;
        }

        private void SetHearbeat(bool bHBEnable)
        {
            byte[] request = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_HEARTBEAT, 0x00, 0x01, 0x00, RcpProtocol.ENDMARK };
            // Index 5 is the only payload byte. It is built as 0x00 and then set to 1 to enable or
            // 0 to disable.
            request[5] = bHBEnable ? (byte)0x01 : (byte)0x00;
            SendCommand(request);
        }

         /// <summary>
         /// Builds a lock frame of epc.Length + 15 bytes: 5 header bytes, 4 password bytes, a
         /// 2-byte EPC length, the EPC itself, 3 lock-flag bytes and ENDMARK. With a 12-byte EPC
         /// the frame is 27 bytes long and the length field holds 21.
         /// </summary>
         private void Tag_LOCK( byte mb, String targetEPC, String password, int lockFlag)
        {
            // The EPC length field below comes from this array. When the array is empty, the copy
            // is skipped and the length field is 0.
            byte[] epc = Util.ToHexByte(targetEPC);
            int lowLayerLength = epc.Length + 15;
            byte[] TagLock = new byte[lowLayerLength];

            //Low layer-- Command Begin
            TagLock[0] = RcpProtocol.PREAMBLE;
            TagLock[1] = RcpProtocol.RCP_MSG_CMD;
            TagLock[2] = RcpProtocol.RCP_CMD_LOCK_C;
            // The length field counts only the payload: the total size minus the 5 header bytes
            // and ENDMARK, high byte first.
            TagLock[3] = (byte)((lowLayerLength - 6) >> 8);
            TagLock[4] = (byte)((lowLayerLength - 6) & 0xff);
            //Low layer-- REQUEST begin
            byte[] passwordBytes = Util.ToHexByte("".Equals(password) ? "00000000" : password);
            // An empty password is replaced by eight hex zeros, which gives the four bytes copied
            // here. A non-empty password must also give at least four bytes, or Array.Copy throws.
            Array.Copy(passwordBytes, 0, TagLock, 5, 4);//Low layer-- password
            TagLock[9] = (byte)(epc.Length >> 8);//Low layer -- Selection EPC length
            TagLock[10] = (byte)(epc.Length & 0xff);//Low layer -- Selection EPC length
            if (epc.Length != 0)//Low layer-- Selection EPC
            {
                Array.Copy(epc,0, TagLock,11, epc.Length);
            }
            // Only the low 24 bits of lockFlag are sent, most significant byte first, and any
            // higher bits are dropped. Example: 0x0C0300 goes out as 0C 03 00.
            TagLock[11 + epc.Length] = (byte)((lockFlag >> 16) & 0xFF);
            TagLock[11 + epc.Length + 1] = (byte)((lockFlag >> 8) & 0xFF);
            TagLock[11 + epc.Length + 2] = (byte)(lockFlag & 0xFF);
            TagLock[11 + epc.Length + 3] = RcpProtocol.ENDMARK;
            SendCommand(TagLock);
        }
        /// <summary>
        /// Builds a write frame of TData.Length + epc.Length + 17 bytes. The order is header,
        /// password, selection EPC, bank, 2-byte offset, 2-byte word count, the data bytes and
        /// ENDMARK. Example: 4 data bytes and a 12-byte EPC give a 33-byte frame, a length field of
        /// 27 and a word count of 2.
        /// </summary>
        private void Tag_Write( byte mb, int offset, String data, String targetEPC, String password)
        {
            byte[] TData = Util.ToHexByte(data);
            byte[] epc = Util.ToHexByte(targetEPC);
            int lowLayerLength = TData.Length + epc.Length + 17;
            byte[] TagWrite = new byte[lowLayerLength];
            // For the EPC bank the offset moves forward by 2, so a caller's offset 0 is sent as 2.
            // The caller's offsets therefore start after the first two words of that bank, and
            // Tag_READ does the same.
            if (mb == (byte)CF_Parameter.Bank.EPC)
            {
                offset = offset + 2;
            }
            //Low layer-- Command Begin
            TagWrite[0] = RcpProtocol.PREAMBLE;
            TagWrite[1] = RcpProtocol.RCP_MSG_CMD;
            TagWrite[2] = RcpProtocol.RCP_CMD_WRIT_C_DT;
            TagWrite[3] = (byte)((lowLayerLength - 6) >> 8);
            TagWrite[4] = (byte)((lowLayerLength - 6) & 0xff);
            //Low layer-- REQUEST begin
            byte[] passwordBytes = Util.ToHexByte("".Equals(password) ? "00000000" : password);
            Array.Copy(passwordBytes, 0, TagWrite, 5, 4);//Low layer-- password
            TagWrite[9] = (byte)(epc.Length >> 8);//Low layer -- Selection EPC length
            TagWrite[10] = (byte)(epc.Length & 0xff);//Low layer -- Selection EPC length
            if (epc.Length != 0)//Low layer-- Selection EPC
            {
                Array.Copy(epc,0, TagWrite,11, epc.Length);
            }
            TagWrite[11 + epc.Length] = mb;
            TagWrite[11 + epc.Length + 1] = (byte)(offset >> 8);
            TagWrite[11 + epc.Length + 2] = (byte)(offset & 0xFF);
            // The word count is the data length halved, so the data is sent as 16-bit words.
            int wordCount = TData.Length / 2;
            TagWrite[11 + epc.Length + 3] = (byte)(wordCount >> 8);
            TagWrite[11 + epc.Length + 4] = (byte)(wordCount & 0xFF);//Low layer-- Data
            Array.Copy(TData,0, TagWrite,11 + epc.Length + 5, TData.Length);
            // ENDMARK lands on the last index, lowLayerLength - 1.
            TagWrite[11 + epc.Length + TData.Length + 5] = RcpProtocol.ENDMARK;
            SendCommand(TagWrite);
        }
         /// <summary>
         /// Uses the same layout as Tag_Write but without data bytes. The last payload field is the
         /// number of words to read, and the frame is epc.Length + 17 bytes long. executeBtn_Click
         /// passes the offset and count already halved from its numeric boxes.
         /// </summary>
         private void Tag_READ( byte mb, int offset, int lenWords, String targetEPC, String password)
        {
            byte[] epc = Util.ToHexByte(targetEPC);
            int lowLayerLength = epc.Length + 17;
            byte[] TagRead = new byte[lowLayerLength];
            if (mb == (byte)CF_Parameter.Bank.EPC)
            {
                offset = offset + 2;
            }
            //Low layer-- Command Begin
            TagRead[0] = RcpProtocol.PREAMBLE;
            TagRead[1] = RcpProtocol.RCP_MSG_CMD;
            TagRead[2] = RcpProtocol.RCP_CMD_READ_C_DT;
            TagRead[3] = (byte)((lowLayerLength - 6) >> 8);
            TagRead[4] = (byte)((lowLayerLength - 6) & 0xff);
            //Low layer--Request begin
            byte[] passwordBytes = Util.ToHexByte("".Equals(password) ? "00000000" : password);
            Array.Copy(passwordBytes, 0, TagRead, 5, 4);//Low layer-- password
            TagRead[9] = (byte)(epc.Length >> 8);//Low layer -- Selection EPC length
            TagRead[10] = (byte)(epc.Length & 0xff);//Low layer -- Selection EPC length
            if (epc.Length != 0)//Low layer-- Selection EPC
            {
                Array.Copy(epc,0, TagRead,11, epc.Length);
            }
            TagRead[11 + epc.Length] = mb;
            TagRead[11 + epc.Length + 1] = (byte)(offset >> 8);
            TagRead[11 + epc.Length + 2] = (byte)(offset & 0xFF);
            TagRead[11 + epc.Length + 3] = (byte)((lenWords) >> 8);
            TagRead[11 + epc.Length + 4] = (byte)((lenWords) & 0xFF);//Low layer-- Data
            TagRead[11 + epc.Length + 5] = RcpProtocol.ENDMARK;
            SendCommand(TagRead);
        }

         /// <summary>
         /// Writes one word into the EPC bank at offset 1 of the selected tag, using Tag_Write's
         /// frame layout with two data bytes. Offset 1 is sent as it is, without the +2 that
         /// Tag_Write applies. The first data byte holds the length shifted left by 3 with 0x04
         /// set, and the second data byte is 0.
         /// </summary>
         private void Tag_ChangeEPClength(String targetEPC, String password, uint length)
        {
            byte offset = 0x01;
            byte[] epc = Util.ToHexByte(targetEPC);
            int lowLayerLength = 2 + epc.Length + 17;
            byte[] TagWrite = new byte[lowLayerLength];
            //Low layer-- Command Begin
            TagWrite[0] = RcpProtocol.PREAMBLE;
            TagWrite[1] = RcpProtocol.RCP_MSG_CMD;
            TagWrite[2] = RcpProtocol.RCP_CMD_WRIT_C_DT;
            TagWrite[3] = (byte)((lowLayerLength - 6) >> 8);
            TagWrite[4] = (byte)((lowLayerLength - 6) & 0xff);
            //Low layer-- REQUEST begin
            byte[] passwordBytes = Util.ToHexByte("".Equals(password) ? "00000000" : password);
            Array.Copy(passwordBytes, 0, TagWrite, 5, 4);//Low layer-- password
            TagWrite[9] = (byte)(epc.Length >> 8);//Low layer -- Selection EPC length
            TagWrite[10] = (byte)(epc.Length & 0xff);//Low layer -- Selection EPC length
            if (epc.Length != 0)//Low layer-- Selection EPC
            {
                Array.Copy(epc, 0, TagWrite, 11, epc.Length);
            }
            TagWrite[11 + epc.Length] = (byte)CF_Parameter.Bank.EPC;
            // offset is a byte, so its high half is always 0 and its low half is 0x01.
            TagWrite[11 + epc.Length + 1] = (byte)(offset >> 8);
            TagWrite[11 + epc.Length + 2] = (byte)(offset & 0xFF);
            int wordCount = 1;
            TagWrite[11 + epc.Length + 3] = (byte)(wordCount >> 8);
            TagWrite[11 + epc.Length + 4] = (byte)(wordCount & 0xFF);//Low layer-- Data
            // Example: length 6 gives 6 << 3 = 0x30, and OR 4 gives 0x34. The mask keeps only the
            // low byte, so lengths above 31 lose their top bits.
            TagWrite[11 + epc.Length + 5] = (byte)((length << 3 | 4) & 0xFF);
            TagWrite[11 + epc.Length + 6] = 0x00;
            TagWrite[11 + epc.Length + 7] = RcpProtocol.ENDMARK;
            SendCommand(TagWrite);
        }

        /// <summary>
        /// Sends a one-byte payload of 0x01 with the reader-information command.
        /// </summary>
        private void GetFirmwareVersion()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_RD_INF, 0x00, 0x01, 0x01, RcpProtocol.ENDMARK });
        }

        private void GetSession()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_SESSION, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// The session byte goes out unchanged. buttonSetSession_Click passes 0x00 to 0x03, or
        /// 0xF0.
        /// </summary>
        private void SetSession(byte session)
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_SESSION, 0x00, 0x01, session, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// Uses the same build-then-patch pattern as SetHearbeat: index 5 carries 1 or 0.
        /// </summary>
        private void SetReaderHbSend(bool enable)
        {
            byte[] request = new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_READER_HBSEND, 0x00, 0x01, 0x00, RcpProtocol.ENDMARK };
            request[5] = enable ? (byte)0x01 : (byte)0x00;
            SendCommand(request);
        }

        /// <summary>
        /// The frame is 13 bytes plus the mask length: 5 header bytes, 7 fixed payload bytes, the
        /// mask and ENDMARK. Only the low byte of the length field is computed, and byte 3 stays 0.
        /// </summary>
        private void SetSelectParameters(byte TAM, ushort pointer, string mask, byte truncate)
        {
            byte tmem_len = 0;
            byte[] tmem = new byte[0];
            if (string.IsNullOrEmpty(mask))
            {
                tmem_len = 0;
            }
            else
            {
                // The mask bytes are read from tbSelMask.Text rather than from the mask argument.
                // The one caller in this file passes that same text, and mask only decides whether
                // any mask is sent.
                tmem = Util.ToHexByte(tbSelMask.Text);
                // The mask length is sent in bits, so a 2-byte mask gives 16. The byte cast keeps
                // 8 bits, so a mask of 32 bytes or more wraps around.
                tmem_len = (byte)(tmem.Length * 8);
            }

            byte[] request = new byte[13 + tmem.Length];
            request[0] = RcpProtocol.PREAMBLE;
            request[1] = RcpProtocol.RCP_MSG_CMD;
            request[2] = RcpProtocol.RCP_CMD_SET_C_SEL_PARM;
            request[3] = 0x00;
            request[4] = (byte)(7 + tmem.Length);
            request[5] = TAM;
            // Payload bytes 6 and 7 are always sent as zero.
            request[6] = 0x00;
            request[7] = 0x00;
            // The pointer is split into two bytes, high byte first.
            request[8] = (byte)((pointer & 0xFF00) >> 8);
            request[9] = (byte)(pointer & 0xFF);
            request[10] = tmem_len;
            // The truncate flag moves to the top bit: index 1 gives 0x80 and index 0 gives 0x00.
            request[11] = (byte)(truncate << 7);

            if (tmem.Length != 0)//Low layer-- Selection EPC
            {
                Array.Copy(tmem, 0, request, 12, tmem.Length);
            }
            // ENDMARK follows the mask directly, at the last index of the array.
            request[12 + tmem.Length] = RcpProtocol.ENDMARK;
            SendCommand(request);
        }

        private void GetSelectParameters()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_C_SEL_PARM, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        private void GetQueryParameters()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_C_QRY_PARM, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// Sends the two packed bytes built by buttonSetQueryParam_Click, in order.
        /// </summary>
        private void SetQueryParameters(byte param1, byte param2)
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_C_QRY_PARM, 0x00, 0x02, param1, param2, RcpProtocol.ENDMARK });
        }

        private void GetAntiCollisionMode()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_ANTICOL_MODE, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// mode, start, max and min go out in that order. The button handler fixes start, max and
        /// min at 4, 7 and 2.
        /// </summary>
        private void SetAntiCollisionMode(byte mode, byte start, byte max, byte min)
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_ANTICOL_MODE, 0x00, 0x04, mode, start, max, min, RcpProtocol.ENDMARK });
        }
        /// <summary>
        /// Sends the channel number and an offset byte. buttonSetCh_Click always passes an offset
        /// of 0.
        /// </summary>
        private void SetRFchannel(byte chNum, byte offset)
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_SET_CH, 0x00, 0x02, chNum, offset, RcpProtocol.ENDMARK });
        }

        private void GetRFchannel()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_CH, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        private void GetFrequencyHoppingTable()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_HOPPING_TBL, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// The frame is the index count plus 7 bytes: header, one count byte, the indexes and
        /// ENDMARK. Example: 10 indexes give a 17-byte frame, a length field of 11 and a count byte
        /// of 10. The count byte keeps only the low 8 bits of the array length.
        /// </summary>
        private void SetFrequencyHoppingTable(byte[] fhtIndex)
        {
            int frameLength = fhtIndex.Length + 7;
            byte[] SetFHT = new byte[frameLength];
            SetFHT[0] = RcpProtocol.PREAMBLE;
            SetFHT[1] = RcpProtocol.RCP_MSG_CMD;
            SetFHT[2] = RcpProtocol.RCP_CMD_SET_HOPPING_TBL;
            SetFHT[3] = (byte)((frameLength - 6) >> 8);
            SetFHT[4] = (byte)((frameLength - 6) & 0xff);
            SetFHT[5] = (byte)(fhtIndex.Length & 0xff);
            Array.Copy(fhtIndex, 0, SetFHT, 6, fhtIndex.Length);

            SetFHT[frameLength - 1] = RcpProtocol.ENDMARK;
            SendCommand(SetFHT);
        }

        private void GetFhLbt()
        {
            SendCommand(new byte[] { RcpProtocol.PREAMBLE, RcpProtocol.RCP_MSG_CMD, RcpProtocol.RCP_CMD_GET_FH_LBT, 0x00, 0x00, RcpProtocol.ENDMARK });
        }

        /// <summary>
        /// Sends the given array unchanged, so the caller must supply the complete frame, including
        /// header and ENDMARK.
        /// </summary>
        private void SetFhLbt(byte[] fhLbt)
        {
            SendCommand(fhLbt);
        }

        private void clearLogBtn_Click(object sender, EventArgs e)
        {
            commandListBox.Items.Clear();
        }

        private void sendBtn_Click(object sender, EventArgs e)
        {
            // Sends whatever hex the user typed without adding a header or end mark, so the text
            // must already be a complete frame.
            SendCommand(Util.ToHexByte(commandTb.Text));
        }

        /// <summary>
        /// Maps the checked region button to a region code: 0x21 for fccRb, 0x11 for koreaRb, and
        /// 0x52 for cccRb, nccRb or no button. It then rebuilds the channel list for that region,
        /// pauses 50 ms on the UI thread and asks the reader for its current channel.
        /// </summary>
        private void setRegionListBtn_Click(object sender, EventArgs e)
        {
            if (fccRb.Checked)
            {
                SetRegion(0x21);
            }
            else if (cccRb.Checked)
            {
                SetRegion(0x52);
            }
            else if (nccRb.Checked)
            {
                SetRegion(0x52);
            }

            else if(koreaRb.Checked)
            {
                SetRegion(0x11);
            }
            else
            {
                SetRegion(0x52);
            }
			printLog("\tSet region");
            InitcbCh();
            Thread.Sleep(50);
            GetRFchannel();
        }
 
        private void setAntPowerBtn_Click(object sender, EventArgs e)
        {
            // The numeric box value is truncated to an int before it reaches setPower.
            setPower((int)ant1PowerNb.Value);
        }

        /// <summary>
        /// Clears the collected tag set and the target list, and locks the list while inventory
        /// runs. It then starts inventory in the mode named by comboBox_invType. Afterwards the
        /// start button is disabled and the stop button enabled, whichever mode ran.
        /// </summary>
        private void startInvBtn_Click(object sender, EventArgs e)
        {
            hs_tag.Clear();
            comboBoxTargetEPC.Items.Clear();
            comboBoxTargetEPC.Enabled = false;
            if (comboBox_invType.Text == "SingleAnt")
            {
                // The antenna selection goes out first, and the 200 ms pause separates it from the
                // start command.
                SetAntenna(ant0Cb.Checked, ant1Cb.Checked);

                Thread.Sleep(200);
                if (checkBoxTid.Checked)
                {
                    StartInventoryWithTID( 0, 0);
                }else
                {
                    StartInventoryWithRSSI( 0, 0);
                }
            }
            else if (comboBox_invType.Text == "MultiAnt")
            {
                // Each antenna checkbox sets one bit: ant0Cb 0x02, ant1Cb 0x04, ant3Cb to ant7Cb
                // 0x08 to 0x80, and ant8Cb 0x01. Example: ant0Cb and ant8Cb checked give 0x03. The
                // mask is kept in the selectAnts field rather than passed to the start methods.
                selectAnts = (byte)(
                (ant0Cb.Checked ? 0x02 : 0x00) |
                (ant1Cb.Checked ? 0x04 : 0x00) |
                (ant3Cb.Checked ? 0x08 : 0x00) |
                (ant4Cb.Checked ? 0x10 : 0x00) |
                (ant5Cb.Checked ? 0x20 : 0x00) |
                (ant6Cb.Checked ? 0x40 : 0x00) |
                (ant7Cb.Checked ? 0x80 : 0x00) |
                (ant8Cb.Checked ? 0x01 : 0x00));
                Console.WriteLine("selant:" + selectAnts);
                if (checkBoxTid.Checked)
                {
                    StartInventoryMultiAntWithTID_RSSI(0, 0);
                }
                else
                {
                    StartInventoryMultiAntWithRSSI(0, 0);
                }
            }
            else
            {
                // Any other inventory type applies the same two-antenna setup as SingleAnt. It
                // starts plain inventory when TID is not wanted.
                SetAntenna(ant0Cb.Checked, ant1Cb.Checked);
                Thread.Sleep(200);
                if (checkBoxTid.Checked)
                {
                    StartInventoryWithTID(0, 0);
                }
                else
                {
                   StartInventory(0);
                }
            }
            startInvBtn.Enabled = false;
            stopInvBtn.Enabled = true;
        }

        /// <summary>
        /// Stops inventory, then offers every tag collected in hs_tag as a read or write target.
        /// The first tag is selected when there is at least one.
        /// </summary>
        private void stopInvBtn_Click(object sender, EventArgs e)
        {
            StopInventory();
            comboBoxTargetEPC.Enabled = true;
            foreach (string s in hs_tag)
            {
                comboBoxTargetEPC.Items.Add(s);
            }
            if (hs_tag.Count>0)
            {
                comboBoxTargetEPC.SelectedIndex = 0;
            }
            startInvBtn.Enabled = true;
        }

        /// <summary>
        /// Inventory mode disables the access panel and Execute, enables both inventory buttons and
        /// reselects the EPC bank.
        /// </summary>
        private void inventoryRb_CheckedChanged(object sender, EventArgs e)
        {
            accessPanel.Enabled = false;
            startInvBtn.Enabled = true;
            stopInvBtn.Enabled = true;
            executeBtn.Enabled = false;
            epcRb.Checked = true;
        }
        /// <summary>
        /// Entering read mode changes the panel and buttons only while startInvBtn is enabled, that
        /// is, while no inventory started here is running. All four banks can be read, and the data
        /// box is disabled.
        /// </summary>
        private void readRb_CheckedChanged(object sender, EventArgs e)
        {
            if (startInvBtn.Enabled)
            {
                accessPanel.Enabled = true;
                startInvBtn.Enabled = false;
                stopInvBtn.Enabled = false;
                executeBtn.Enabled = true;
                epcRb.Checked = true;
            }
            epcRb.Enabled = true;
            tidRb.Enabled = true;
            userRb.Enabled = true;
            reservedRb.Enabled = true;
            accessTb.Enabled = false;
        }

        /// <summary>
        /// Write mode offers only the EPC and USER banks, which are the two banks executeBtn_Click
        /// can write, and it enables the data box.
        /// </summary>
        private void writeRb_CheckedChanged(object sender, EventArgs e)
        {
            if (startInvBtn.Enabled)
            {
                accessPanel.Enabled = true;
                startInvBtn.Enabled = false;
                stopInvBtn.Enabled = false;
                executeBtn.Enabled = true;
                epcRb.Checked = true;
            }
            epcRb.Enabled = true;
            tidRb.Enabled = false;
            userRb.Enabled = true;
            reservedRb.Enabled = false;
            accessTb.Enabled = true;
        }

        /// <summary>
        /// Read mode uses the checked bank, or 0 if none is checked. Write mode defaults to the EPC
        /// bank. Example: offset 4 and count 8 in the boxes are sent as offset 2 and 4 words, and
        /// for the EPC bank Tag_READ then adds 2 to the offset.
        /// </summary>
        private void executeBtn_Click(object sender, EventArgs e)
        {
            if (readRb.Checked)
            {
                byte accessBank = 0;
                if (reservedRb.Checked)
                    accessBank = (byte)CF_Parameter.Bank.Reserved;
                else if (epcRb.Checked)
                    accessBank = (byte)CF_Parameter.Bank.EPC;
                else if (tidRb.Checked)
                    accessBank = (byte)CF_Parameter.Bank.TID;
                else if (userRb.Checked)
                    accessBank = (byte)CF_Parameter.Bank.USER;

                // The halving is decimal division, and the int cast then truncates, so an odd
                // value such as 5 becomes 2.
                Tag_READ( accessBank, (int)offsetNb.Value / 2, (int)countNb.Value / 2,comboBoxTargetEPC.Text, accessPwdTb.Text);
            }
            else if (writeRb.Checked)
            {
                byte accessBank = (byte)CF_Parameter.Bank.EPC;
                if (epcRb.Checked) 
                    accessBank = (byte)CF_Parameter.Bank.EPC;
                else if (userRb.Checked)
                    accessBank = (byte)CF_Parameter.Bank.USER; 
               
                Tag_Write( accessBank, (int)offsetNb.Value / 2, accessTb.Text,comboBoxTargetEPC.Text, accessPwdTb.Text);
            }
        }

        /// <summary>
        /// Shuts down in this order: set the heartbeat exit flag and abort the three worker
        /// threads. Then, if the client is still alive, stop inventory, close the module and
        /// disconnect with 200 ms gaps. User settings are saved last. An exception from any Abort
        /// is only printed, and it skips the aborts after it.
        /// </summary>
        private void CommandForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bMonitorHBThreadExit = true;
            try
            {
                monitorHBThread.Abort();
                reconnectThread.Abort();
                ReadPcsThread.Abort();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            if (client != null && client.IsAlive())
            {
                StopInventory();
                Thread.Sleep(200);
                CloseModule();
                Thread.Sleep(200);
                client.DisConnect();
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// A shared handler for the connection-type radio buttons. The serial port list is enabled
        /// only when serialRb is checked, and the address and port boxes only when ipRb is checked.
        /// </summary>
        private void ipRb_CheckedChanged(object sender, EventArgs e)
        {
            if (false == serialRb.Checked)
            {
                serialCb.Enabled = false;
            }
            else
            {
                serialCb.Enabled = true;
            }

            if (false == ipRb.Checked)
            {
                comboBoxIP.Enabled = false;
                textBox_port.Enabled = false;
            }
            else
            {
                comboBoxIP.Enabled = true;
                textBox_port.Enabled = true;
            }
        }

        /// <summary>
        /// Both antenna handlers send the state of both boxes, so a change to either box reapplies
        /// the full two-antenna setting.
        /// </summary>
        private void ant0Cb_CheckedChanged(object sender, EventArgs e)
        {
            SetAntenna(ant0Cb.Checked, ant1Cb.Checked);
        }

        private void ant1Cb_CheckedChanged(object sender, EventArgs e)
        {
            SetAntenna(ant0Cb.Checked, ant1Cb.Checked);
        }

        /// <summary>
        /// The heartbeat loop runs on a worker thread. After a 2.5 s start delay it checks the
        /// flags every 5 s, and sends a heartbeat only when bEnableSendHB is set and the client
        /// exists and is alive. It stops at the next check after bMonitorHBThreadExit becomes true,
        /// so without an abort the exit can take up to 5 s.
        /// </summary>
        private void monitorHBThread_thread()
        {
            Thread.Sleep(2500);
            while (!bMonitorHBThreadExit)
            {
                if (bEnableSendHB)
                {
                    if (null != client)
                    {
                        if (client.IsAlive())
                        {
                            SendHB();
                            Console.WriteLine("Send heartbeat");
                        }
                        else
                        {
                            Console.WriteLine("HB Client not connect");
                        }
                    }
                    else
                    {
                        Console.WriteLine("HB Client not connect");
                    }

                    Thread.Sleep(5000);
                }
                else
                {
                    Thread.Sleep(5000);
                }
            }
        }

        /// <summary>
        /// Updates the flag that the heartbeat loop reads. When heartbeats are enabled on a live
        /// client, one is sent at once instead of waiting for the next loop pass.
        /// </summary>
        private void checkBox_HBSend_CheckedChanged(object sender, EventArgs e)
        {
            bEnableSendHB = checkBox_HBSend.Checked;
            if (bEnableSendHB)
            {
                if (null != client)
                {
                    if (client.IsAlive())
                        SendHB();
                }
            }
            Console.WriteLine("Enable heartbeat:{0}", bEnableSendHB);
        }

        /// <summary>
        /// Send heart beat enabling according to whether active heart beats selected or not
        /// </summary>
        private void checkBox_enableHB_CheckedChanged(object sender, EventArgs e)
        {
            // Nothing is sent when the client is missing or down. In that case the checkbox can
            // differ from the reader's setting until it is toggled again while connected.
            if (null != client)
            {
                if (client.IsAlive())
                {
                    if (checkBox_enableHB.Checked)
                    {
                        SetHearbeat(true);
                    }
                    else
                    {
                        SetHearbeat(false);
                    }
                }
            }
        }

        /// <summary>
        /// The reconnect loop runs on a worker thread and acts only when both bEnableReconnect and
        /// bNeedReconnect are set. A client that is not alive is checked again after 3 s. If it is
        /// still down, the loop runs the disconnect handler, waits 20 s and runs the connect
        /// handler if the client is still down. ReConnectCount grows by one for each failed round
        /// and returns to 0 after a success.
        /// </summary>
        private void reconnect_thread()
        {
            Thread.Sleep(500);
            while (!bReconnectThreadExit)
            {
                if (bEnableReconnect && bNeedReconnect)
                {
	                if (null != client)
	                {
	                    if (!client.IsAlive())
	                    {
	                        // The 3 s wait and the second IsAlive check keep a short drop from
	                        // starting a reconnect.
	                        Thread.Sleep(3000);
	                        if (!client.IsAlive())
	                        {
	                            printLog("Disconnect!");
	                            MyLogger.WriteLog(LogLevel.ERROR, this.GetType(),"["+readerIP+"],Disconnect!");
	                            // Exceptions from the two handlers are discarded. The IsAlive
	                            // check that follows then decides whether the round counts as a
	                            // failure.
	                            try
	                            {
	                                disconnectBtn_Click(null, null);
	                                Thread.Sleep(20000);
	                                if (!client.IsAlive())
	                                {
	                                    connectBtn_Click(null, null);
	                                }
	                            }
	                            catch
	                            { }
	                            if (!client.IsAlive())
	                            {
	                                printLog("Reconnect:"+ReConnectCount.ToString());
	                                // The log entry records the reader address and the current
	                                // attempt number.
	                                MyLogger.WriteLog(LogLevel.ERROR, this.GetType(),"[" +
	                                    readerIP + "],重新连接,第" + ReConnectCount.ToString() + "次");
	                                ReConnectCount++;
	                                
	                                Console.WriteLine("Reconnect!");
	                            }
	                            else
	                            {
	                                ReConnectCount = 0;
	                            }
	                        }
	                    }
	                    else
	                    {
	                        Thread.Sleep(3000);
	                    }
	                }
                }
                else
                    Thread.Sleep(3000);
            }
        }

        private void checkBox_reconnect_CheckedChanged(object sender, EventArgs e)
        {
            // Only this flag changes here. bNeedReconnect must also be true before the reconnect
            // loop acts.
            bEnableReconnect = checkBox_reconnect.Checked;
        }

        /// <summary>
        /// send reader hb enabling according to whether active reader hb selected or not
        /// </summary>
        private void checkBox_ReaderHbSend_CheckedChanged(object sender, EventArgs e)
        {
            // As with checkBox_enableHB, the setting is sent only to a live client.
            if (null != client)
            {
                if (client.IsAlive())
                {
                    SetReaderHbSend(checkBox_ReaderHbSend.Checked);
                }
            }
        }

        #region Internazionalizzazione
        /// <summary>
        /// Loads the localized strings from the Localization folder under the application's startup
        /// path.
        /// </summary>
        private static void GetResources()
        {
            // change path for network drivers 
            string resPath = Path.Combine(Application.StartupPath, "Localization");
            ResourceManagerWrapper.Instance.LoadResources(resPath);
        }

        /// <summary>
        /// Looks up each control's caption under a key equal to that control's name in the given
        /// culture. The window title gets "Ver" and the executing assembly's version appended to
        /// its localized text.
        /// </summary>
        private void SetLanguages(string languages)
        {
            this.Text = ResourceManagerWrapper.Instance.Get(languages, "CommandForm");
            this.Text = string.Format("{0} Ver{1}", this.Text, Assembly.GetExecutingAssembly().GetName().Version);
            checkBox_ReaderHbSend.Text = ResourceManagerWrapper.Instance.Get(languages, "checkBox_ReaderHbSend");
            checkBox_reconnect.Text = ResourceManagerWrapper.Instance.Get(languages, "checkBox_reconnect");
            checkBox_HBSend.Text = ResourceManagerWrapper.Instance.Get(languages, "checkBox_HBSend");
            checkBox_enableHB.Text = ResourceManagerWrapper.Instance.Get(languages, "checkBox_enableHB");
            ipRb.Text= ResourceManagerWrapper.Instance.Get(languages, "ipRb");
            serialRb.Text= ResourceManagerWrapper.Instance.Get(languages, "serialRb");
            connectBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "connectBtn");
            disconnectBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "disconnectBtn");
            label8.Text= ResourceManagerWrapper.Instance.Get(languages, "label8");
            sendBtn.Text= ResourceManagerWrapper.Instance.Get(languages, "sendBtn");
            label1.Text= ResourceManagerWrapper.Instance.Get(languages, "label1");
            accessGb.Text = ResourceManagerWrapper.Instance.Get(languages, "accessGb");
            label5.Text = ResourceManagerWrapper.Instance.Get(languages, "label5");
            label4.Text = ResourceManagerWrapper.Instance.Get(languages, "label4");
            label3.Text = ResourceManagerWrapper.Instance.Get(languages, "label3");
            label2.Text = ResourceManagerWrapper.Instance.Get(languages, "label2");
            stopInvBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "stopInvBtn");
            startInvBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "startInvBtn");
            executeBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "executeBtn");
            inventoryRb.Text = ResourceManagerWrapper.Instance.Get(languages, "inventoryRb");
            writeRb.Text = ResourceManagerWrapper.Instance.Get(languages, "writeRb");
            readRb.Text = ResourceManagerWrapper.Instance.Get(languages, "readRb");
            basicGb.Text = ResourceManagerWrapper.Instance.Get(languages, "basicGb");
            setRegionListBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "setRegionListBtn");
            getRegionListBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "getRegionListBtn");
            setAntPowerBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "setAntPowerBtn");
            ant1Cb.Text = ResourceManagerWrapper.Instance.Get(languages, "ant1Cb");
            ant0Cb.Text = ResourceManagerWrapper.Instance.Get(languages, "ant0Cb");
            clearLogBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "clearLogBtn");
            ChangeEPCLengthBtn.Text = ResourceManagerWrapper.Instance.Get(languages, "ChangeEPCLengthBtn");
        }
        /// <summary>
        /// CheckedChanged also fires when a language button is cleared. The Checked test makes sure
        /// only the newly chosen language is applied, and the other two language handlers work the
        /// same way.
        /// </summary>
        private void rb_zh_CHT_CheckedChanged(object sender, EventArgs e)
        {
            if(rb_zh_CHT.Checked)
            {
                SetLanguages("zh-CHT");
                Console.WriteLine("set zh-CHT");
            }
        }

        private void rb_zh_CHS_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_zh_CHS.Checked)
            {
                SetLanguages("zh-CHS");
                Console.WriteLine("set zh-CHS");
            }
        }

        private void rb_en_US_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_en_US.Checked)
            {
                SetLanguages("en-US");
                Console.WriteLine("set en-Us");
            }
        }
        /// <summary>
        /// Compares the current thread's culture name exactly, so only "zh-CN" matches. IsChineseTW
        /// and IsEnglish do the same with "zh-TW" and "en-US".
        /// </summary>
        public static bool IsChineseSimple()
        {
            return System.Threading.Thread.CurrentThread.CurrentCulture.Name == "zh-CN";
        }
        public static bool IsChineseTW()
        {
            return System.Threading.Thread.CurrentThread.CurrentCulture.Name == "zh-TW";
        }
        public static bool IsEnglish()
        {
            return System.Threading.Thread.CurrentThread.CurrentCulture.Name == "en-US";
        }
        #endregion

        /// <summary>
        /// A target EPC is required. The length box value is halved and sent, and
        /// Tag_ChangeEPClength shifts it into the EPC-bank word at offset 1.
        /// </summary>
        private void ChangeEPCLengthBtn_Click(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(comboBoxTargetEPC.Text))
            {
                printLog("Please input target EPC!");
                MyLogger.WriteLog(LogLevel.ERROR, this.GetType(), "[" + readerIP + "],lease input target EPC!");
                return;
            }
            Tag_ChangeEPClength(comboBoxTargetEPC.Text, accessPwdTb.Text, (uint)numericUpDown_epcLength.Value/2);
        }

        /// <summary>
        /// Maps the session radio buttons to the byte that is sent: 0xF0 for the device option, and
        /// 0x00 to 0x03 for sessions 0 to 3. With no button checked, it logs a message and sends
        /// nothing.
        /// </summary>
        private void buttonSetSession_Click(object sender, EventArgs e)
        {
            byte session;
            if (radioButtonSessionDev.Checked)
            {
                session = 0xF0;
            }
            else if (radioButtonSession0.Checked)
            {
                session = 0x00;
            }
            else if (radioButtonSession1.Checked)
            {
                session = 0x01;
            }
            else if (radioButtonSession2.Checked)
            {
                session = 0x02;
            }
            else if (radioButtonSession3.Checked)
            {
                session = 0x03;
            }
            else
            {
                printLog("Please check section!");
                MyLogger.WriteLog(LogLevel.ERROR, this.GetType(), "[" + readerIP + "],Please check section!");
                return;
            }
            SetSession(session);
        }

        /// <summary>
        /// The button text stands for the panel state. "-&gt;" widens the form to 1205 and shows
        /// the tabs, "&lt;-" narrows it to 790 and hides them, and any other text does nothing.
        /// </summary>
        private void btnControlPanel_Click(object sender, EventArgs e)
        {
            if (btnControlPanel.Text == "->")
            {
                Width = 1205;
                btnControlPanel.Text = "<-";
                tabControlDetails.Visible = true;
            }
            else if (btnControlPanel.Text == "<-")
            {
                Width = 790;
                btnControlPanel.Text = "->";
                tabControlDetails.Visible = false;
            }
        }

        private void buttonGetSession_Click(object sender, EventArgs e)
        {
            GetSession();
        }

        private void buttonGetSelectParam_Click(object sender, EventArgs e)
        {
            GetSelectParameters();
        }

        private void buttonSetSelectParam_Click(object sender, EventArgs e)
        {
            // Packs three combo indexes into one byte: target shifted by 5, action shifted by 2,
            // and memory bank in the low bits. Example: target 4, action 0 and bank 1 give 128 + 1
            // = 0x81.
            byte TAM1 = (byte)((comboBoxSelTarget.SelectedIndex << 5) + (comboBoxSelAction.SelectedIndex << 2) + comboBoxSelMemBank.SelectedIndex);
            ushort pointer = 0;
            try
            {
                // The pointer is read as hex, and text that does not parse leaves it at 0.
                pointer = Convert.ToUInt16(tbSelPointer.Text, 16);
            }
            catch { }
            SetSelectParameters(TAM1, pointer, tbSelMask.Text, (byte)comboBoxSelTruncate.SelectedIndex);
        }

        private void buttonGetQueryParam_Click(object sender, EventArgs e)
        {
            GetQueryParameters();
        }

        private void buttonSetQueryParam_Click(object sender, EventArgs e)
        {
            byte[] data = new byte[2];
            // The first byte packs DR shifted by 7, M by 5, TRext by 4, Sel by 2 and Session
            // unshifted. Example: TRext 1 and Session 1 with everything else 0 give 0x11.
            data[0] = (byte)((comboBoxQryDr.SelectedIndex << 7) +
                                   (comboBoxQryM.SelectedIndex << 5) +
                                   (comboBoxQryTRext.SelectedIndex << 4) +
                                   (comboBoxQrySel.SelectedIndex << 2) +
                                    (comboBoxQrySession.SelectedIndex));
            // The second byte packs Target shifted by 7 and Q shifted by 3. Example: Q index 4
            // with Target 0 gives 0x20.
            data[1] = (byte)((comboBoxQryTarget.SelectedIndex << 7) +
                                    (comboBoxQryQ.SelectedIndex << 3));
            SetQueryParameters(data[0], data[1]);
        }

        private void buttonGetAntiCol_Click(object sender, EventArgs e)
        {
            GetAntiCollisionMode();
        }

        private void buttonSetAntiCol_Click(object sender, EventArgs e)
        {
            // Only the mode comes from the form. Start, max and min are always sent as 4, 7 and 2.
            SetAntiCollisionMode((byte)comboBoxAntiCol.SelectedIndex, 4, 7, 2);
        }

        private void cbCh_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetFreq();
        }

        /// <summary>
        /// Shows the frequency of the selected channel for the checked region. Channel text that
        /// does not parse leaves the label unchanged.
        /// </summary>
        private void SetFreq()
        {
            float ch;
            float freq = 0;
            try
            {
                ch = float.Parse(cbCh.Text);
            }
            catch
            {
              return;
            }

            if (fccRb.Checked)
            {
                // fccRb adds 0.5 for each channel above 1: channel 1 is 902.75 and channel 50 is
                // 927.25.
                freq = 902.75f + 0.5f * (ch - 1);
            }
            else if (cccRb.Checked)
            {
                // cccRb and nccRb add 0.25 per channel without subtracting 1: channel 1 is 920.125
                // and channel 20 is 924.875.
                freq = 919.875f + 0.25f * ch;
            }
            else if (koreaRb.Checked)
            {
                // koreaRb adds 0.2 for each channel above 1: channel 1 is 865.1 and channel 32 is
                // 871.3.
                freq = 865.1f + 0.2f * (ch - 1);
            }
            else if (nccRb.Checked)
            {
                freq = 919.875f + 0.25f * ch;
            }
            // With no region button checked, the label shows 0.
            lbFreqency.Text = freq.ToString();
        }
        private void buttonGetCh_Click(object sender, EventArgs e)
        {
            GetRFchannel();
        }

        private void buttonSetCh_Click(object sender, EventArgs e)
        {
           byte channel;
            try
            {
                // Byte.Parse rejects text that is not a number from 0 to 255. In that case an
                // error box is shown and nothing is sent.
                channel = Byte.Parse(cbCh.Text);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            SetRFchannel(channel, 0x00);
        }

        /// <summary>
        /// Fills the channel list for the checked region: 50 entries for fccRb, 20 for cccRb and
        /// nccRb, and 32 for koreaRb. It then selects the first entry and updates the frequency
        /// label. Setting SelectedIndex to 0 needs at least one item, so one of these four buttons
        /// must be checked.
        /// </summary>
        private void InitcbCh()
        {
            cbCh.Items.Clear();
            if (fccRb.Checked)
            {
                for (int i = 1; i <= 50; i++)
                    cbCh.Items.Add(i.ToString());
            }
            else if (cccRb.Checked)
            {
                for (int i = 1; i <= 20; i++)
                    cbCh.Items.Add(i.ToString());
            }
            else if (koreaRb.Checked)
            {
                for (int i =1; i <= 32; i++)
                    cbCh.Items.Add(i.ToString());
            }
            else if (nccRb.Checked)
            {
                for (int i = 1; i <= 20; i++)
                    cbCh.Items.Add(i.ToString());
            }
            cbCh.SelectedIndex = 0;
            SetFreq();
        }

        /// <summary>
        /// Sends the region query, rebuilds the channel list from the region button that is checked
        /// now, waits 50 ms and then queries the current channel.
        /// </summary>
        private void getRegionListBtn_Click(object sender, EventArgs e)
        {
            GetRegion();
            InitcbCh();
            Thread.Sleep(50);
            GetRFchannel();
        }
    }
}
