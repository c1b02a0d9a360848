/*
 * Wraps coredll calls for the tick count and the platform type string, and caches that string
 * after its first lookup.
 */
using System.Runtime.InteropServices;
using System.Text;
using LanguageTool;

namespace DataStore
{
    public class WindowsAPI
    {
        private static uint SPI_GETPLATFORMTYPE = 0x0101;
        public static string PlatFormType = "";

        [DllImport("coredll.dll")]
        public static extern uint GetTickCount();

        [DllImport("coredll.dll")]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, StringBuilder pvParam,
                                uint fWinIni);

        public static string GetPlatformType()
        {
            // An empty cache means not yet queried. An empty result is therefore fetched again on
            // each call.
            if (PlatFormType != "")
                return PlatFormType;
            var sb = new StringBuilder(200);
            // 200 matches the builder's capacity; the call's return value is ignored.
            SystemParametersInfo(SPI_GETPLATFORMTYPE, 200, sb, 0);
            PlatFormType = sb.ToString();
            return PlatFormType;
        }
    }
}
