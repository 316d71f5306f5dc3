/*
 * One tag's readings, each kept as text and empty until set.
 */
namespace CommandDemo
{
    public class ListTag
    {
        public string EPC = "";

        public string TID = "";

        public string PC = "";

        public string PORT = "";

        public string RSSI = "";
    }
}
