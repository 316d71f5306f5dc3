using System;
using RFID;

namespace RFIDServiceDiscovery
{
    /*
     * 数据源
     */
    public enum SOURCE_TYPE
    {
        /// <summary>
        /// Numbering starts at 1, so the later members follow as 2..5. Code comparing these values
        /// depends on that order.
        /// </summary>
        SOURCE_CRC = 1,
        SOURCE_CONNECTION,
        SOURCE_NETWORKINFO,
        SOURCE_VERSION,
        SOURCE_CPUUUID,
    }

    /// <summary>
    /// The operations for finding readers and managing them. Each result reports ErrorCode 0 on
    /// success, and any other value means an ERROR response.
    /// </summary>
    interface IServiceDiscovery
    {
        /*
         * GetNetworkInfo
         * return ErrorCode 0 ： Type = NETWORKINFO \t参数为 ip netmask gateway macaddress dns dhcp(static,dynamic) wifi(false,true) mode(linkauto,manual) credential(0xX) protocol(tcp,udp) port(port)\r\n \r\n
         * return ErrorCode not 0  ： Type = ERROR \t; ErrorCode \t e.s. -9040 \r\n \r\n
         */
        Result GetNetworkInfo();

        /*
         * SetNetworkInfo
         * return ErrorCode 0 成功
         * return ErrorCode not 0  ： Type = ERROR \t; ErrorCode \t e.s. -9040 \r\n \r\n
         */
        Result SetNetworkInfo(RFIDReaderInfo info, string password);

        /*
         * GetStatus
         * if success
         * return ErrorCode 0 ： Type = STATUS \t参数为 mac status\r\n \r\n
         * 其中，
         * mac : "000000000000"
         * status : "up" 代表connected，  "down" 代表 disconnected.
         * 
         * if error 
         * return ErrorCode not 0  ： Type = ERROR \t; ErrorCode \t e.s. -9040 \r\n \r\n
         */
        Result GetStatus(string targetMAC);

        /*
         * ResetSystem 
         * !!! Rebooting !!!
         * return ErrorCode 0 成功
         * return ErrorCode not 0  ： Type = ERROR \t; ErrorCode \t e.s. -9041 \r\n \r\n
         */
        Result ResetSystem(string targetMAC, string password);

        /*
         * ResetModule
         * !!! Rebooting !!!
         * return ErrorCode 0 成功
         * return ErrorCode not 0  ： Type = ERROR \t; ErrorCode \t e.s. -9032 \r\n \r\n
         */
        Result ResetModule(string targetMAC, string password);

        /*
         * GetSysInfo
         * return ErrorCode 0 ： TYPE=CONNSTATUS \t参数为  number\r\n \r\n
         * number 代表连接进UDP服务器的客户端数量
         * return ErrorCode not 0  ： Type = ERROR \t; ErrorCode \t e.s. -9040 \r\n \r\n
         */
        Result GetSysInfo();
    }

}
