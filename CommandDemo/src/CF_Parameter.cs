namespace CommandDemo
{
    public class CF_Parameter
    {
        /// <summary>
        /// The tag's memory banks, numbered as the read and write frames send them.
        /// </summary>
        public enum Bank
        {
            Reserved = 0,
            EPC = 1,
            TID = 2,
            USER = 3
        }
    }
}
