using System.Configuration;

namespace CommandDemo.Properties
{
    /// <summary>
    /// The program's settings; CommandForm saves them when it closes.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
