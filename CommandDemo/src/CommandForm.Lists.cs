/*
 * Merges tag reports into a list view, finds network devices, picks frequency-hopping channels and
 * builds the FH/LBT setting frame for the command form. TagReport may be called off the UI thread;
 * it marshals onto the UI thread, updates a matching row or appends a new one. The context menu's
 * Opening handler stores the source control's name, and the Clear item reads it to choose which
 * list to empty. Device search blocks for a fixed wait, then fills the IP combo box without
 * duplicate IPs. Channel and FH/LBT handlers turn checkbox and text box state into bytes for
 * SetFrequencyHoppingTable and SetFhLbt.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using DiscoveryService;

namespace CommandDemo
{
    public partial class CommandForm : Form
    {
        /// <summary>
        /// 标签数据接收
        /// </summary>
        /// <param name="tag"></param>
        public void TagReport(CommandDemo.ListTag tag)
        {
            // Stays -1 until a row is matched or updated; if it is still -1 after both passes, a
            // new row is appended.
            int lvIdx = -1;
            // An empty TID means the report came without a TID, so rows are matched on EPC and
            // port instead.
            bool IsTagTidEmpty = tag.TID.Equals("");
            // Invoke runs the lambda on the UI thread and waits for it, so the caller blocks until
            // the list is updated.
            this.Invoke(new MethodInvoker(() =>
            {
                //找到epc列表中匹配的
                for (int i = 0; i < listView_tag.Items.Count; i++)
                {
                    // Column layout, as built below: 0 sequence, 1 EPC, 2 port, 3 PC, 4 TID, 5
                    // read count, 6 RSSI.
                    if (IsTagTidEmpty)
                    {
                        if (listView_tag.Items[i].SubItems[1].Text == tag.EPC && listView_tag.Items[i].SubItems[2].Text == tag.PORT)
                        {
                            lvIdx = i;
                            // The count column is parsed and incremented, e.g. "3" becomes "4";
                            // RSSI is replaced with the latest value.
                            listView_tag.Items[i].SubItems[5].Text = (int.Parse(listView_tag.Items[i].SubItems[5].Text) + 1).ToString();
                            listView_tag.Items[i].SubItems[6].Text = tag.RSSI;
                            break;
                        }
                    }
                    else
                    {
                        // With a TID, TID plus port identify the row, so the EPC column is
                        // overwritten with the reported EPC.
                        if (listView_tag.Items[i].SubItems[4].Text == tag.TID && listView_tag.Items[i].SubItems[2].Text == tag.PORT)
                        {
                            lvIdx = i;
                            listView_tag.Items[i].SubItems[1].Text = tag.EPC;
                            listView_tag.Items[i].SubItems[5].Text = (int.Parse(listView_tag.Items[i].SubItems[5].Text) + 1).ToString();
                            listView_tag.Items[i].SubItems[6].Text = tag.RSSI;
                            break;
                        }
                    }
                }
                //如果匹配TID，就为未新增部分添加EPC
                if (!IsTagTidEmpty && lvIdx == -1)
                {
                    // Second pass: a row first recorded without a TID, with the same EPC and port,
                    // takes on this TID instead of a new row being made.
                    for (int i = 0; i < listView_tag.Items.Count; i++)
                    {
                        if (listView_tag.Items[i].SubItems[1].Text == tag.EPC && listView_tag.Items[i].SubItems[2].Text == tag.PORT)
                        {
                            //当广播模式转为TID模式,原来标签tid为空
                            if (listView_tag.Items[i].SubItems[4].Text.Equals(""))
                            {
                                lvIdx = i;
                                listView_tag.Items[i].SubItems[4].Text = tag.TID;
                                listView_tag.Items[i].SubItems[5].Text = (int.Parse(listView_tag.Items[i].SubItems[5].Text) + 1).ToString();
                                listView_tag.Items[i].SubItems[6].Text = tag.RSSI;
                                break;
                            }
                        }
                    }
                }
                //如果没有找到相应标签，则建立一行标签数据
                if (lvIdx == -1)
                {
                    // The sequence number is the row count plus one, padded to four digits; with
                    // 12 rows the new row shows "0013".
                    ListViewItem lvi = new ListViewItem((listView_tag.Items.Count + 1).ToString("D4"));
                    lvi.SubItems.Add(tag.EPC);
                    lvi.SubItems.Add(tag.PORT);
                    lvi.SubItems.Add(tag.PC);
                    lvi.SubItems.Add(tag.TID);
                    // A new row starts its read count at 1.
                    lvi.SubItems.Add("1");
                    lvi.SubItems.Add(tag.RSSI);
                    this.listView_tag.Items.Add(lvi);
                }
            }));
        }

        /// <summary>
        /// 清空列表树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // contextMenufrControlName is set in contextMenuStrip_Clear_Opening; any control other
            // than these two leaves both lists untouched.
            if (contextMenufrControlName.Equals("listView_tag"))
            {
                this.listView_tag.Items.Clear();
            }
            else if (contextMenufrControlName.Equals("commandListBox"))
            {
                this.commandListBox.Items.Clear();
            }
        }

        #region ListView Column sorter

        /// <summary>
        /// A repeat click on the sorted column flips its direction; a click on another column
        /// starts ascending.
        /// </summary>
        private void listView_tag_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            // Perform the sort with these new sort options.
            this.listView_tag.Sort();
        }

        private void contextMenuStrip_Clear_Opening(object sender, CancelEventArgs e)
        {
            // Runs before the menu is shown, so the Clear handler knows which control the menu was
            // opened on.
            this.contextMenufrControlName = (sender as ContextMenuStrip).SourceControl.Name;
        }

        #endregion

        /// <summary>
        /// 更新设备链接列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonUpdateDevices_Click(object sender, EventArgs e)
        {
            // SearchDevice runs synchronously on the UI thread for at least three seconds; the
            // form is disabled for that time and re-enabled afterward.
            this.Enabled = false;
            // Clearing the text lets the selection step in SearchDevice pick the first device
            // found.
            this.comboBoxIP.Items.Clear();
            this.comboBoxIP.Text = "";
            SearchDevice();
            this.Enabled = true;
        }

        /// <summary>
        /// 扫描设备
        /// </summary>
        private void SearchDevice()
        {
            try
            {
                //扫描TCP设备
                DiscoveryService.DiscoveryFactory.StartAllDiscovery();
                // Discovery runs for a fixed three-second window before the found devices are
                // read.
                Thread.Sleep(3000);
                List<Netinfo> tcpDeviceList = DiscoveryService.DiscoveryFactory.GetAllTcpDevices();
                bool isShowNet = true;
                foreach (Netinfo tcp in tcpDeviceList)
                {
                    isShowNet = true;
                    // Entries are stored as "IP,ProductType", so Split(',')[0] recovers the IP for
                    // the duplicate check; a device with an empty IP skips the check and is added.
                    if (!string.IsNullOrEmpty(tcp.ModelIP))
                    {
                        for (int i = 0; i < this.comboBoxIP.Items.Count; i++)
                        {
                            if (this.comboBoxIP.Items[i].ToString().Split(',')[0].Equals(tcp.ModelIP))
                            {
                                Console.WriteLine("相同ip，不予显示" + tcp.ModelIP);
                                isShowNet = false; break;

                            }
                        }
                    }
                    if (isShowNet)
                    {
                        comboBoxIP.Items.Add(tcp.ModelIP + "," + tcp.ProductType);
                    }

                }

                // The first entry is selected only when nothing is already in the combo text.
                if (this.comboBoxIP.Text.Equals("") && this.comboBoxIP.Items.Count > 0)
                {
                    this.comboBoxIP.SelectedIndex = 0;
                }
                DiscoveryService.DiscoveryFactory.StopAllDiscovery();
            }
            catch (Exception ex)
            {
                // Errors are written to the log only; no message is shown to the user.
                LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.ERROR, this.GetType(), ex.ToString());
            }
        }

        #region 设置读取工作频点

        /// <summary>
        /// 选择设置读取工作频点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSelectAll_MouseUp(object sender, MouseEventArgs e)
        {
            // Checking Select All checks every channel; unchecking it clears all of them.
            if (checkBoxSelectAll.Checked)
            {
                for (int i = 0; i < checkedListBoxHopping.Items.Count; i++)
                {
                    checkedListBoxHopping.SetItemChecked(i, true);
                }
            }
            else
            {
                ClearCheckedListBoxHoppingChecked();
            }
        }

        /// <summary>
        /// 取消选中的频点
        /// </summary>
        private void ClearCheckedListBoxHoppingChecked()
        {
            // Returns early when nothing is checked, so no item is touched.
            if (checkedListBoxHopping.CheckedItems.Count == 0)
            {
                return;
            }
            for (int i = 0; i < checkedListBoxHopping.Items.Count; i++)
            {
                checkedListBoxHopping.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// 清空选中频点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelDel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearCheckedListBoxHoppingChecked();
            checkBoxSelectAll.Checked = false;
        }

        /// <summary>
        /// 读取工作频点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_GetFHT_Click(object sender, EventArgs e)
        {
            checkBoxSelectAll.Checked = false;
            ClearCheckedListBoxHoppingChecked();
            GetFrequencyHoppingTable();
        }

        /// <summary>
        /// 设置工作频点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_SetFHT_Click(object sender, EventArgs e)
        {
            // CheckedIndices are zero-based positions in the channel list.
            CheckedListBox.CheckedIndexCollection indexCollection = this.checkedListBoxHopping.CheckedIndices;

            if (indexCollection.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("没有选择任何频点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The field keeps the last selection that was sent.
            setRfidChannelIndex = new byte[indexCollection.Count];

            for (int i = 0; i < indexCollection.Count; i++)
            {
                setRfidChannelIndex[i] = (byte)indexCollection[i];
                // Indices are sent one-based: checking the first and third items gives {1, 3}.
                setRfidChannelIndex[i] += 1;
            }

            SetFrequencyHoppingTable(setRfidChannelIndex);
        }

        #endregion

        private void buttonFhLbt_Click(object sender, EventArgs e)
        {
            // Frame of 17 bytes: preamble, message type, command code, a two-byte payload length
            // of 0x000B (11 bytes, indexes 5 to 15), then the end mark.
            byte[] parm = new byte[17];
            UInt16 ReadTime, IdleTime, CwSenseTime;
            Int16 lbtLevel;
            float LbtRfLevel;
            try
            {
                // Empty, non-numeric or out-of-range input shows the parse error and sends
                // nothing.
                ReadTime = UInt16.Parse(tbReadTime.Text);
                IdleTime = UInt16.Parse(tbIdleTime.Text);
                CwSenseTime = UInt16.Parse(tbCwSenseTime.Text);
                LbtRfLevel = float.Parse(tbLbtRfLevel.Text);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            parm[0] = RcpProtocol.PREAMBLE;
            parm[1] = RcpProtocol.RCP_MSG_CMD;
            parm[2] = RcpProtocol.RCP_CMD_SET_FH_LBT;
            parm[3] = 0x00;
            parm[4] = 0x0B;
            // Each 16-bit value is written high byte first; a ReadTime of 400 (0x0190) gives 0x01,
            // 0x90.
            parm[5] = (byte)((ReadTime >> 8) & 0xFF);
            parm[6] = (byte)((ReadTime >> 0) & 0xFF);
            parm[7] = (byte)((IdleTime >> 8) & 0xFF);
            parm[8] = (byte)((IdleTime >> 0) & 0xFF);
            parm[9] = (byte)((CwSenseTime >> 8) & 0xFF);
            parm[10] = (byte)((CwSenseTime >> 0) & 0xFF);
            // The level is sent in tenths and truncated; -74.5 becomes -745, i.e. 0xFD17, so bytes
            // 0xFD, 0x17.
            lbtLevel = (Int16)(LbtRfLevel * 10);
            parm[11] = (byte)((lbtLevel >> 8) & 0xFF);
            parm[12] = (byte)((lbtLevel >> 0) & 0xFF);

            // Bytes 13 and 14 encode the mode: FH 01/00, LBT 00/01, FH with LBT 02/01, LBT with FH
            // 01/02, none 00/00. The checks run in order, so when several boxes are checked the
            // last one in this order wins.
            if (cbFH.Checked)
            {
                parm[13] = 0x01;
                parm[14] = 0x00;
            }
            if (cbLBT.Checked)
            {
                parm[13] = 0x00;
                parm[14] = 0x01;
            }
            if (cbFHwithLBT.Checked)
            {
                parm[13] = 0x02;
                parm[14] = 0x01;
            }
            if (cbLBTwithFH.Checked)
            {
                parm[13] = 0x01;
                parm[14] = 0x02;
            }
            if (!cbFH.Checked && !cbLBT.Checked && !cbFHwithLBT.Checked && !cbLBTwithFH.Checked)
            {
                parm[13] = 0x00;
                parm[14] = 0x00;
            }
            // Last payload byte, always zero.
            parm[15] = 0x00;
            parm[16] = RcpProtocol.ENDMARK;

            SetFhLbt(parm);
        }

        /// <summary>
        /// 读取FHLBT功能到设置界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonGetFhLbt_Click(object sender, EventArgs e)
        {
            GetFhLbt();
            // The set button is enabled once a read has been attempted.
            buttonFhLbt.Enabled = true;
        }

        /// <summary>
        /// Unchecking any channel while Select All is checked clears Select All; checking a channel
        /// never sets it.
        /// </summary>
        private void checkedListBoxHopping_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (checkBoxSelectAll.Checked)
            {
                if (e.NewValue == CheckState.Unchecked)
                {
                    if (checkBoxSelectAll.Checked)
                    {
                        checkBoxSelectAll.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
