using System.Runtime.InteropServices;
using System.Text;

namespace Win32CommonGlobal
{
    public class IniFileControl
    {
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def,
            StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// The value of key in section of the INI file at path, or def when it is not there.
        /// </summary>
        public static string ContentReader(string section, string key, string def, string path)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, def, temp, 255, path);
            return temp.ToString();
        }
    }
}
