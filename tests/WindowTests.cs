/*
 * Drives the demo window end to end through its named controls and checks what the reader answers.
 * Each test builds a Window, usually calls Connect, changes controls with Check, SetText, Click
 * and Do, then waits with WaitFor or WaitLog for the log, a control's text or the tag rows. Many
 * setters are followed by a local change to the same control and then a Get click, so the
 * assertion can only pass if the value came back from the reader. Counts of log lines often
 * include the matching line that Connect already wrote, so waiting for two means one from
 * connecting and one from the step under test. The tag rows from Tags() are read by cell: 1 EPC, 2
 * antenna, 3 a two-byte word, 4 TID, 5 read count, 6 RSSI.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each use of the window, driven as a user drives it, against the stand-in reader.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Two EPCs of 24 hex digits each. Tag1 is the usual access target and is expected on
        /// antenna 1 in inventory. Tag2 is the tag whose EPC the write test replaces.
        /// </summary>
        private const string Tag1 = "300833B2DDD9014000000001";
        private const string Tag2 = "300833B2DDD9014000000002";

        /// <summary>
        /// Turns a hex string into the spaced form the window shows, with a space after every pair,
        /// so "ABCD" becomes "AB CD " with a trailing space. Length/2 truncates, so with an odd
        /// length the last digit is dropped: "ABC" gives "AB ".
        /// </summary>
        private static string Spaced(string hex)
        {
            return string.Concat(Enumerable.Range(0, hex.Length / 2).Select(i => hex.Substring(i * 2, 2) + " "));
        }

        /// <summary>
        /// Raises a protected event method (OnMouseUp, OnColumnClick, ...) as the control does.
        /// </summary>
        private static void Raise(object control, string method, EventArgs args)
        {
            // GetMethod matches the parameter list exactly against args.GetType(), so args must be
            // the declared parameter type. If no method matches, GetMethod returns null and the
            // Invoke call throws.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        [Fact]
        public void StartShowsVersionInTitleAndLanguageRadiosSwitchTexts()
        {
            // The title shows the version before any language is picked. Each language radio then
            // relabels the same buttons, checked through the connect button's text and, for the
            // last language, the start button's text as well.
            using (Window w = new Window(false))
            {
                Assert.EndsWith(" Ver1.0.0.0", w.Read(() => w.Form.Text));
                w.Check("rb_en_US");
                Assert.Equal("Connect", w.Text("connectBtn"));
                // After switching to English, the title's prefix changes while the version suffix
                // stays.
                Assert.StartsWith("UHF RFID Command Demo Ver", w.Read(() => w.Form.Text));
                w.Check("rb_zh_CHS");
                Assert.Equal("连接", w.Text("connectBtn"));
                w.Check("rb_zh_CHT");
                Assert.Equal("連線", w.Text("connectBtn"));
                Assert.Equal("開始", w.Text("startInvBtn"));
            }
        }

        [Fact]
        public void ConnectOverTcpOpensModuleReadsVersionRegionChannelThenDisconnects()
        {
            using (Window w = new Window())
            {
                Assert.False(w.Read(() => w.Get<Panel>("mainPanel").Enabled));
                // Korea is checked before connecting but the FCC radio is expected afterwards, so
                // the wait proves Connect replaced the local choice with the region the reader
                // reported.
                w.Check("koreaRb");
                w.Connect();
                Assert.True(w.LogHas(" OPEN module"));
                Assert.True(w.LogHas(" SET_HEARTBEAT"));
                Assert.True(w.LogHas(" SET_READER_HBSEND"));
                Window.WaitFor(() => w.IsChecked("fccRb"), "the reader's region");
                Assert.Equal("1", w.Text("cbCh"));
                Assert.True(w.Read(() => w.Get<Panel>("mainPanel").Enabled));
                w.Click("disconnectBtn");
                // The disconnect is recognised by a log line ending in this exact frame.
                // Afterwards the connect button is usable again and the main panel is off.
                Assert.Contains(w.Log(), l => l.EndsWith("BB00F50001007EFCFD"));
                Assert.True(w.Read(() => w.Get<Button>("connectBtn").Enabled && !w.Get<Panel>("mainPanel").Enabled));
            }
        }

        [Fact]
        public void ConnectOverSerialThroughPseudoTerminal()
        {
            // Stays null until the Window constructor calls the callback, so the finally block
            // also copes with a failure that happens before socat starts.
            Process socat = null;
            try
            {
                using (Window w = new Window(true, port =>
                {
                    // The callback receives the reader's TCP port. socat links a raw
                    // pseudo-terminal with echo off at /dev/ttyUSB8 to that port, so the serial
                    // path reaches the same reader.
                    socat = Process.Start("socat", "pty,link=/dev/ttyUSB8,raw,echo=0 tcp:127.0.0.1:" + port);
                    // The link file exists only once socat is running, so the test waits for it
                    // before going on.
                    Window.WaitFor(() => System.IO.File.Exists("/dev/ttyUSB8"), "the pseudo-terminal");
                }))
                {
                    w.Check("serialRb");
                    w.Do(() => w.Get<ComboBox>("serialCb").SelectedItem = "/dev/ttyUSB8");
                    w.Click("connectBtn");
                    w.WaitLog("Connect reader successfully");
                    Window.WaitFor(() => w.Text("label_FWversion") == "UHF StandIn FW V1.0.0", "the firmware version over serial");
                    // Over serial, the connect sequence must also reach the channel query and log
                    // its reply.
                    w.WaitLog("GET RF channel:1,0");
                    w.Click("disconnectBtn");
                    Assert.Contains(w.Log(), l => l.EndsWith("BB00F50001007EFCFD"));
                    Assert.False(w.Read(() => w.Get<Panel>("mainPanel").Enabled));
                }
            }
            finally
            {
                // Kills socat only if it was started and is still running.
                if (socat != null && !socat.HasExited)
                {
                    socat.Kill();
                }
            }
        }

        /// <summary>
        /// Connect already sent this same version query once. The typed frame lacks its last two
        /// bytes, and the logged send must end with them appended. Waiting for the second "Firmware
        /// Version:" line and counting two sends proves the manual send went out in full and was
        /// answered.
        /// </summary>
        [Fact]
        public void RawCommandIsSentWithItsCrcAndTheReplyLogged()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.SetText("commandTb", "BB 00 03 00 01 01 7E");
                w.Click("sendBtn");
                Window.WaitFor(() => w.Log().Count(l => l.Contains("Firmware Version:")) == 2, "the second version reply");
                Assert.Equal(2, w.Log().Count(l => l.EndsWith("BB00030001017E3D1F")));
            }
        }

        [Fact]
        public void RegionAndChannelAreSetThenReadBackWithTheFrequency()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Check("koreaRb");
                w.Click("setRegionListBtn");
                w.WaitLog("SET Region:Success!");
                // Setting the region triggers a channel query. Together with the one from Connect,
                // that makes two channel replies.
                Window.WaitFor(() => w.Log().Count(l => l.Contains("GET RF channel:")) == 2, "the channel after the region");
                // The Korea region offers 32 channels. Selecting index 4 shows frequency 865.9,
                // and that channel reads back later as "5".
                Assert.Equal(32, w.Read(() => w.Get<ComboBox>("cbCh").Items.Count));
                w.Do(() => w.Get<ComboBox>("cbCh").SelectedIndex = 4);
                Assert.Equal("865.9", w.Text("lbFreqency"));

                // A channel that isn't a number is refused with an error box, and nothing is sent.
                string channelText = w.Text("cbCh");
                w.SetText("cbCh", "x");
                // The click is queued with BeginInvoke instead of being clicked and waited on, so
                // the test goes on to find the open form titled Error and close it.
                w.Form.BeginInvoke(new Action(() => w.Get<Button>("buttonSetCh").PerformClick()));
                Form box = null;
                Window.WaitFor(() => (box = w.Read(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Error"))) != null, "the error box");
                w.Do(() => box.Close());
                w.SetText("cbCh", channelText);

                w.Click("buttonSetCh");
                w.WaitLog("SET RF channel:Success!");
                // Only one logged send carries this button's frame prefix. This shows the refused
                // "x" sent nothing and the valid click sent exactly once.
                Assert.Single(w.Log(), l => l.Contains("【Send   】BB0012"));
                // FCC is chosen locally, so the Get must restore Korea, channel 5 and 865.9 from
                // the reader.
                w.Check("fccRb");
                w.Click("getRegionListBtn");
                Window.WaitFor(() => w.IsChecked("koreaRb") && w.Text("cbCh") == "5", "region and channel read back");
                Window.WaitFor(() => w.Text("lbFreqency") == "865.9", "the frequency label");
            }
        }

        [Fact]
        public void PowerAndAntennaBoxesAreSent()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Do(() => w.Get<NumericUpDown>("ant1PowerNb").Value = 20);
                w.Click("setAntPowerBtn");
                w.WaitLog("Set Module Tx PWR:Success!");
                // The power set is verified against a fixed logged frame rather than the reply
                // text alone.
                Assert.Contains(w.Log(), l => l.Contains("BB0016000200C87E"));
                // Unchecking and then re-checking the first antenna box must each send a set
                // command, logged with different success texts.
                w.Check("ant0Cb", false);
                w.WaitLog("SET Antenna2:Success!");
                w.Check("ant0Cb");
                w.WaitLog("SET Antenna1:Success!");
            }
        }

        /// <summary>
        /// Six cases cross the three inventory types with TID reading off and on.
        /// </summary>
        [Theory]
        [InlineData("ISO18k6C", false)]
        [InlineData("ISO18k6C", true)]
        [InlineData("SingleAnt", false)]
        [InlineData("SingleAnt", true)]
        [InlineData("MultiAnt", false)]
        [InlineData("MultiAnt", true)]
        public void InventoryListsTagsWithCountsAndStopFillsTargetEpcs(string type, bool tid)
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Do(() => w.Get<ComboBox>("comboBox_invType").SelectedItem = type);
                w.Check("checkBoxTid", tid);
                w.Check("ant3Cb");
                w.Click("startInvBtn");
                // Antenna box 3 is checked, and only MultiAnt reports it, so the four tags show up
                // twice there: 4 tags × 2 antennas = 8 rows.
                int rows = type == "MultiAnt" ? 8 : 4;
                // Every row must have been read more than twice before stopping, so the counts
                // come from repeated reads.
                Window.WaitFor(() => w.Tags().Length == rows && w.Tags().All(r => int.Parse(r[5]) > 2), rows + " rows read several times");
                w.Click("stopInvBtn");
                w.WaitLog("Stop Inventory");
                string[][] tags = w.Tags();
                // The Tag1 row on antenna 1 is picked. Its EPC cell is matched by prefix, and its
                // third cell must be "30 00 ".
                string[] row = tags.Single(r => r[1].StartsWith(Spaced(Tag1)) && r[2] == "1");
                Assert.Equal("30 00 ", row[3]);
                Assert.Equal(tid ? Spaced("E28011052000700100000001") : "", row[4]);
                // RSSI is expected for MultiAnt always, for SingleAnt only without TID, and for
                // ISO18k6C never.
                bool rssi = type == "MultiAnt" || (type == "SingleAnt" && !tid);
                Assert.Equal(rssi, row[6].Length > 0);
                if (type == "MultiAnt")
                {
                    Assert.Equal(4, tags.Count(r => r[2] == "3"));
                }
                // After stopping, the target EPC list holds one entry per tag, not per row: 4 even
                // when MultiAnt shows 8 rows.
                Assert.Equal(4, w.Read(() => w.Get<ComboBox>("comboBoxTargetEPC").Items.Count));
                Assert.True(w.Read(() => w.Get<Button>("startInvBtn").Enabled));
            }
        }

        [Theory]
        [InlineData("reservedRb", 8, "0000000000000000")]
        [InlineData("epcRb", 12, Tag1)]
        [InlineData("tidRb", 12, "E28011052000700100000001")]
        [InlineData("userRb", 16, "00112233445566778899AABBCCDDEEFF")]
        public void ReadPutsTheBankWordsIntoTheAccessBox(string bank, int count, string words)
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Check("readRb");
                w.SetText("comboBoxTargetEPC", Tag1);
                w.Check(bank);
                w.Do(() => w.Get<NumericUpDown>("countNb").Value = count);
                w.Click("executeBtn");
                // countNb is half the hex length of the expected words. For example, reserved with
                // 8 gives 16 hex digits, shown as 8 spaced pairs.
                Window.WaitFor(() => w.Text("accessTb") == Spaced(words), "the words read");
            }
        }

        [Fact]
        public void WriteEpcAndUserThenReadShowsThem()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Check("writeRb");
                // The EPC of Tag2 is replaced by the 24 hex digits typed into the access box, and
                // later steps target the tag by that new EPC.
                w.SetText("comboBoxTargetEPC", Tag2);
                w.SetText("accessTb", "111122223333444455556666");
                w.Click("executeBtn");
                w.WaitLog("Write Tag:Success!");
                w.SetText("comboBoxTargetEPC", "111122223333444455556666");
                w.Check("userRb");
                // Offset 2 in the user bank. The read at offset 0 with count 4 must then show "00
                // 00 CA FE", with CAFE in the third and fourth bytes.
                w.Do(() => w.Get<NumericUpDown>("offsetNb").Value = 2);
                w.SetText("accessTb", "CAFE");
                w.Click("executeBtn");
                Window.WaitFor(() => w.Log().Count(l => l.Contains("Write Tag:Success!")) == 2, "the user write");
                // The same user write with access password 11111111 must log a failure. The
                // password box is cleared afterwards so the following reads go through.
                w.SetText("accessPwdTb", "11111111");
                w.Click("executeBtn");
                w.WaitLog("Write Tag:Fail!");
                w.SetText("accessPwdTb", "");
                w.Check("readRb");
                w.Check("userRb");
                w.Do(() => w.Get<NumericUpDown>("offsetNb").Value = 0);
                w.Do(() => w.Get<NumericUpDown>("countNb").Value = 4);
                w.Click("executeBtn");
                Window.WaitFor(() => w.Text("accessTb") == "00 00 CA FE ", "the user words");
                w.Check("epcRb");
                w.Do(() => w.Get<NumericUpDown>("countNb").Value = 12);
                w.Click("executeBtn");
                // Reading 12 from the EPC bank shows the new EPC, confirming the first write.
                Window.WaitFor(() => w.Text("accessTb") == Spaced("111122223333444455556666"), "the new EPC");
            }
        }

        [Fact]
        public void ChangeEpcLengthMakesInventoryReportTheShorterEpc()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.SetText("comboBoxTargetEPC", Tag1);
                // Shortening to 8 makes inventory report the first 16 hex digits of Tag1, with the
                // third cell changing from "30 00 " to "24 00 ".
                w.Do(() => w.Get<NumericUpDown>("numericUpDown_epcLength").Value = 8);
                w.Click("ChangeEPCLengthBtn");
                w.WaitLog("Write Tag:Success!");
                w.Check("checkBoxTid");
                w.Click("startInvBtn");
                Window.WaitFor(() => w.Tags().Any(r => r[3] == "24 00 " && r[1] == Spaced(Tag1.Substring(0, 16))), "the tag with its 8-byte EPC");
                w.Click("stopInvBtn");
            }
        }

        [Fact]
        public void ProtocolTabSetsAndGetsSessionSelectQueryAndAntiCollision()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.ShowTab("tabProtocol");
                // Session 2 is set, then session 0 is checked locally, so the Get must bring
                // session 2 back from the reader.
                w.Check("radioButtonSession2");
                w.Click("buttonSetSession");
                w.WaitLog("Set Session:Success!");
                w.Check("radioButtonSession0");
                w.Click("buttonGetSession");
                Window.WaitFor(() => w.IsChecked("radioButtonSession2"), "the session read back");

                w.Do(() =>
                {
                    w.Get<ComboBox>("comboBoxSelTarget").SelectedIndex = 4;
                    w.Get<ComboBox>("comboBoxSelAction").SelectedIndex = 2;
                    w.Get<ComboBox>("comboBoxSelMemBank").SelectedIndex = 2;
                    w.Get<ComboBox>("comboBoxSelTruncate").SelectedIndex = 1;
                });
                w.SetText("tbSelPointer", "0020");
                w.SetText("tbSelMask", "E2801105");
                w.Click("buttonSetSelectParam");
                w.WaitLog("Set Select Param:Success!");
                // The target and mask are reset locally before the Get, so the asserted indices,
                // pointer and mask must all come from the reader.
                w.Do(() => w.Get<ComboBox>("comboBoxSelTarget").SelectedIndex = 0);
                w.SetText("tbSelMask", "");
                w.Click("buttonGetSelectParam");
                Window.WaitFor(() => w.Text("tbSelMask") == "E2801105", "the select mask read back");
                Assert.Equal(new[] { 4, 2, 2, 1 }, w.Read(() => new[] { "comboBoxSelTarget", "comboBoxSelAction", "comboBoxSelMemBank", "comboBoxSelTruncate" }.Select(n => w.Get<ComboBox>(n).SelectedIndex).ToArray()));
                // 32 matches the mask "E2801105": 8 hex digits at 4 bits each.
                Assert.Equal("32", w.Text("tbSelLength"));
                Assert.Equal("0020", w.Text("tbSelPointer"));

                w.Do(() =>
                {
                    w.Get<ComboBox>("comboBoxQryQ").SelectedIndex = 9;
                    w.Get<ComboBox>("comboBoxQrySession").SelectedIndex = 2;
                    w.Get<ComboBox>("comboBoxQryTarget").SelectedIndex = 1;
                });
                w.Click("buttonSetQueryParam");
                w.WaitLog("Set Query Param:Success!");
                w.Do(() => w.Get<ComboBox>("comboBoxQryQ").SelectedIndex = 0);
                w.Click("buttonGetQueryParam");
                Window.WaitFor(() => w.Read(() => w.Get<ComboBox>("comboBoxQryQ").SelectedIndex) == 9, "Q read back");
                // Session and target were set above. Dr and M are not touched by this test, yet
                // they are expected at indices 1 and 3 after the Get.
                Assert.Equal(new[] { 2, 1, 1, 3 }, w.Read(() => new[] { "comboBoxQrySession", "comboBoxQryTarget", "comboBoxQryDr", "comboBoxQryM" }.Select(n => w.Get<ComboBox>(n).SelectedIndex).ToArray()));

                w.Do(() => w.Get<ComboBox>("comboBoxAntiCol").SelectedIndex = 1);
                w.Click("buttonSetAntiCol");
                w.WaitLog("Set Anti-collision Mode:Success!");
                w.Do(() => w.Get<ComboBox>("comboBoxAntiCol").SelectedIndex = 0);
                w.Click("buttonGetAntiCol");
                Window.WaitFor(() => w.Read(() => w.Get<ComboBox>("comboBoxAntiCol").SelectedIndex) == 1, "the mode read back");
            }
        }

        [Fact]
        public void FrequencyTabSetsAndGetsHoppingTableAndFhLbt()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.ShowTab("tabFHT");
                CheckedListBox hopping = w.Get<CheckedListBox>("checkedListBoxHopping");
                w.Check("checkBoxSelectAll");
                // The box is checked and then its mouse-up is raised as a real click would raise
                // it. After both, all 50 hopping channels are checked.
                w.Do(() => Raise(w.Get<CheckBox>("checkBoxSelectAll"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
                Assert.Equal(50, w.Read(() => hopping.CheckedIndices.Count));
                // Raising the delete link's click unchecks every channel.
                w.Do(() => Raise(w.Get<LinkLabel>("linkLabelDel"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(w.Get<LinkLabel>("linkLabelDel").Links[0])));
                Assert.Equal(0, w.Read(() => hopping.CheckedIndices.Count));
                w.Do(() =>
                {
                    hopping.SetItemChecked(2, true);
                    hopping.SetItemChecked(4, true);
                    hopping.SetItemChecked(49, true);
                });
                w.Click("button_SetFHT");
                w.WaitLog("SET Frequency Hopping Table:Success!");
                // Channel 7 is checked only locally. The Get must uncheck it, leaving exactly the
                // reader's 2, 4 and 49, which the log lists by index.
                w.Do(() => hopping.SetItemChecked(7, true));
                w.Click("button_GetFHT");
                w.WaitLog("GET Frequency Hopping Table:2,4,49");
                Window.WaitFor(() => w.Read(() => hopping.CheckedIndices.Cast<int>().SequenceEqual(new[] { 2, 4, 49 })), "exactly the reader's channels checked");

                w.Click("buttonGetFhLbt");
                // The first Get shows the reader's starting values: read time 200, LBT level
                // -65.0, FH on.
                Window.WaitFor(() => w.Text("tbReadTime") == "200", "the FH/LBT times");
                Assert.Equal("-65.0", w.Text("tbLbtRfLevel"));
                Assert.True(w.IsChecked("cbFH"));
                w.SetText("tbReadTime", "300");
                w.SetText("tbLbtRfLevel", "-70.5");
                w.Check("cbFH", false);
                w.Check("cbLBT");
                w.Click("buttonFhLbt");
                w.WaitLog("SET FH and LBT:Success!");
                // LBT is unchecked and the read time cleared locally, so the second Get must
                // restore 300, -70.5, LBT on and FH off from the reader.
                w.Check("cbLBT", false);
                w.SetText("tbReadTime", "");
                w.Click("buttonGetFhLbt");
                Window.WaitFor(() => w.Text("tbReadTime") == "300", "the FH/LBT read back");
                Assert.Equal("-70.5", w.Text("tbLbtRfLevel"));
                Assert.True(w.IsChecked("cbLBT") && !w.IsChecked("cbFH"));
            }
        }

        [Fact]
        public void HeartbeatBoxesSendAndReaderSendsHeartbeats()
        {
            using (Window w = new Window())
            {
                w.Connect();
                // With sending on, the window's own sends and the heartbeat replies both appear in
                // the log.
                w.Check("checkBox_HBSend");
                w.WaitLog(" Send HB");
                w.WaitLog(" HEARTBEAT");
                w.Check("checkBox_HBSend", false);
                w.Check("checkBox_enableHB");
                // Connect already sent one SET_HEARTBEAT, so enabling the box makes two.
                Window.WaitFor(() => w.Log().Count(l => l.Contains(" SET_HEARTBEAT")) == 2, "heartbeat on sent");
                // The log is cleared so the checks below see only what follows. The window's own
                // sending is off, so the heartbeat that arrives must come from the reader, with no
                // " Send HB" line.
                w.Click("clearLogBtn");
                w.Check("checkBox_ReaderHbSend");
                w.WaitLog(" SET_READER_HBSEND");
                w.WaitLog(" HEARTBEAT", 8000);
                Assert.False(w.LogHas(" Send HB"));
            }
        }

        [Fact]
        public void ReconnectsAfterTheReaderDropsTheLinkAndComesBack()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Check("checkBox_HBSend");
                // Heartbeat sending and automatic reconnect are both on when the reader is
                // stopped.
                w.Check("checkBox_reconnect");
                w.Reader.Stop();
                w.WaitLog("Disconnect!", 25000);
                w.Reader.Start();
                // The first "Connect reader successfully" came from Connect, so a second one marks
                // the reconnect after the reader restarts.
                Window.WaitFor(() => w.Log().Count(l => l.Contains("Connect reader successfully")) == 2, "the reconnect", 30000);
                Window.WaitFor(() => w.Read(() => w.Get<Panel>("mainPanel").Enabled), "the panel enabled again");
            }
        }

        [Fact]
        public void LogClearContextMenuClearAndColumnSort()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.Check("checkBoxTid");
                w.Click("startInvBtn");
                Window.WaitFor(() => w.Tags().Length == 4, "four tags");
                w.Click("stopInvBtn");
                ListView list = w.Get<ListView>("listView_tag");
                // The first click on the TID column sorts it ascending, ignoring case. The second
                // click reverses that order.
                w.Do(() => Raise(list, "OnColumnClick", new ColumnClickEventArgs(4)));
                string[] tids = w.Tags().Select(r => r[4]).ToArray();
                Assert.Equal(tids.OrderBy(t => t, StringComparer.OrdinalIgnoreCase), tids);
                w.Do(() => Raise(list, "OnColumnClick", new ColumnClickEventArgs(4)));
                Assert.Equal(tids.Reverse(), w.Tags().Select(r => r[4]));

                ContextMenuStrip menu = w.Get<ContextMenuStrip>("contextMenuStrip_Clear");
                ToolStripMenuItem clear = w.Get<ToolStripMenuItem>("clearToolStripMenuItem");
                // Mono's right click names the control that opened the menu before it shows it.
                MethodInfo openedBy = typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance);
                w.Do(() =>
                {
                    // The same menu item clears whichever control opened the menu. Opened from the
                    // tag list, it empties the tags but keeps the log.
                    openedBy.Invoke(menu, new object[] { list });
                    menu.Show(list, new Point(5, 5));
                    clear.PerformClick();
                    menu.Close();
                });
                Assert.Empty(w.Tags());
                Assert.NotEmpty(w.Log());
                w.Do(() =>
                {
                    // Opened from the command list, the same item empties the log.
                    openedBy.Invoke(menu, new object[] { w.Get<ListBox>("commandListBox") });
                    menu.Show(w.Get<ListBox>("commandListBox"), new Point(5, 5));
                    clear.PerformClick();
                    menu.Close();
                });
                Assert.Empty(w.Log());
                // A fresh command fills the log again so that the clear button is checked on real
                // content.
                w.Click("buttonGetCh");
                w.WaitLog("GET RF channel:");
                w.Click("clearLogBtn");
                Assert.Empty(w.Log());
            }
        }

        [Fact]
        public void SearchListsTheStandInOnceAndConnectsWithIt()
        {
            LibraryTests.Discovery();
            using (Window w = new Window())
            {
                w.Click("buttonUpdateDevices");
                // The device factory reports more than one TCP device, while the address combo
                // holds exactly one item and selects it.
                Assert.Equal(new[] { "127.0.0.1,UHF-Reader" }, w.Read(() => w.Get<ComboBox>("comboBoxIP").Items.Cast<object>().Select(o => o.ToString()).ToArray()));
                Assert.True(DiscoveryService.DiscoveryFactory.GetAllTcpDevices().Count > 1);
                Assert.Equal("127.0.0.1,UHF-Reader", w.Text("comboBoxIP"));
                // The listed entry holds only an address and a name, so the port box is filled
                // with the Window's reader port before connecting.
                w.SetText("textBox_port", w.Port.ToString());
                w.Click("connectBtn");
                w.WaitLog("Connect reader successfully");
                Window.WaitFor(() => w.Text("label_FWversion") == "UHF StandIn FW V1.0.0", "the firmware version");
            }
        }

        [Fact]
        public void EmptyTargetEpcIsRefusedForChangingTheEpcLength()
        {
            using (Window w = new Window())
            {
                w.Connect();
                w.SetText("comboBoxTargetEPC", "");
                w.Click("ChangeEPCLengthBtn");
                w.WaitLog("Please input target EPC!");
                // The empty target is refused with a log message, and no frame with this button's
                // prefix is sent.
                Assert.DoesNotContain(w.Log(), l => l.Contains("【Send   】BB0046"));
            }
        }
    }
}
