/*
 * Names the byte values of the reader protocol as constants: two frame markers, five message
 * types, the command codes and, in InfoType, the kinds of reader information. Nothing here builds
 * or parses a frame. Constants are compiled into every caller, so a changed value reaches another
 * assembly only once that assembly is rebuilt. Several names share one value, so a value alone
 * does not always tell which name was meant.
 */
namespace CommandDemo
{
    public class RcpProtocol
    {
        /// <summary>
        /// Both markers are declared as byte, so they compare directly with bytes from a buffer
        /// without a cast.
        /// </summary>
        public const byte PREAMBLE = 187;
        public const byte ENDMARK = 126;
        /// <summary>
        /// HEADER_CMD, RCP_MSG_CMD and RCP_CMD_INVALID are all 0, and the message types 1 to 4
        /// equal command codes 1 to 4. Which name applies to a byte depends on which group the
        /// caller checks it against.
        /// </summary>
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
        /// <summary>
        /// The auto-read codes are listed out of numeric order: start and stop pairs sit at 39 and
        /// 40, 54 and 55, and 56 and 57, then starts follow at 58 to 60. Look a code up by its
        /// value, not by its place in this list.
        /// </summary>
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
        /// <summary>
        /// RCP_CMD_SET_DUMP and RCP_CMD_ISP_DUMP further down are both 179, so one switch statement
        /// cannot use both as case labels; the compiler rejects duplicate cases.
        /// </summary>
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
        /// <summary>
        /// More pairs share a value: RCP_GET_MSG_BUF_CNT and RCP_CMD_GET_MODULE_PWR_TBL are 216,
        /// RCP_SET_LT and RCP_CMD_GET_FB_PARAM are 218, and RCP_GET_ADC and RCP_CMD_CALC_DTC are
        /// 221. The same switch limit holds for each pair.
        /// </summary>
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
        /// <summary>
        /// RCP_CMD_NACK and RCP_RSP_FAILURE are both 255, the largest byte value.
        /// </summary>
        public const byte RCP_CMD_NACK = 255;
        public const byte RCP_RSP_FAILURE = 255;

        /// <summary>
        /// Backed by byte, so each member casts straight to and from a byte. A byte outside the
        /// seven listed values, such as 5, still casts to InfoType without error and matches no
        /// member name; ToString then gives the number.
        /// </summary>
        public enum InfoType : byte
        {
            RDR_MODEL = 0,

            RDR_SN = 1,

            RDR_MANFACT = 2,

            RDR_FREQ = 3,

            RDR_TAG_TYPE = 4,

            /// <summary>
            /// Values jump from 4 to 160, so a range check such as value &lt;= RDR_TAG_TYPE leaves
            /// out RDR_FW_TIME and RDR_CHIP_VER.
            /// </summary>
            RDR_FW_TIME = 160,

            RDR_CHIP_VER = 161
        }
    }
}
