using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
namespace RFIDServiceDiscovery
{
    using RFID;
    /// <summary>
    /// Command calls share waitDone, bSync, stopReceiveATResp and the two reply queues, so two
    /// calls running at once can clear or take each other's replies. Raw reply text is offered to
    /// AtCommandReceive before any parsing, on the receive thread that read it.
    /// </summary>
    public class ServiceDiscovery : IServiceDiscovery
    {
        /// <summary>
        /// SendBoardcast returns this when no usable local IPv4 address is found, and so does every
        /// command method that passes its send result on.
        /// </summary>
        private const int ERROR_NET_INVALID = -7994;
        /// <summary>
        /// sendATCmd(password, atcmd) compares the caller's password with this constant, and
        /// SetWiFiConfig sends it in place of a caller password.
        /// </summary>
        private const string ADMIN_PASSWORD = "ADMIN_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Keeps the monitor loop and ReceiveThread running; the constructor and ServiceStart set
        /// it, and ServiceStop clears it.
        /// </summary>
        private bool service_run = false;
        /// <summary>
        /// Loop condition of every networkRec thread; monitorReceiveThread sets it once a scan
        /// found addresses, and ServiceStop clears it.
        /// </summary>
        private bool bNetworkrec = false;
        /// <summary>
        /// Group that the receive sockets join on each interface and that commands are sent to.
        /// </summary>
        private string multi_ip = "224.0.0.2";
        /// <summary>
        /// Local port the receive sockets bind on each address; device replies are read here.
        /// </summary>
        private int port = 6789;
        /// <summary>
        /// Used both as the local port SendBoardcast binds its sender to and as the group port the
        /// commands go to.
        /// </summary>
        private int event_port = 6790;
        private Thread monitorRecThread;
        /// <summary>
        /// Replies for every listed command except WANN are queued here by the receive threads and
        /// drained by the command methods after waitQueueTimeout.
        /// </summary>
        private ReplyQueue ATCMDQueue = new ReplyQueue();
        /// <summary>
        /// WANN replies get their own queue, so network queries and settings read only WANN
        /// replies.
        /// </summary>
        private ReplyQueue WANNCMDQueue = new ReplyQueue();
        private bool bMonitorRecStart = false;
        /// <summary>
        /// Set by AddressChangedCallback; networkRec threads quit when they see it, and the monitor
        /// loop then rebuilds its sockets.
        /// </summary>
        private bool bReScanDevice = false;
        /// <summary>
        /// Set when ReceiveThread or monitorReceiveThread ends, and reset by ServiceStart.
        /// </summary>
        private ManualResetEvent exitDone = new ManualResetEvent(false);
        /// <summary>
        /// Auto-reset event: receive threads signal it for most replies, SendBoardcast resets it
        /// before sending, and waitQueueTimeout waits on it, so one signal releases one wait. It
        /// starts set, but every send resets it first.
        /// </summary>
        private AutoResetEvent waitDone = new AutoResetEvent(true);
        /// <summary>
        /// While true, the receive threads queue CRC, VERSION, CPUUUID, RFID_STATUS and WANN
        /// replies without calling OKProcess. A method that reads those replies from the queue
        /// itself then does not also raise DevicesDiscover for them.
        /// </summary>
        private bool bSync = false;
        /// <summary>
        /// Wait in milliseconds used by most commands. SetResponseTimeout keeps it at 1000 or more;
        /// the constructor copies it into aTimer's interval.
        /// </summary>
        private int _responseTimeout = 1700;
        /// <summary>
        /// While true, OKProcess raises no DevicesDiscover for CRC, VERSION, WANN and CPUUUID
        /// replies. Query methods clear it before waiting, and aTimer may set it again.
        /// </summary>
        private bool stopReceiveATResp = true;
        /// <summary>
        /// When true, aTimer's tick sets stopReceiveATResp, so query events stop one interval after
        /// a query starts the timer. When false, the flag stays cleared after a query until
        /// DisableResponseTimeoutReceive.
        /// </summary>
        private bool enableTimeoutReceiveData = false;
        public delegate void OnDevicesDiscovered(RFIDReaderInfo info);
        public delegate void OnATCommandReceive(string hostip, string atcmd);
        public event OnDevicesDiscovered DevicesDiscover;
        public event OnATCommandReceive AtCommandReceive;
        /// <summary>
        /// Used as a one-shot: queries start it, and OnTimedEvent stops it at its first tick.
        /// </summary>
        private System.Timers.Timer aTimer = new System.Timers.Timer();
        /// <summary>
        /// IPv4 addresses from GetNetworkInterfaceMessage. The constructor, getScanSockList and
        /// each SendBoardcast reassign it.
        /// </summary>
        private List<string> networklist = new List<string>();
        /// <summary>
        /// Guards the timer and NetworkChange wiring. It is false in every new instance, so the
        /// constructor always does that wiring once.
        /// </summary>
        private bool bExistTimer = false;
        /// <summary>
        /// Returns the IPv4 addresses that appear both in the DNS lookup of the host name and on an
        /// adapter that passes the registry test. An address that DNS lists twice comes out twice.
        /// A failed DNS lookup returns an empty list, which makes SendBoardcast return
        /// ERROR_NET_INVALID and gives the monitor no sockets.
        /// </summary>
        private List<string> GetNetworkInterfaceMessage()
        {
            List<string> hostAddresses = new List<string>();
            List<string> adapterAddresses = new List<string>();
            List<string> filter = new List<string>();
            NetworkInterface[] nets = null;
            try
            {
                // Only IPv4 results are kept, since every socket in this class is InterNetwork.
                IPAddress[] ipArray = Dns.GetHostAddresses(Dns.GetHostName());
                foreach (var item in ipArray)
                {
                    if (item.AddressFamily == AddressFamily.InterNetwork)
                    {
                        hostAddresses.Add(item.ToString());
                    }
                }
            }
            catch (Exception )
            {
                return new List<string>();
            }
            nets = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in nets)
            {
                string networkVersion = "未知网卡";
                // Each adapter's Connection key is found by the adapter's Id; an adapter without
                // that key is skipped entirely.
                string ComponentKeyPath = "SYSTEM\\CurrentControlSet\\Control\\Network\\{4D36E972-E325-11CE-BFC1-08002BE10318}\\" + adapter.Id + "\\Connection";
                Microsoft.Win32.RegistryKey componentKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ComponentKeyPath, false);
                if (componentKey != null)
                {
                    string instanceId = componentKey.GetValue("PnpInstanceID", "").ToString();
                    // A MediaSubType of 1 excludes the adapter. A value of 2, a PnpInstanceID
                    // starting with PCI and every other case all set ispass, so the networkVersion
                    // labels only name the kind and don't change the result.
                    int mediaSubType = Convert.ToInt32(componentKey.GetValue("MediaSubType", 0));
                   
                    bool ispass = false;
                    if (mediaSubType == 1)
                    {
                        networkVersion = "虚拟网卡";
                    }else
                    {
                        if (mediaSubType == 2)
                        {
                            ispass = true;
                            networkVersion = "无线网卡";
                        }
                        else if (instanceId.Length > 3 && instanceId.Substring(0, 3) == "PCI")
                        {
                            ispass = true;
                            networkVersion = "物理网卡";
                        }
                        else
                        {
                            ispass = true;
                            if (instanceId.IndexOf("USB") > -1)
                                networkVersion = "USB 网卡";
                            else
                                networkVersion = "未知网卡";
                        }
                        if (ispass)
                        {
                            UnicastIPAddressInformationCollection ipCollection = adapter.GetIPProperties().UnicastAddresses;
                            foreach (UnicastIPAddressInformation ipadd in ipCollection)
                            {
                                if (ipadd.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    string ipaddress = ipadd.Address.ToString();
                                    // Any address whose text begins with 169 is left out.
                                    if (ipaddress.IndexOf("169") == 0)
                                    {
                                        continue;
                                    }
                                    adapterAddresses.Add(ipaddress);
                                }
                            }   
                        }
                    } 
                }
            }

            // Keeping only host addresses that are also found on a passing adapter drops addresses
            // of excluded adapters and any address the DNS lookup doesn't report.
            foreach (string s in hostAddresses)
            {
                if (adapterAddresses.Contains(s))
                    filter.Add(s);
            }
            return filter;
        }

        /// <summary>
        /// Runs on a thread-pool thread when aTimer ticks. It stops the timer, so each Start gives
        /// at most one tick. It ends the event window only after EnableResponseTimeoutReceive.
        /// </summary>
        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            if (enableTimeoutReceiveData)
                stopReceiveATResp = true;
            aTimer.Stop();
        }

        /// <summary>
        /// Only sets bReScanDevice. Each networkRec thread sees it within about 100 ms, leaves and
        /// sets networkRecExitEvent, and monitorReceiveThread then rebuilds sockets on the new
        /// address list.
        /// </summary>
        private void AddressChangedCallback(object sender, EventArgs e)
        {
            Console.WriteLine("AddressChangedCallback..." + e.ToString());
            bReScanDevice = true;
        }

        /// <summary>
        /// Only writes the new availability to the console; it changes no state.
        /// </summary>
        private static void networkchanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable)
                Console.WriteLine("有可用网络");
            else
                Console.WriteLine("无可用网络");
        }


        /// <summary>
        /// Receive sockets made by getScanSockList, one per address whose group join succeeded.
        /// </summary>
        private List<Socket> socklist = new List<Socket>(); 
        /// <summary>
        /// Builds the address list, starts the monitor thread that opens the receive sockets, and
        /// wires the timer and the address-change handlers. Replies are being received as soon as
        /// construction ends.
        /// </summary>
        public ServiceDiscovery()
        {
            service_run = true;
            networklist = GetNetworkInterfaceMessage();
            if (!bMonitorRecStart)
            {
                // Background thread, so it doesn't keep the process alive at exit.
                monitorRecThread = new Thread(() => monitorReceiveThread());
                monitorRecThread.IsBackground = true;
                monitorRecThread.Start();
                bMonitorRecStart = true;
            }
            if (!bExistTimer)
            {
                aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
                // The interval is copied here only. A later SetResponseTimeout changes the waits
                // but not this tick.
                aTimer.Interval = _responseTimeout;
                aTimer.Enabled = false;
                stopReceiveATResp = true;
                bExistTimer = true;
                // NetworkChange events are static, so these handlers keep this instance reachable
                // while they stay subscribed.
                NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(AddressChangedCallback);
                NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(networkchanged);
            }    
        }
        /// <summary>
        /// Starts a new monitor thread only if ServiceStop cleared bMonitorRecStart; a call while
        /// the service is running starts nothing new. Always returns true.
        /// </summary>
        public bool ServiceStart()
        {
            service_run = true;
            exitDone.Reset();
            if (!bMonitorRecStart)
            {
                monitorRecThread = new Thread(() => monitorReceiveThread());
                monitorRecThread.IsBackground = true;
                monitorRecThread.Start();
                bMonitorRecStart = true;
            }
         return true;
        }

        /// <summary>
        /// Clearing bNetworkrec makes each networkRec thread leave its loop after its current
        /// receive or 100 ms sleep, and clearing service_run ends the monitor loop. The monitor
        /// thread is then aborted, and any exception from that is only logged. Always returns true.
        /// </summary>
        public bool ServiceStop()
        {
            service_run = false;
            bNetworkrec = false;
           aTimer.Stop();
           bMonitorRecStart = false; 
           try
           {
               if (monitorRecThread != null)
                   monitorRecThread.Abort();
           }
           catch (ThreadAbortException ee)
           {
               Console.WriteLine("Thread.Abort:{0}",ee.ToString());
           }
           catch(Exception ec)
           {
               Console.WriteLine("usr01 :xxxx-{0}", ec.ToString());
               
           }
            return true;
        }

        /// <summary>
        /// Values below 1000 become 1000: 500 gives 1000, and 2500 stays 2500. Only the waits of
        /// later calls read it.
        /// </summary>
        public bool SetResponseTimeout(int millisecond)
        {
            if (millisecond < 1000)
            {
                _responseTimeout = 1000;
            }
            else
                _responseTimeout = millisecond;
            return true;
        }
        public bool GetResponseTimeout(out int millisecond)
        {
            millisecond = _responseTimeout;
            return true;
        }

        /// <summary>
        /// Sets stopReceiveATResp, so gated query events stop until the next query clears it. Timer
        /// ticks no longer set it, so after that query the events stay on.
        /// </summary>
        public bool DisableResponseTimeoutReceive()
        {
            enableTimeoutReceiveData = false;
            stopReceiveATResp = true;
            return true;
        }

        /// <summary>
        /// Opens the event window now and lets later timer ticks close it again.
        /// </summary>
        public bool EnableResponseTimeoutReceive()
        {
            enableTimeoutReceiveData = true;
            stopReceiveATResp = false;
            return true;
        }
        /// <summary>
        /// Only logs an ERR reply, by command name. The name is the text after '+' in the first
        /// comma field, so ERR+NAME,7 gives NAME and logs 7. A first field without '+' throws
        /// IndexOutOfRangeException, which the receive loop logs before going on.
        /// </summary>
        private void ErrProcess(string ip, string data)
        {
            RFIDReaderInfo info = new RFIDReaderInfo();
            info.wanninfo.ReaderIP = ip;
            string[] cp = data.Split(',');
            Console.WriteLine("ERR Length {0} {1}",cp.Length,cp[0]);
            if(cp.Length<1)
                Console.WriteLine("Not OK");
            string[] head = cp[0].Split('+');
            switch (head[1].Trim().ToUpper())
            {
                case "CRC":
                    Console.WriteLine("Seting or Query CRC ERR {0}",cp[1]);
                    break;
                case "WANN":
                    Console.WriteLine("Seting or Query Network ERR  {0}", cp[1]); 
                    break;
                case "RFID_STATUS":
                    Console.WriteLine("RFID_STATUS ERR {0} ", cp[1]); 
                    break;
                case "SYSRST":
                    Console.WriteLine("System Rest Module ERR{0} ", cp[1]); 
                    break;
                case "RFID_RST":
                    Console.WriteLine("Rest Module ERR {0} ", cp[1]); 
                    break;
                case "SYSINFO":
                    Console.WriteLine("SYSINFO ERR {0}", data);
                    break;
                default:
                    Console.WriteLine("Not supported command {0}", data);
                    break;
            }
        }

        /// <summary>
        /// Parses a reply by command name (the text after '+' in the first comma field, trimmed and
        /// upper-cased) and by field count. It fills an RFIDReaderInfo tagged with a SOURCE_TYPE
        /// and raises DevicesDiscover on the receive thread. The receive loops also pass
        /// unrecognised non-ERR text here, and a first field without '+' then throws
        /// IndexOutOfRangeException. A handler's exception propagates into the receive loop.
        /// </summary>
        private void OKProcess(string ip, string data)
        {
            RFIDReaderInfo info = new RFIDReaderInfo();
            info.wanninfo.ReaderIP = ip;
            string[] cp = data.Split(',');
            if (cp.Length < 1)
                Console.WriteLine("Not OK");
            string[] head = cp[0].Split('+');
            switch (head[1].Trim().ToUpper())
            {
                // A 5-field CRC reply is only logged. In a 3-field reply, field 1 is read by
                // bool.Parse, case-insensitively: OK+CRC,true,x gives CRC_ENABLE, and a non-bool
                // value is logged with no event.
                case "CRC":
                    if (cp.Length == 5)
                    {
                        Console.WriteLine("QueryCRC {0}", cp[1]);
                    }
                    else if (cp.Length == 3)
                    {

                        try
                        {
                            bool crc = bool.Parse(cp[1].Trim());
                            info.wanninfo.ReaderIP = ip;
                            info.ReaderIP = ip;
                            info.type = SOURCE_TYPE.SOURCE_CRC;
                            info.Crc = crc?Constants.CRC.CRC_ENABLE:Constants.CRC.CRC_DISABLE;
                          
                            if (DevicesDiscover != null&&!stopReceiveATResp )
                            {
                                DevicesDiscover(info);
                            }
                            
                        }
                        catch (Exception ee)
                        {
                            Console.WriteLine("QueryCRC  返回参数不对 {0}", ee.ToString());
                        }
                    }
                    else
                    {
                        Console.WriteLine("QueryCRC  返回参数不对 {0}", data);
                    }
                    break;
                case "VERSION":
                    // Only 4- or 5-field VERSION replies are parsed; any other count is logged.
                    if (cp.Length == 4 || cp.Length == 5)
                    {
                        
                        if (cp.Length == 3)
                        {
                            Console.WriteLine("QueryVersion  {0}", data);
                        }
                        else if (cp.Length == 5)
                        {
                            try
                            {
                                info.ReaderIP = ip;
                                info.version.ReaderIP = ip;
                                info.version.CPUuuid = cp[1].Trim();
                                info.version.ReaderMAC = cp[2].Trim();
                                info.version.version= cp[3].Trim();
                                info.type = SOURCE_TYPE.SOURCE_VERSION;
                                if (DevicesDiscover != null&&!stopReceiveATResp)
                                {
                                    DevicesDiscover(info);
                                }
                            }
                            catch (Exception ee)
                            {
                                Console.WriteLine("QueryCRC  返回参数不对 {0}", ee.ToString());
                            }
                        }
                        else
                        {
                            // With four fields, field 2 is the version. The event is raised only
                            // when field 1 is empty, as in OK+VERSION,,V,x; a non-empty field 1 is
                            // only logged.
                            try
                            {
                                string str = cp[2];
                                info.ReaderIP = ip;
                                info.version.CPUuuid = "";
                                info.version.ReaderMAC = "";
                                info.version.ReaderIP = ip;
                                info.version.version = str; 
                                info.type = SOURCE_TYPE.SOURCE_VERSION;
                                if (!string.IsNullOrEmpty(cp[1]))
                                    Console.WriteLine("QueryVersion-xxxx  {0}", data);
                                else if (DevicesDiscover != null&&!stopReceiveATResp )
                                {
                                    DevicesDiscover(info);
                                }
                              
                            }
                            catch (Exception ee)
                            {
                                Console.WriteLine("QueryVersion  返回参数不对 {0}", ee.ToString());
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("QueryVersion {0}", cp[1]);
                    }
                    break;
                case "WANN":
                    // 9 or 10 fields: 2 mask, 3 gateway, 4 DNS, 5 mode, 6 MAC. Field 1 is not
                    // read; the IP comes from the datagram's sender. Mode text containing dhcp in
                    // any case gives ENABLE, and anything else gives DISABLE.
                    if (cp.Length == 9 || cp.Length == 10)
                    {
                        info.type = SOURCE_TYPE.SOURCE_NETWORKINFO;
                        info.ReaderIP = ip;
                        info.wanninfo.ReaderIP = ip;
                        info.wanninfo.ReaderMask = cp[2].Trim();
                        info.wanninfo.ReaderGW = cp[3].Trim();
                        info.wanninfo.ReaderDNS = cp[4].Trim();
                        try
                        {
                             info.wanninfo.dhcp = cp[5].ToLower().IndexOf("dhcp") > -1 ? Constants.DHCP.ENABLE : Constants.DHCP.DISABLE;  
                        }
                        catch (Exception ee)
                        {
                            Console.WriteLine("{0},{1}", cp[5], ee.ToString());
                        }
                        info.wanninfo.ReaderMAC = cp[6].Trim();
                        if (DevicesDiscover != null&&!stopReceiveATResp )
                        {
                            DevicesDiscover(info);
                        }
                    }
                    else
                    {
                        Console.WriteLine("Query network  返回参数不对 {0}", data);
                    }
                    break;
                   
                // RFID_STATUS, SYSRST and RFID_RST replies are only logged, as correct or not by
                // whether they have exactly 4 fields.
                case "RFID_STATUS":
                    if (cp.Length != 4)
                    {
                    	Console.WriteLine(" RFID_STATUS  返回参数不对 {0}", data);
                    }
                    else
                    {
                    	Console.WriteLine("RFID_STATUS {0} ", cp[1]);
                    }
                    break;
                case "SYSRST":
                   if (cp.Length != 4)
                    {
                    	Console.WriteLine("System Reset   返回参数不对 {0}", data);
                    }
                   else
                   {
                   		Console.WriteLine("System Rest  OK{0} ", data);
                   	}
                    break;
                case "RFID_RST":
                     if (cp.Length != 4)
                    {
                    	Console.WriteLine(" Reset Module  返回参数不对 {0}", data);
                    }
                   else
                    {
                    	Console.WriteLine("Reset Module OK{0} ", data);
                    }
                    break;
                case "SYSINFO":
                    // Both OK+SYSINFO and ERR+SYSINFO replies reach this case, and 7 fields are
                    // needed: 1 host name, 2 nick name, 3 client IP, 4 port, 5 MAC. The event
                    // ignores stopReceiveATResp and is raised even if parsing throws part way. For
                    // example, a non-numeric port leaves both port and MAC unset.
                    if (cp.Length != 7)
                   {
                    	Console.WriteLine(" SYSINFO  返回参数不对 {0}", data); 
                    }
                   else
                   {
                   		try
                        {
                            info.type = SOURCE_TYPE.SOURCE_CONNECTION;
                            info.ReaderIP = ip;
                            info.wanninfo.ReaderIP = ip;
                            info.device.HostName = cp[1].Trim();
                            info.device.NickName = cp[2].Trim();
                            info.device.clientIP = cp[3].Trim();
                            if (info.device.clientIP == null)
                                info.device.clientIP = "";
                            info.device.port = Convert.ToInt32(cp[4]);
                            info.device.ReaderMAC = cp[5].Trim();
                        }
                        catch(Exception ee)
                        {
                        	Console.WriteLine("返回参数异常！ {0}", ee.ToString());
                        }
                       if (DevicesDiscover!=null)
                       {
                           DevicesDiscover(info);
                       }
                   }
                    break;
                default:
                    break;
                // Case order has no effect in a C# switch, so the default label above doesn't hide
                // this case. Five fields fill cpuinfo the same way VERSION does: 1 CPU id, 2 MAC,
                // 3 version.
                case "CPUUUID":
                    if (cp.Length == 5)
                    {
                        try
                        {
                            info.ReaderIP = ip;
                            info.cpuinfo.ReaderIP = ip;
                            info.cpuinfo.CPUuuid = cp[1].Trim();
                            info.cpuinfo.ReaderMAC = cp[2].Trim();
                            info.cpuinfo.version = cp[3].Trim();
                            info.type = SOURCE_TYPE.SOURCE_CPUUUID;
                            if (DevicesDiscover != null&&!stopReceiveATResp)
                            {
                                DevicesDiscover(info);
                            }
                        }
                        catch (Exception ee)
                        {
                            Console.WriteLine("QueryCPUUUID  返回参数不对 {0}", ee.ToString());
                        }
                    }
                    else
                    {
                        Console.WriteLine("QueryCPUUUID {0}", cp[1]);
                    }
                    break;
            }
        }

        /// <summary>
        /// Receive loop for a single local address. It binds a UDP socket to localIP on port, joins
        /// the group on that interface, and dispatches replies as networkRec does, polling every
        /// 100 ms until service_run is cleared. It sets exitDone when it ends, including when the
        /// join fails.
        /// </summary>
        private void ReceiveThread(string localIP)
        {
            Socket sock;
            IPEndPoint localEp = new IPEndPoint(IPAddress.Parse(localIP), port);
            sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            // Set before Bind, since it affects only binding; it lets this socket share the
            // address and port with another socket bound the same way.
            sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            IPEndPoint iep = new IPEndPoint(IPAddress.Parse(localIP), port);

            sock.Bind(iep);

            IPEndPoint sender = new IPEndPoint(IPAddress.Any, port);
            EndPoint Remote = sender;


            try
            {
                MulticastOption mcastOption;
                // Joining with the local address receives the group's traffic through this
                // interface. If the join fails, the socket is closed and the thread ends.
                mcastOption = new MulticastOption(IPAddress.Parse(multi_ip),localEp.Address);
                sock.SetSocketOption(SocketOptionLevel.IP,
                                SocketOptionName.AddMembership,
                                mcastOption);
            }
            catch (SocketException se)
            {
                Console.WriteLine("sockeexception {0}", se.NativeErrorCode);
                sock.Shutdown(SocketShutdown.Both);
                sock.Close();
                exitDone.Set();
                return;
            }

           
            byte[] data = new byte[1024];
            
            while (service_run)
            {
                // Polling Available keeps ReceiveFrom from blocking, so the loop notices a cleared
                // service_run within about 100 ms.
                if (sock.Available == 0)
                {
                    Thread.Sleep(100);
                }
                else
                {
                    try
                    {
                        int recv = sock.ReceiveFrom(data, ref Remote);
                        if (recv > 0)
                        {
                            string stringData;
                            IPEndPoint sender1 = (IPEndPoint)Remote;
                            stringData = Encoding.ASCII.GetString(data, 0, recv).Trim('\0');
                            
                            if(AtCommandReceive!=null)
                                AtCommandReceive(sender1.Address.ToString(),stringData);
                            // SYSINFO is tested first and always goes to OKProcess, whatever bSync
                            // is; the rest of the chain matches networkRec.
                            if (stringData.IndexOf("OK+SYSINFO") > -1 || stringData.IndexOf("ERR+SYSINFO") > -1)
                            {
                           	    OKProcess(sender1.Address.ToString(), stringData);
                                waitDone.Set();
                                continue;  
                    	    }   

                            if (stringData.IndexOf("OK+WANN") > -1 || stringData.IndexOf("ERR+WANN") > -1)
                            {
                                WANNCMDQueue.Enqueue(stringData);
                                if(!bSync)
                                OKProcess(sender1.Address.ToString(), stringData);
                                waitDone.Set();
                                continue;
                            }

                            if (stringData.IndexOf("OK+CRC") > -1 || stringData.IndexOf("ERR+CRC") > -1)
                            {
                                ATCMDQueue.Enqueue(stringData);  
                                if(!bSync)
                                  OKProcess(sender1.Address.ToString(), stringData);
                                 waitDone.Set();
                                continue;
                            }
                            
                             if (stringData.IndexOf("OK+VERSION") > -1 || stringData.IndexOf("ERR+VERSION") > -1)
                            {
                                ATCMDQueue.Enqueue(stringData);
                                if (!bSync)
                                OKProcess(sender1.Address.ToString(), stringData);
                                waitDone.Set();
                                continue;
                            }
                            
                              if (stringData.IndexOf("OK+CPUUUID") > -1 || stringData.IndexOf("ERR+CPUUUID") > -1)
                            {
                                ATCMDQueue.Enqueue(stringData);  
                                if (!bSync)
                                    OKProcess(sender1.Address.ToString(), stringData);
                                waitDone.Set();
                                continue;
                            }

                              if (stringData.IndexOf("OK+RTC") > -1 || stringData.IndexOf("ERR+RTC") > -1)
                              {
                                  ATCMDQueue.Enqueue(stringData);
                                  waitDone.Set();
                                  continue;
                              }
                              if (stringData.IndexOf("OK+SYSCLOCK") > -1 || stringData.IndexOf("ERR+SYSCLOCK") > -1)
                              {
                                  ATCMDQueue.Enqueue(stringData);
                                  waitDone.Set();
                                  continue;
                              }
                              if (stringData.IndexOf("OK+SYSSERVICE") > -1 || stringData.IndexOf("ERR+SYSSERVICE") > -1)
                              {
                                  ATCMDQueue.Enqueue(stringData);
                                  waitDone.Set();
                                  continue;
                              }
                              if (stringData.IndexOf("OK+RFID_STATUS") > -1 || stringData.IndexOf("ERR+RFID_STATUS") > -1)
                              {
                                  ATCMDQueue.Enqueue(stringData);
                                  if (!bSync)
                                      OKProcess(sender1.Address.ToString(), stringData);
                                  waitDone.Set();
                                  continue;
                              }
                              if (stringData.IndexOf("OK+WIFISETTING") > -1 || stringData.IndexOf("ERR+WIFISETTING") > -1)
                              {
                                  ATCMDQueue.Enqueue(stringData);
                                  waitDone.Set();
                                  continue;
                              }
                              if (stringData.IndexOf("OK+SYSRST") > -1 || stringData.IndexOf("ERR+SYSRST") > -1 || stringData.IndexOf("RFID_RST") > -1)
                              {
                                  ATCMDQueue.Enqueue(stringData);
                                  waitDone.Set();
                                  continue;
                              }

                              // Text that matched no known name: ERR+ text goes to ErrProcess and
                              // any other text to OKProcess. Only text containing OK+ leaves
                              // waitDone unsignalled.
                              if (stringData.IndexOf("ERR+") > -1)
                              {
                                  ErrProcess(sender1.Address.ToString(), stringData);
                                  if (stringData.IndexOf("SYSINFO") ==-1)
                                      waitDone.Set();
                              }                              
                              else if (stringData.Trim().IndexOf("OK+") > -1)
                              {
                                  OKProcess(sender1.Address.ToString(), stringData);
                              }
                              else
                              {         
                                  OKProcess(sender1.Address.ToString(), stringData);
                                  if (stringData.IndexOf("SYSINFO") ==-1)
                                      waitDone.Set();
                              }

                            
                        }
                    }
                    catch (SocketException se)
                    {
                        Console.WriteLine("--9999----{0}", se.ToString());
                        break;
                    }
                    catch (IndexOutOfRangeException ie)
                    {
                        Console.WriteLine("{0}", ie.ToString());
                    }
                    catch (Exception ee)
                    {
                        Console.WriteLine("-aaaa----{0}", ee.ToString());
                    	break;
                    }
                }        
            }
            // Close(2) allows up to two seconds for queued data before the socket closes.
            if (sock != null)
            {
                sock.Close(2);
            }
            exitDone.Set();
        }
        //////////////////网络接口更掉就重启/////////////////////
        private void getScanSockList()
        {
           // Re-reads the addresses and opens one socket per address, bound to that address on
           // port and joined to the group on that interface. Addresses whose join fails are
           // skipped, so socklist can be shorter than networklist. An exception from Bind is not
           // caught here and passes to the caller.
           networklist = GetNetworkInterfaceMessage();
           if (socklist != null)
               socklist.Clear();
           if (networklist.Count > 0)
           {
               foreach (string host in  networklist)
               {
                   Socket sock;
                   IPEndPoint localEp = new IPEndPoint(IPAddress.Parse(host), port);
                   sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                   sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                   IPEndPoint iep = new IPEndPoint(IPAddress.Parse(host), port);

                   sock.Bind(iep);
                   try
                   {
                       MulticastOption mcastOption;
                       mcastOption = new MulticastOption(IPAddress.Parse(multi_ip), localEp.Address);
                       sock.SetSocketOption(SocketOptionLevel.IP,
                                       SocketOptionName.AddMembership,
                                       mcastOption);
                       socklist.Add(sock);
                   }
                   catch (SocketException se)
                   {
                       Console.WriteLine("sockeexception {0}", se.NativeErrorCode);
                       sock.Shutdown(SocketShutdown.Both);
                       sock.Close();
                   }
               }
           }
         }

        /// <summary>
        /// Returns the absolute difference in milliseconds. An end of 15,000,000 ticks and a start
        /// of 20,000,000 give -5,000,000 ticks, which Duration makes 5,000,000, that is 500 ms.
        /// </summary>
        public static double DateDiffMillSecond(DateTime endTime, DateTime startTime)
        {
            TimeSpan endds = new TimeSpan(endTime.Ticks);
            TimeSpan startds = new TimeSpan(startTime.Ticks);
            TimeSpan ds = endds.Subtract(startds);
            ds = ds.Duration();
            return ds.TotalMilliseconds;
        }

        /// <summary>
        /// Each networkRec thread sets it when it leaves. The monitor resets it before each scan
        /// and waits on it to know when to rebuild.
        /// </summary>
        protected ManualResetEvent networkRecExitEvent = new ManualResetEvent(false);
        /// <summary>
        /// Receive loop for one socket from getScanSockList, on its own background thread. It
        /// decodes each datagram as ASCII, reports it raw through AtCommandReceive, then routes it
        /// by the reply name it contains and signals waitDone. It ends when bNetworkrec is cleared,
        /// bReScanDevice is set or the socket fails, then closes the socket and sets
        /// networkRecExitEvent.
        /// </summary>
        void networkRec(Socket socket)
        {
            Socket sock =socket;

            // ReceiveFrom overwrites Remote with each sender; that address becomes the reader IP
            // passed to handlers and OKProcess.
            IPEndPoint sender = new IPEndPoint(IPAddress.Any, port);
            EndPoint Remote = sender;

            byte[] data = new byte[1024];
            while (bNetworkrec)
            {
                // Checked before each poll, so an address change ends this thread within about 100
                // ms.
                if (bReScanDevice)
                {
                    Console.WriteLine("bReScanDevice={0}",bReScanDevice);
                    break;
                }

               try
                {
                   // Available can throw once the socket is unusable. Leaving here still reaches
                   // the exit signal below, so the monitor rebuilds.
                   if (sock.Available == 0)
                   {
                       Thread.Sleep(100);
                       continue;
                   }
               }
               catch (Exception ee)//重启网络后不能读取
               {
                   Console.WriteLine("dev sock.Available:{0}", ee.ToString());
                   break;
               }

               try
                {
                    int recv = sock.ReceiveFrom(data, ref Remote);
                    if (recv > 0)
                    {
                        string stringData="";
                        IPEndPoint sender1 = (IPEndPoint)Remote;
                        // Trim('\0') drops NUL characters at either end of the decoded text.
                        stringData = Encoding.ASCII.GetString(data, 0, recv).Trim('\0');

                        // Handlers run on this receive thread. An exception from them, unless it
                        // is an IndexOutOfRangeException, ends this thread the way a socket error
                        // does.
                        if (AtCommandReceive != null)
                            AtCommandReceive(sender1.Address.ToString(), stringData);

                        // The tests use IndexOf on the whole text, so a reply is claimed by the
                        // first name in this order that it contains. SYSINFO comes first and is
                        // never queued. For example, OK+WANN,... is queued only in WANNCMDQueue
                        // and, with bSync false, also goes to OKProcess.
                        if (stringData.IndexOf("OK+SYSINFO") > -1 || stringData.IndexOf("ERR+SYSINFO") > -1)
                        {
                            OKProcess(sender1.Address.ToString(), stringData);
                            waitDone.Set();
                            continue;
                        }   

                        if (stringData.IndexOf("OK+WANN") > -1 || stringData.IndexOf("ERR+WANN") > -1)
                        {
                            WANNCMDQueue.Enqueue(stringData);  
                            if(!bSync)
                                OKProcess(sender1.Address.ToString(), stringData);
                            waitDone.Set();
                            continue;
                        }

                        // CRC, VERSION, CPUUUID and RFID_STATUS replies go to ATCMDQueue, and also
                        // to OKProcess for events unless bSync is set.
                        if (stringData.IndexOf("OK+CRC") > -1 || stringData.IndexOf("ERR+CRC") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);
                            if(!bSync)
                              OKProcess(sender1.Address.ToString(), stringData);
                            waitDone.Set();
                            continue;
                        }

                        if (stringData.IndexOf("OK+VERSION") > -1 || stringData.IndexOf("ERR+VERSION") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);
                            if(!bSync)
                                OKProcess(sender1.Address.ToString(), stringData);
                            waitDone.Set();
                            continue;
                        }

                        if (stringData.IndexOf("OK+CPUUUID") > -1 || stringData.IndexOf("ERR+CPUUUID") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);  
                            if(!bSync)
                                OKProcess(sender1.Address.ToString(), stringData);
                            waitDone.Set();
                            continue;
                        }

                        // RTC, SYSCLOCK, SYSSERVICE and WIFISETTING replies are only queued;
                        // OKProcess has no case for them.
                        if (stringData.IndexOf("OK+RTC") > -1 || stringData.IndexOf("ERR+RTC") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);
                            waitDone.Set();
                            continue;
                        }
                        if (stringData.IndexOf("OK+SYSCLOCK") > -1 || stringData.IndexOf("ERR+SYSCLOCK") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);
                            waitDone.Set();
                            continue;
                        }
                        if (stringData.IndexOf("OK+SYSSERVICE") > -1 || stringData.IndexOf("ERR+SYSSERVICE") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);
                            waitDone.Set();
                            continue;
                        }
                        if (stringData.IndexOf("OK+RFID_STATUS") > -1 || stringData.IndexOf("ERR+RFID_STATUS") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);
                            if (!bSync)
                                OKProcess(sender1.Address.ToString(), stringData);
                            waitDone.Set();
                            continue;
                        }
                        if (stringData.IndexOf("OK+WIFISETTING") > -1 || stringData.IndexOf("ERR+WIFISETTING") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);
                            waitDone.Set();
                            continue;
                        }
                        // The RFID_RST test has no OK or ERR prefix, so any text containing
                        // RFID_RST is queued here, as are SYSRST replies. None of them reach
                        // OKProcess from this path.
                        if (stringData.IndexOf("OK+SYSRST") > -1 || stringData.IndexOf("ERR+SYSRST") > -1 || stringData.IndexOf("RFID_RST") > -1)
                        {
                            ATCMDQueue.Enqueue(stringData);
                            waitDone.Set();
                            continue;
                        }

                        // For names not listed above, ERR+ text is logged by ErrProcess. Text with
                        // OK+ goes to OKProcess but does not signal waitDone, so it releases no
                        // waiting command. Any other text goes to OKProcess and does signal
                        // waitDone.
                        if (stringData.IndexOf("ERR+") > -1)
                        {
                            ErrProcess(sender1.Address.ToString(), stringData);
                            if(stringData.IndexOf("SYSINFO")==-1)
                                waitDone.Set();
                        }
                        else if (stringData.Trim().IndexOf("OK+") > -1)
                        {
                            OKProcess(sender1.Address.ToString(), stringData);
                        }
                        else
                        {
                            OKProcess(sender1.Address.ToString(), stringData);
                            if (stringData.IndexOf("SYSINFO") == -1)
                                waitDone.Set();     
                        }           
                    }
                } 
                catch (SocketException se)
                {
                    Console.WriteLine("dev --9999----{0}", se.ToString());
                    if (sock != null)
                    {
                        sock.Close(2);    
                    }
                    break;
                }
                catch (IndexOutOfRangeException ie)
                {
                    Console.WriteLine("{0}", ie.ToString());
                }
               catch (Exception ee)
               {
                   if (sock != null)
                   {
                       sock.Close(2);
                   }
                   Console.WriteLine("dev monitorReceiveThread ex:{0}", ee.ToString());
                   break;
               } 
            }
            sock.Close();
            networkRecExitEvent.Set();
        }

        /// <summary>
        /// Supervises the receive threads. Each round rebuilds the sockets and starts one
        /// networkRec thread per socket. It then waits for an address change or for any one thread
        /// to exit, and starts over. It stops only when service_run is cleared.
        /// </summary>
        private void monitorReceiveThread()
        {
            Thread[] threadlist = null;
            while (service_run)
            {
                // Reset before the threads start, so the wait below wakes only on an exit from
                // this round.
                networkRecExitEvent.Reset();
                getScanSockList();
                bNetworkrec = false;
                // Cleared before the threads start, since each networkRec thread quits at its
                // first check while it is set.
                bReScanDevice = false;
                if (networklist.Count > 0)
                {
                    bNetworkrec = true;
                    // Sized by address count but filled only up to the socket count, so addresses
                    // whose join failed leave null entries.
                    threadlist = new Thread[networklist.Count];
                    for (int i=0;i<socklist.Count;i++)
                    {
                        // Copying the socket into a local inside the loop gives each lambda its
                        // own socket; capturing i instead could let a thread read a later index.
                        Socket sock=socklist[i];
                        threadlist[i] = new Thread(() => networkRec(sock));
                        threadlist[i].IsBackground = true;
                        threadlist[i].Start();
                    }
                }
                // With no addresses, no thread starts and only an address change ends this wait.
                // WaitOne(3000) rechecks bReScanDevice every 3 s, and a thread exit breaks out
                // after a 500 ms pause before the next scan.
                while (!bReScanDevice)
                {
                    if (networkRecExitEvent.WaitOne(3000))
                    {
                        Thread.Sleep(500);
                        break;
                    }   
                }
            }
            exitDone.Set();
        }
 
        /// <summary>
        /// Sends data as ASCII to the group on event_port once from each usable local address, so
        /// devices on every attached network receive it. Returns ERROR_NET_INVALID when no address
        /// is found and OK otherwise, whatever happened at each address. Replies come back only
        /// through the receive threads.
        /// </summary>
        private Result SendBoardcast(string data)
        {
            byte[] bufData = Encoding.ASCII.GetBytes(data);
            // Cleared before the command goes out, so that a quick reply's signal isn't lost.
            waitDone.Reset();
            IPEndPoint groupEp = new IPEndPoint(IPAddress.Parse(multi_ip), event_port);
            IPEndPoint sendIP;
            UdpClient socket=null;
            // The address list is re-read on every send, so an address change since the last scan
            // takes effect here.
            networklist = GetNetworkInterfaceMessage();
            if (networklist.Count == 0)
            {
                return (Result)ERROR_NET_INVALID;
            }
            else
            {
                foreach(string host in networklist)
                {    
                    sendIP = new IPEndPoint(IPAddress.Parse(host), event_port);

                    try
                    {
                        // Binding the sender to one local address decides which interface the
                        // datagram leaves from.
                        socket = new UdpClient(sendIP);
                    }
                    catch (System.Net.Sockets.SocketException se)
                    {
                        // For error 10049 the list is re-read and this address skipped.
                        // Reassigning networklist doesn't disturb this foreach, which keeps
                        // walking the old list. Any other bind error stops sending to the
                        // remaining addresses.
                        if (se.ErrorCode == 10049)
                        {
                            networklist = GetNetworkInterfaceMessage();
                            continue;
                        }
                        else
                            break;
                    }
                    try
                    {
                        socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        // Joining on sendIP's address ties the group membership to that interface
                        // before the send.
                        socket.JoinMulticastGroup(IPAddress.Parse(multi_ip), sendIP.Address);
                        socket.Send(bufData, bufData.Length, groupEp);
                        // Each address adds about 5 ms to the total send time.
                        Thread.Sleep(5);
                        socket.Close();
                    }
                    catch (SocketException se)
                    {
                        Console.WriteLine("sendbroadcast:{0}", se.ToString());
                        socket.Close();
                    }
                      
                }
                return Result.OK;
            }   
        }
        private bool IsValidIp(string ip)
        {
            Regex regex = new Regex(@"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$");
            Match match = regex.Match(ip);
            if (match.Success)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Requires exactly six two-digit hex pairs separated by colons, in either case. A
        /// mixed-case pair such as aB passes; hyphens or single digits fail.
        /// </summary>
        private bool IsValidMac(string mac)
        {
            Regex regex = new Regex(@"^([0-9A-Fa-f][0-9A-Fa-f]:[0-9A-Fa-f][0-9A-Fa-f]:[0-9A-Fa-f][0-9A-Fa-f]:[0-9A-Fa-f][0-9A-Fa-f]:[0-9A-Fa-f][0-9A-Fa-f]:[0-9A-Fa-f][0-9A-Fa-f])$");
            Match match = regex.Match(mac);
            if (match.Success)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Frames a command: a comma is appended, then the byte Util.GetXOR returns for the
        /// Encoding.Default bytes, in lower-case hex without padding, then CRLF. A byte of 0x0A is
        /// written as a and 0xAB as ab. SendBoardcast then encodes the framed text as ASCII.
        /// </summary>
        private Result sendATCmd(string atcmd)
        {
            atcmd += ",";
            byte[] cmdBytes = Encoding.Default.GetBytes(atcmd);
            byte xor = Util.GetXOR(cmdBytes);
            string fullCmd = atcmd + Convert.ToString(xor, 16) + "\r\n";
            return SendBoardcast(fullCmd);
        }

        /// <summary>
        /// Entry point for raw commands. A password that doesn't match ADMIN_PASSWORD returns -1
        /// without sending, and a null password throws NullReferenceException.
        /// </summary>
        public Result sendATCmd(string password, string atcmd)
        {
            if (password.CompareTo(ADMIN_PASSWORD) != 0)
                return (Result)(-1);
            else
            {
                return sendATCmd(atcmd);
            }
        }

        /// <summary>
        /// Blocks the caller for up to ms milliseconds: the wait runs on a task, but t.Wait holds
        /// the caller until it ends. Returns OK as soon as any reply signals waitDone, from any
        /// device and for any command, and -8000 on timeout.
        /// </summary>
        private Result waitQueueTimeout(string cmd,int ms)
        {
   	        bool state = false;
            Task t = Task.Factory.StartNew(() =>
            {
                state= waitDone.WaitOne(ms,false);
            });
            t.Wait();
            if (state)
                return Result.OK;
            return (Result)(-8000);
        }

        public Result SetDebugOption(Constants.LogLevel lv)
        {
            
            return Result.OK;
        }

        /* commond action*/

        public Result GetNetworkInfo()
        {
            // Broadcast WANN query with bSync false, so every device's answer becomes a
            // DevicesDiscover event through OKProcess. The return only tells whether answers came:
            // OK if any queued reply is OK+WANN; otherwise the code in the last ERR+WANN reply, or
            // the wait result.
            string cmd = ATCommand.CMD_AT_WANN_QUERY();
            Result code = (Result)(-1);
       
            // The event window opens before sending, so OKProcess doesn't drop the first replies.
            stopReceiveATResp = false;
            aTimer.Start();
        	WANNCMDQueue.Clear();
            code = SendBoardcast(cmd);
            Console.WriteLine("stopReceiveATResp ={0}", stopReceiveATResp);
            aTimer.Start();
            code = waitQueueTimeout("WANN", _responseTimeout);
            string response = string.Empty;
            bSync = false;
            while (WANNCMDQueue.Count > 0) 
            {
                response = WANNCMDQueue.Dequeue();
                if (response.IndexOf("OK+WANN") > -1 )
                {
                    {
                        code = Result.OK;
                        break;
                    }
                }
            }
            WANNCMDQueue.Clear();
            // response holds the last reply read. When the loop broke on an OK reply this test
            // fails, so an error code is used only when no reply was OK. ERR+WANN,12,x gives
            // (Result)12, and ERR+WANN,abc gives -9997.
            if (response.IndexOf("ERR+WANN") > -1)
            {
               string[] strList = response.Split(',');
               try
               {
                 code = (Result)Convert.ToInt32(strList[1]);
               }
                catch (Exception )
               {
                code = (Result)(-9997);
               }
            }
            bSync = false;
            return code;
        }
         

        /// <summary>
        /// Queries one device by MAC with bSync set, so its WANN reply is read from the queue
        /// instead of raising an event. A null or empty mac or password returns InvalidParameter.
        /// Without a matching reply, code stays the wait result or takes the code from the last
        /// ERR+WANN reply.
        /// </summary>
        public Result GetNetworkInfo(string mac, string password,out RFIDReaderInfo rinfo)
        {
            RFIDReaderInfo info = new RFIDReaderInfo();
            if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
            {
                rinfo = info;
                return Result.InvalidParameter;
            }
            bSync = true;
            string cmd = String.Format("AT+WANN={0},{1}",mac,password);
            sendATCmd(cmd);
            Result code = waitQueueTimeout("WANN", _responseTimeout);
            string responsedata = string.Empty;
            while (WANNCMDQueue.Count > 0)
            {
                responsedata = WANNCMDQueue.Dequeue();
                // The MAC match is a substring test on mac.ToLower(), so reply text with the MAC
                // in upper case doesn't match.
                if (responsedata.IndexOf("OK+WANN") > -1 && responsedata.IndexOf(mac.ToLower())>-1)
                {
                    string[] cp = responsedata.Split(',');
                    // A matching reply with a field count other than 9 still gives OK, but info
                    // stays empty.
                    if (cp.Length != 9)
                    {
                        Console.WriteLine("-SSS--Query network  返回参数不对 {0}",responsedata);
                    }
                    else
                    {
                        info.wanninfo.ReaderIP = cp[1].Trim();
                        info.wanninfo.ReaderMask = cp[2].Trim();
                        info.wanninfo.ReaderGW = cp[3].Trim();
                        info.wanninfo.ReaderDNS = cp[4].Trim();
                        // Mode text containing STATIC in any case gives DISABLE; anything else,
                        // including an empty field, gives ENABLE.
                        if (cp[5].ToUpper().IndexOf("STATIC") > -1)
                            info.wanninfo.dhcp = Constants.DHCP.DISABLE;
                        else
                            info.wanninfo.dhcp = Constants.DHCP.ENABLE;
                        info.wanninfo.ReaderMAC = cp[6].Trim();
                        rinfo = info;
                    }
                    code=Result.OK;
                    break;
                }
            }
            if (responsedata.IndexOf("ERR+WANN") > -1)
            {
                string[] strList = responsedata.Split(',');
                try
                {
                    code = (Result)Convert.ToInt32(strList[1]);
                }
                catch (Exception)
                {
                    code = (Result)(-9997);
                }
            }
            rinfo = info;
            bSync = false;
            return code;       
        }

        /// <summary>
        /// Same exchange as the overload above, but it returns only the WANN part and clears
        /// WANNCMDQueue before sending.
        /// </summary>
        public Result GetNetworkInfo(string mac, string password, out RFIDReaderInfo.ReaderWANNInfo rwanninfo)
        {
            RFIDReaderInfo.ReaderWANNInfo info = new RFIDReaderInfo.ReaderWANNInfo();
            if (string.IsNullOrEmpty(mac) || string.IsNullOrEmpty(password))
            {
                rwanninfo = info;
                return Result.InvalidParameter;
            }
            WANNCMDQueue.Clear();
            
            bSync = true;
            string cmd = String.Format("AT+WANN={0},{1}", mac, password);
            sendATCmd(cmd);
            Result code = waitQueueTimeout("WANN", _responseTimeout);
            string responsedata = string.Empty;
            while (WANNCMDQueue.Count > 0)
            {
                responsedata = WANNCMDQueue.Dequeue();
                if (responsedata.IndexOf("OK+WANN") > -1 && responsedata.IndexOf(mac.ToLower()) > -1)
                {
                    string[] cp = responsedata.Split(',');
                    if (cp.Length != 9)
                    {
                        Console.WriteLine("-SSS--Query network  返回参数不对 {0}", responsedata);
                    }
                    else
                    {
                        info.ReaderIP = cp[1].Trim();
                        info.ReaderMask = cp[2].Trim();
                        info.ReaderGW = cp[3].Trim();
                        info.ReaderDNS = cp[4].Trim();
                        if (cp[5].ToUpper().IndexOf("STATIC") > -1)
                            info.dhcp = Constants.DHCP.DISABLE;
                        else
                            info.dhcp = Constants.DHCP.ENABLE;
                        info.ReaderMAC = cp[6].Trim();
                    }
                    code = Result.OK;
                    break;
                }
            }
            if (responsedata.IndexOf("ERR+WANN") > -1)
            {
                string[] strList = responsedata.Split(',');
                try
                {
                    code = (Result)Convert.ToInt32(strList[1]);
                }
                catch (Exception)
                {
                    code = (Result)(-9997);
                }
            }
            rwanninfo = info;
            bSync = false;
            return code;
        }

        



        /// <summary>
        /// In static mode (DISABLE), all four addresses must be non-empty dotted IPv4; with DHCP
        /// they are sent as given. The MAC must pass IsValidMac. The result comes from the last
        /// relevant reply: OK for an OK+WANN containing the lower-case MAC, the ERR+WANN code (-1
        /// if it isn't numeric), or else the 2000 ms wait result.
        /// </summary>
        public Result SetNetworkInfo(RFIDReaderInfo info, string password)
        {
            string WANNCmd="AT+WANN=";
            if (info.wanninfo.dhcp == Constants.DHCP.DISABLE)
            {
                if (string.IsNullOrEmpty(info.wanninfo.ReaderIP) || string.IsNullOrEmpty(info.wanninfo.ReaderMask) 
                    || string.IsNullOrEmpty(info.wanninfo.ReaderGW) || string.IsNullOrEmpty(info.wanninfo.ReaderDNS))
                {
                    return Result.InvalidParameter;
                }

                if (IsValidIp(info.wanninfo.ReaderIP) && IsValidIp(info.wanninfo.ReaderMask) && IsValidIp(info.wanninfo.ReaderGW) && IsValidIp(info.wanninfo.ReaderDNS))
                {

                }
                else
                {
                    Console.WriteLine("Invalid IP or gw parameter");
                    return Result.InvalidParameter;
                }
            }
            if (string.IsNullOrEmpty(info.wanninfo.ReaderMAC))
            {
                return Result.InvalidParameter;
            }
            if(!IsValidMac(info.wanninfo.ReaderMAC))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;     	
            }
            bSync = true;
            WANNCMDQueue.Clear();
            string cmd = WANNCmd + info.wanninfo.ReaderIP+","+info.wanninfo.ReaderMask+","+info.wanninfo.ReaderGW+","
                +info.wanninfo.ReaderDNS+","+info.wanninfo.dhcp + "," + info.wanninfo.ReaderMAC.ToLower() + "," + password;

            sendATCmd(cmd);
            Result code = waitQueueTimeout("WANN",2000);
            while (WANNCMDQueue.Count > 0)
            {
                string responsedata = WANNCMDQueue.Dequeue();
                if (responsedata.IndexOf("OK+WANN") > -1 && responsedata.IndexOf(info.wanninfo.ReaderMAC.ToLower()) > -1)
                {
                    code = Result.OK;
                }
                else if(responsedata.IndexOf("ERR+WANN")>-1)
                {
                    string[] strList = responsedata.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                        code = (Result)(-1);
                    }
                }
            }
            bSync = false;
            return code;
        }
        /// <summary>
        /// Like the overload above, but the command comes from ATCommand.CMD_AT_WANN and goes
        /// straight to SendBoardcast rather than through sendATCmd. It waits 3000 ms and ignores
        /// the wait result. code starts at -1, so no matching reply gives -1 rather than -8000.
        /// password must be non-empty here.
        /// </summary>
        public Result SetNetworkInfo(string ip, string netmask, string gateway, string dns, Constants.DHCP dhcp, string targetMac, string password)
        {

            if (dhcp == Constants.DHCP.DISABLE)
            {
                if (string.IsNullOrEmpty(ip) || string.IsNullOrEmpty(netmask) || string.IsNullOrEmpty(gateway) || string.IsNullOrEmpty(dns))
                {

                    return Result.InvalidParameter;
                }

                if (IsValidIp(ip) && IsValidIp(netmask) && IsValidIp(gateway) && IsValidIp(dns))
                {

                }
                else
                {
                    Console.WriteLine("Invalid IP or gw parameter");
                    return Result.InvalidParameter;
                }
            }
            if (string.IsNullOrEmpty(targetMac) || string.IsNullOrEmpty(password))
            {

                return Result.InvalidParameter;
            }

            string cmd = ATCommand.CMD_AT_WANN(ip, netmask, gateway, dns, dhcp, targetMac, password);
            bSync = true;
            WANNCMDQueue.Clear();
            SendBoardcast(cmd);
            waitQueueTimeout("WANN", 3000);
            Result code = (Result)(-1);
            // There is no break, so the last relevant reply decides. An OK from the target
            // followed by another device's ERR+WANN,5 returns (Result)5.
            while (WANNCMDQueue.Count > 0)
            {
                string response = WANNCMDQueue.Dequeue();
                if (response.IndexOf("OK+WANN") > -1 && response.IndexOf(targetMac.ToLower()) > -1)
                {
                    code = Result.OK;
                }
                else if (response.IndexOf("ERR+WANN") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                        code = (Result)(-9997);
                    }
                }
            }
            
            bSync = false;
            return code;
        }

        /// <summary>
        /// ATCommand builders return text containing ERROR+ for input they reject, and each command
        /// method maps that to InvalidParameter. bSync is not set here, so RFID_STATUS replies also
        /// pass through OKProcess, which only logs them.
        /// </summary>
        public Result GetStatus(string targetMAC)
        {
 	        string cmd=ATCommand.CMD_AT_RFID_STATUS(targetMAC);
            if ( cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
            if (!IsValidMac(targetMAC.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            stopReceiveATResp = false;
            SendBoardcast(cmd);
            Result code = waitQueueTimeout("RFID_STATUS", _responseTimeout);
            // There is no break, so the last reply decides. OK+RFID_STATUS containing the MAC
            // gives OK, ERR+RFID_STATUS gives its field 1 (or -9997 if not numeric), and other
            // replies leave code unchanged.
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+RFID_STATUS") > -1 && response.IndexOf(targetMAC.ToLower()) > -1)
                {
                    code = Result.OK;
                }
                else if (response.IndexOf("ERR+RFID_STATUS") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                        code = (Result)(-9997);
                    }
                }
            }
            return code;
        }

        /// <summary>
        /// targetMAC is lower-cased before anything checks it, so a null value throws
        /// NullReferenceException. It waits a fixed 2000 ms, skips empty queued replies and matches
        /// the rest as GetStatus does.
        /// </summary>
        public Result ResetSystem(string targetMAC, string password)
        {
            string cmd=ATCommand.CMD_AT_SYSRST(targetMAC.ToLower(),password);
            if (cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
            if (!IsValidMac(targetMAC.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            stopReceiveATResp = false;
            SendBoardcast(cmd);
            Result code = waitQueueTimeout("SYSRST",2000);
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (string.IsNullOrEmpty(response))
                {
                    continue;
                }
                if (response.IndexOf("OK+SYSRST") > -1 && response.IndexOf(targetMAC.ToLower()) > -1)
                {
                    code = Result.OK;
                }
                else if (response.IndexOf("ERR+SYSRST") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                        code = (Result)(-9997);
                    }
                }
            }
            return code;
        }

        /// <summary>
        /// Works like ResetSystem with a 2200 ms wait, except that any other queued reply sets -1,
        /// for example an OK+RFID_RST for a different MAC. There is no break, so the last reply
        /// decides.
        /// </summary>
        public Result ResetModule(string targetMAC, string password)
        {
            string cmd=ATCommand.CMD_AT_RFID_RST(targetMAC.ToLower(),password);
            if (cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
            if (!IsValidMac(targetMAC.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            stopReceiveATResp = false;
            SendBoardcast(cmd);
            Result code = waitQueueTimeout("RFID_RST",2200);
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+RFID_RST") > -1 && response.IndexOf(targetMAC.ToLower()) > -1)
                {
                    code = Result.OK;
                }
                else if (response.IndexOf("ERR+RFID_RST") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                        code = (Result)(-9997);
                    }
                }
                else
                {
                    code = (Result)(-1);
                }
            }
            return code;
        }

        /// <summary>
        /// Sends the framed SYSINFO query and waits. The data arrives only as DevicesDiscover
        /// events from OKProcess, which are raised for SYSINFO even while stopReceiveATResp is set.
        /// The return is OK once any reply signals waitDone, and devices that answer later still
        /// raise events after it returns.
        /// </summary>
        public Result GetSysInfo()
        {
            Result code = sendATCmd("AT+SYSINFO=?");
            if (code != Result.OK)
            {
                return code;
            }
            stopReceiveATResp = false;
        	aTimer.Start();
            return waitQueueTimeout("SYSINFO", _responseTimeout);
        }

        /// <summary>
        /// The same send without a wait: returns the send result at once and leaves every reply to
        /// the event.
        /// </summary>
        public Result GetSysInfoNowait()
        {
            Result code = sendATCmd("AT+SYSINFO=?");
            stopReceiveATResp = false;
            if (code != Result.OK)
            {
                return code;
            }
            return code;
        }

        /// <summary>
        /// Waits a fixed 2000 ms. bSync is raised only after the wait, so CRC replies that arrive
        /// during it also pass through OKProcess. Any OK+CRC counts as OK whatever its MAC, a
        /// non-numeric ERR+CRC code leaves code unchanged, and other replies give -1.
        /// </summary>
        public Result SetCRC(Constants.CRC bStatus, string targetMAC, string password)
        {
            string cmd=ATCommand.CMD_AT_CRC(bStatus, targetMAC, password);
            if (cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
            if (!IsValidMac(targetMAC.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            stopReceiveATResp = false;
            SendBoardcast(cmd);
            Result code = waitQueueTimeout("CRC", 2000);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+CRC") > -1)
                {
                    code = Result.OK;
                }
                else if (response.IndexOf("ERR+CRC") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    code = (Result)(-1);
                }
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// Broadcast query whose results arrive only as SOURCE_CRC events from OKProcess. The
        /// return is just the wait result.
        /// </summary>
        public Result GetCRC()
        {
            string cmd = ATCommand.CMD_AT_CRC_QUERY();
            if (cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
 	        ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            return waitQueueTimeout("CRC", _responseTimeout);
        }

        /// <summary>
        /// Same pattern for VERSION: results arrive as SOURCE_VERSION events, and ATCMDQueue is
        /// cleared but not read here.
        /// </summary>
        public Result GetVersion()
        {
            string cmd = ATCommand.CMD_AT_VERSION_QUERY();
            if (cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            return waitQueueTimeout("VERSION", _responseTimeout);
        }
        /// <summary>
        /// Returns field 1 of an OK+VERSION reply containing the lower-case MAC. There is no break,
        /// so a later ERR+VERSION or unrelated reply in the queue empties rversion again and
        /// changes code.
        /// </summary>
        public Result GetVersion(string targetMac,out string rversion)
        {
            if (string.IsNullOrEmpty(targetMac))
            {
                rversion = "";
                return Result.InvalidParameter;
            }
            if (!IsValidMac(targetMac.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                rversion = "";
                return Result.InvalidParameter;
            }
            string cmd = ATCommand.CMD_AT_VERSION_BY_MAC(targetMac);
            if (cmd.IndexOf("ERROR+") > -1)
            {
                rversion = "";
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            Result code = waitQueueTimeout("VERSION", _responseTimeout);
            bSync = true;
            rversion = "";
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+VERSION") > -1 && response.IndexOf(targetMac.ToLower()) > -1)
                {
                    string[] strList = response.Split(',');
                    rversion = strList[1];
                    code = Result.OK;
                }
                else if (response.IndexOf("ERR+VERSION") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                    }
                    rversion = "";
                }
                else
                {
                    code = (Result)(-1);
                    rversion = "";
                }
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// Sends the current local time as two digits each for month, day, hour and minute, the
        /// four-digit year, a dot, two-digit seconds, a space and three-digit milliseconds. Any
        /// OK+RTC counts whatever its MAC, and a non-numeric error code leaves code unchanged.
        /// </summary>
        public Result SetRTC(string targetmac, string password)
        {
            if (string.IsNullOrEmpty(targetmac))
            {
                return Result.InvalidParameter;
            }
            if (!IsValidMac(targetmac.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            string date = DateTime.Now.ToString("MMddHHmmyyyy.ss fff");
            string cmd = ATCommand.CMD_AT_RTC(date, targetmac, password);
            if (cmd.IndexOf("ERROR+") > -1)
            {
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            Result code = waitQueueTimeout("RTC", _responseTimeout);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+RTC") > -1 )
                {

                    code = Result.OK;
                    
                }
                else if (response.IndexOf("ERR+RTC") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                    }
                    
                }
                else
                {
                    code = (Result)(-1);
                }
                
            }
            bSync = false;
            return code;
        }


        /// <summary>
        /// datestr is field 1 of the last OK+RTC reply in the queue, from any device, since the MAC
        /// isn't matched. Later ERR or unrelated replies change code but keep the earlier datestr.
        /// </summary>
        public Result GetRTC(string targetmac, string password, out string datestr)
        {
            datestr = "";
            if (string.IsNullOrEmpty(targetmac))
            {
                return Result.InvalidParameter;
            }
            if (!IsValidMac(targetmac.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            string cmd = ATCommand.CMD_AT_RTC_QUERY(targetmac, password);
            if (cmd.IndexOf("ERROR+") > -1)
            {
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            Result code = waitQueueTimeout("RTC", _responseTimeout);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+RTC") > -1)
                {

                    string[] strList = response.Split(',');
                    datestr = strList[1];
                    code = Result.OK;

                }
                else if (response.IndexOf("ERR+RTC") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                    }

                }
                else
                {
                    code = (Result)(-1);
                }
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// Same exchange as GetRTC, using the SYSCLOCK command and replies.
        /// </summary>
        public Result GetSysclock(string targetmac, string password,out string datestr)
        {
            datestr = "";
            if (string.IsNullOrEmpty(targetmac))
            {
                return Result.InvalidParameter;
            }
            if (!IsValidMac(targetmac.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            string cmd = ATCommand.CMD_AT_SYSCLOCK_QUERY(targetmac, password);
            if (cmd.IndexOf("ERROR+") > -1)
            {
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            Result code = waitQueueTimeout("SYSCLOCK", _responseTimeout);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+SYSCLOCK") > -1)
                {

                    string[] strList = response.Split(',');
                    datestr = strList[1];
                    code = Result.OK;

                }
                else if (response.IndexOf("ERR+SYSCLOCK") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                    }

                }
                else
                {
                    code = (Result)(-1);
                }
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// Same exchange as SetRTC, using the SYSCLOCK command and replies and the same local time
        /// layout.
        /// </summary>
        public Result SetSysclock(string targetmac, string password)
        {
            if (string.IsNullOrEmpty(targetmac))
            {
                return Result.InvalidParameter;
            }
            if (!IsValidMac(targetmac.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            string date = DateTime.Now.ToString("MMddHHmmyyyy.ss fff");
            string cmd = ATCommand.CMD_AT_SYSCLOCK(date, targetmac, password);
            if (cmd.IndexOf("ERROR+") > -1)
            {
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            Result code = waitQueueTimeout("SYSCLOCK", _responseTimeout);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+SYSCLOCK") > -1)
                {

                    code = Result.OK;

                }
                else if (response.IndexOf("ERR+SYSCLOCK") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                    }

                }
                else
                {
                    code = (Result)(-1);
                }
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// servicename and status go to the builder. Any OK+SYSSERVICE reply counts as OK, whatever
        /// its MAC or service.
        /// </summary>
        public Result SetSYSSERVICE(string servicename, string targetmac, string password,bool status)
        {
            if (string.IsNullOrEmpty(targetmac))
            {
                return Result.InvalidParameter;
            }
            if (string.IsNullOrEmpty(servicename))
            {
                Console.WriteLine("Invalid servicename");
                return Result.InvalidParameter;
            }
            if (!IsValidMac(targetmac.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            string cmd = ATCommand.CMD_AT_SYSSERVICE(servicename, status,targetmac, password);
            if (cmd.IndexOf("ERROR+") > -1)
            {
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            Result code = waitQueueTimeout("SYSSERVICE", _responseTimeout);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+SYSSERVICE") > -1)
                {
                    code = Result.OK;

                }
                else if (response.IndexOf("ERR+SYSSERVICE") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                    }

                }
                else
                {
                    code = (Result)(-1);
                }
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// Waits a fixed 2500 ms. rstatus comes from field 2 of the last OK+SYSSERVICE reply: true
        /// if it contains ON in any case, such as on or ON, otherwise false. A reply with fewer
        /// than 3 fields throws IndexOutOfRangeException to the caller.
        /// </summary>
        public Result GetSYSSERVICE(string servicename, string targetmac, string password, out bool rstatus)
        {
            rstatus = false;
            if (string.IsNullOrEmpty(targetmac))
            {
                return Result.InvalidParameter;
            }
            if (string.IsNullOrEmpty(servicename))
            {
                Console.WriteLine("Invalid servicename");
                return Result.InvalidParameter;
            }
            if (!IsValidMac(targetmac.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            string cmd = ATCommand.CMD_AT_SYSSERVICE_QUERY(servicename, targetmac, password);
            if (cmd.IndexOf("ERROR+") > -1)
            {
                return Result.InvalidParameter;
            }
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            Result code = waitQueueTimeout("SYSSERVICE", 2500);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+SYSSERVICE") > -1)
                {

                    string[] strList = response.Split(',');
                    if (strList[2].ToUpper().IndexOf("ON") > -1)
                    {
                        rstatus = true;
                    }
                    else
                        rstatus = false;
                    code = Result.OK;

                }
                else if (response.IndexOf("ERR+SYSSERVICE") > -1)
                {

                    string[] strList = response.Split(',');
                    try
                    {
                        code = (Result)Convert.ToInt32(strList[1]);
                    }
                    catch (Exception)
                    {
                    }

                }
                else
                {
                    code = (Result)(-1);
                }
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// Broadcast query whose results arrive only as SOURCE_CPUUUID events from OKProcess; the
        /// return is the wait result.
        /// </summary>
        public Result GetCPUUUID()
        {
            string cmd = ATCommand.CMD_AT_CPUUUID_QUERY();
            if (cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            return waitQueueTimeout("CPUUUID", _responseTimeout);
        }
        
        //-8997错误输入
        public Result GetWiFiConfig(string targetmac, out string ssid, out string encrypt, out string passphrase)
        {
            // Only the builder checks the MAC here. The loop stops at the first OK+WIFISETTING
            // whose field 4 equals targetmac ignoring case, giving ssid from field 1, encrypt from
            // 2 and passphrase from 3. A reply with fewer than 5 fields, or an ERR+WIFISETTING
            // whose field 1 isn't an integer, throws to the caller, since those lines are outside
            // any try.
            ssid = "";
            encrypt = "";
            passphrase = "";
            Result code = (Result)(-9997);
        	if(string.IsNullOrEmpty(targetmac))
            {
                return Result.InvalidParameter;
            }
            string cmd=ATCommand.CMD_AT_WIFI_QUERY(targetmac);
            if (cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            code = waitQueueTimeout("WIFISETTING", 2300);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+WIFISETTING") > -1)
                {
                    string[] ss = response.Split(',');
                    Console.WriteLine("dev {0}",response);
                    if (targetmac.ToUpper().CompareTo(ss[4].ToUpper()) == 0)
                    {
                    	try
                        {
                            ssid = ss[1];
                            passphrase = ss[3];
                            encrypt = ss[2];
                        }
                        catch
                        {
                            Console.WriteLine("dev {0}", response);
                        }
                        code = Result.OK;
                        break;
                    }
                }
                else if (response.IndexOf("ERR+WIFISETTING") > -1)
                {
                	Console.WriteLine("dev {0}",response);
                	string[] strList = response.Split(',');
                    code = (Result)int.Parse(strList[1]);
                }
                else
                {
                    code = (Result)(-1);
                }            	
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// Sends ADMIN_PASSWORD rather than a caller password. It succeeds at the first
        /// OK+WIFISETTING whose field 4 matches targetmac ignoring case. The same field and parse
        /// rules as GetWiFiConfig apply, and their exceptions reach the caller.
        /// </summary>
        public Result SetWiFiConfig(string ssid, string encrypt, string passphrase, string targetmac)
        {
            Result code = (Result)(-9997);
            if(string.IsNullOrEmpty(targetmac))
            {
                return Result.InvalidParameter;
            }
            if (!IsValidMac(targetmac.ToUpper()))
            {
                Console.WriteLine("Invalid Mac address");
                return Result.InvalidParameter;
            }
            string cmd = ATCommand.CMD_AT_WIFI(ssid, encrypt, passphrase, targetmac, ADMIN_PASSWORD);
            if (cmd.IndexOf("ERROR+") > -1)
                return Result.InvalidParameter;
            ATCMDQueue.Clear();
            SendBoardcast(cmd);
            stopReceiveATResp = false;
            aTimer.Start();
            code = waitQueueTimeout("WIFISETTING", _responseTimeout);
            bSync = true;
            while (ATCMDQueue.Count > 0)
            {
                string response = ATCMDQueue.Dequeue();
                if (response.IndexOf("OK+WIFISETTING") > -1)
                {
                    string[] ss = response.Split(',');
                    Console.WriteLine("dev {0}",response);
                    if (targetmac.ToUpper().CompareTo(ss[4].ToUpper()) == 0)
                    {
                        code = Result.OK;
                        break;
                    }
                }
                else if (response.IndexOf("ERR+WIFISETTING") > -1)
                {
                	Console.WriteLine("dev {0}",response);
                	string[] strList = response.Split(',');
                	code = (Result)int.Parse(strList[1]);
                }
                else
                {
                    code = (Result)(-1);
                }            	
            }
            bSync = false;
            return code;
        }

        /// <summary>
        /// The receive threads, one per adapter, enqueue replies while the caller's thread clears
        /// and dequeues them, so each call holds the lock.
        /// </summary>
        private class ReplyQueue
        {
            private readonly Queue<string> replies = new Queue<string>();

            /// <summary>
            /// Count and Dequeue lock separately. A Count &gt; 0 check stays true for the next
            /// Dequeue only while no other caller drains or clears the same queue; the receive
            /// threads only add.
            /// </summary>
            public int Count
            {
                get { lock (replies) { return replies.Count; } }
            }

            public void Enqueue(string reply)
            {
                lock (replies)
                {
                    replies.Enqueue(reply);
                }
            }

            /// <summary>
            /// Throws InvalidOperationException on an empty queue, as Queue&lt;T&gt;.Dequeue does.
            /// </summary>
            public string Dequeue()
            {
                lock (replies)
                {
                    return replies.Dequeue();
                }
            }

            public void Clear()
            {
                lock (replies)
                {
                    replies.Clear();
                }
            }
        }
    }
}
