using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;

namespace DotNet.Utilities
{
    /// <summary>
    /// The window's texts by language: one .resx file a language (en-US.resx, zh-CHS.resx, ...)
    /// in the Localization folder, each holding a string for every key. A folder that isn't there
    /// adds nothing.
    /// </summary>
    public class ResourceManagerWrapper
    {
        public static readonly ResourceManagerWrapper Instance = new ResourceManagerWrapper();

        private Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();

        public void LoadResources(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.resx"))
            {
                Dictionary<string, string> texts = new Dictionary<string, string>();
                using (ResXResourceReader reader = new ResXResourceReader(file))
                {
                    foreach (DictionaryEntry entry in reader)
                    {
                        texts[(string)entry.Key] = (string)entry.Value;
                    }
                }
                languages[Path.GetFileNameWithoutExtension(file)] = texts;
            }
        }

        public string Get(string language, string key)
        {
            return languages[language][key];
        }
    }
}
