/*
 * Holds the result codes and option enums: Result names 0 as OK and -8997 as InvalidParameter, and
 * the enums nested in Constants give named values, some under two names.
 */
namespace RFID
{
    /// <summary>
    /// The result of a call: OK, or the reader's error code cast to Result.
    /// </summary>
    public enum Result
    {
        OK = 0,
        InvalidParameter = -8997,
    }

    public class Constants
    {
        public enum CRC
        {
            CRC_DISABLE,
            CRC_ENABLE,
            /// <summary>
            /// ON shares the value 1 with CRC_ENABLE, so the two are one value and cannot be told
            /// apart at run time; DHCP's OFF and ON alias the same way.
            /// </summary>
            ON = CRC_ENABLE,
        }

        public enum DHCP
        {
            DISABLE,
            ENABLE,
            OFF = DISABLE,
            ON = ENABLE,
        }

        public enum Heartbeat
        {
            ON,
        }

        public enum Region
        {
        }

        public enum OperationMode
        {
        }

        public enum Target
        {
        }

        public enum Session
        {
        }

        public enum MemoryBank
        {
        }

        public enum GPI
        {
        }

        public enum GpiMode
        {
        }

        public enum GPO
        {
        }

        public enum GpoLevel
        {
        }

        public enum LogLevel
        {
        }
    }
}
