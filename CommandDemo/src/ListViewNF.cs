using System.Windows.Forms;

namespace CommandDemo
{
    /// <summary>
    /// A ListView that paints double-buffered, so the tag list does not flicker while it updates.
    /// </summary>
    public class ListViewNF : ListView
    {
        public ListViewNF()
        {
            this.DoubleBuffered = true;
        }
    }
}
