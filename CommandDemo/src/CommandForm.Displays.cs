/*
 * Nested helper classes copy fields from a received reply into the form's controls. PacketDisplay
 * keeps the raw reply bytes and the form, and its methods decode fixed byte offsets from index 5
 * onward into radio buttons, combo boxes, text boxes and check boxes. VersionDisplay, TagDisplay
 * and HoppingDisplay each hold one value that has already been extracted, and they reach the form
 * through their owner PacketDisplay, so owner.form must be set before they are used. The
 * crossThreadUpdateUI delegate has the same parameterless signature as every one of these methods.
 */
using System.Text;
using System.Windows.Forms;

namespace CommandDemo
{
    public partial class CommandForm : Form
    {
        /// <summary>
        /// Set form and packetData before calling any method. The methods index packetData
        /// directly, so a short array throws, except inside ShowSelectParameters.
        /// </summary>
        private sealed class PacketDisplay
        {
            public CommandForm form;

            public byte[] packetData;

            internal void ShowSession()
            {
                // Byte 5 selects one of five session radio buttons. Any other value leaves the
                // current selection as it is and only logs a message.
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
                // Byte 5 packs five fields from the high bit down: bit 7, bits 6-5, bit 4, bits
                // 3-2 and bits 1-0. For example, 0xA5 gives Dr 1, M 1, TRext 0, Sel 1 and Session
                // 1. Byte 6 holds Target in bit 7 and Q in bits 6-3.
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
                // Any exception here is caught and discarded. Controls that were updated before
                // the failing step keep their new values.
                try
                {
                    form.comboBoxSelTarget.SelectedIndex = packetData[5] >> 5 & 7;
                    form.comboBoxSelAction.SelectedIndex = packetData[5] >> 2 & 7;
                    form.comboBoxSelMemBank.SelectedIndex = packetData[5] & 3;
                    // The pointer is big-endian in bytes 8 and 9, so 0x01 and 0x20 display as
                    // "0120".
                    form.tbSelPointer.Text = (packetData[8] << 8 | packetData[9]).ToString("X04");
                    form.tbSelLength.Text = packetData[10].ToString();
                    form.comboBoxSelTruncate.SelectedIndex = packetData[11] >> 7 & 1;
                    StringBuilder mask = new StringBuilder();
                    // The mask length in bits is rounded up to whole bytes with (len + 7) >> 3. A
                    // length of 12 gives 2 bytes, read from index 12 and 13.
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
                form.cbCh.Text = packetData[5].ToString();
            }

            internal void ShowRegion()
            {
                // Values not listed change nothing and log nothing.
                switch (packetData[5])
                {
                    case 33:
                        form.fccRb.Checked = true;
                        break;
                    // Checks cccRb only when neither cccRb nor nccRb is already checked, so an
                    // existing choice between the two is kept.
                    case 82:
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
                form.tbReadTime.Text = (packetData[5] << 8 | packetData[6]).ToString();
                form.tbIdleTime.Text = (packetData[7] << 8 | packetData[8]).ToString();
                form.tbCwSenseTime.Text = (packetData[9] << 8 | packetData[10]).ToString();
                // This is a signed 16-bit value in tenths. Bytes 0xFF and 0x38 give -200, which
                // displays as "-20.0".
                form.tbLbtRfLevel.Text = ((short)(packetData[11] << 8 | packetData[12]) / 10f).ToString("F1");
                // Bytes 13 and 14 choose the mode. If both are zero, all four boxes are cleared.
                // If byte 13 is smaller, an LBT box is checked. Otherwise an FH box is checked, so
                // equal nonzero values choose FHwithLBT. Apart from the all-zero case, no box is
                // cleared.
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

            internal void ShowVersion()
            {
                // Trailing NUL characters from the fixed-width version field are removed before
                // display.
                owner.form.label_FWversion.Text = ver.TrimEnd("\0".ToCharArray());
            }
        }

        private sealed class TagDisplay
        {
            public string tagStr;

            public CommandForm.PacketDisplay owner;

            internal void ShowTag()
            {
                owner.form.accessTb.Text = tagStr;
            }
        }

        private sealed class HoppingDisplay
        {
            public byte tablesize;

            public CommandForm.PacketDisplay owner;

            internal void CheckHoppingChannels()
            {
                // Checks the list item whose index getRfidChannelIndex gives for each of the first
                // tablesize positions. Items that are already checked are never unchecked.
                for (int i = 0; i < tablesize; i++)
                {
                    owner.form.checkedListBoxHopping.SetItemChecked(owner.form.getRfidChannelIndex[i], true);
                }
            }
        }

        private delegate void crossThreadUpdateUI();
    }
}
