using System.Collections.Generic;
using System.IO;

namespace LanguageTool
{
    /// <summary>
    /// Texts of the current language, read from Language.txt beside the assembly (one "key=text"
    /// a line). A key with no text, such as a label, is its own text.
    /// </summary>
    public class LangFuncs
    {
        private static Dictionary<string, string> m_Texts;

        public static string GetString(string key)
        {
            if (m_Texts == null)
            {
                var texts = new Dictionary<string, string>();
                string file = Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(LangFuncs).Assembly.CodeBase).LocalPath), "Language.txt");
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) texts[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
                    }
                m_Texts = texts;
            }
            string text;
            return key != null && m_Texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
