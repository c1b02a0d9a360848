// Stand-in for the PR20 recorder's library (PR20_Lib), outside code that is not this project's; compiled into Process.dll.
using Microsoft.Win32;

namespace PR20_Lib
{
    /// <summary>
    /// The recorder side of PR20 panels. Set_TT records the step a net dump has reached.
    /// </summary>
    public class DataProcessor
    {
        public static int TT = 0;

        public static void Set_TT(int step)
        {
            TT = step;
        }

        /// <summary>Clears the recorder's processed data; a panel without the recorder holds none.</summary>
        public static void Clear()
        {
        }
    }

    public class PR_Control
    {
        public static bool m_UpdateCfg = false;
        public static bool m_UpdateUI = true;
        private const string SetClockKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\SetClock";

        /// <summary>Starts the recorder of a PR20 panel; others have none.</summary>
        public static void InitialSystem()
        {
        }

        /// <summary>Ends the recorder's part of the project start on a PR20 panel; others have none.</summary>
        public static void OnEndOfStartProject()
        {
        }

        public static void SetUpdateUI(bool update)
        {
            m_UpdateUI = update;
        }

        /// <summary>
        /// The time the clock was last set to, as a UTC FILETIME, for the panel (Internal) or the
        /// external storage (External); 0 when it was not set since the last dump.
        /// </summary>
        public static ulong Read_SetClock(bool Internal)
        {
            object value = Registry.GetValue(SetClockKey, Internal ? "Internal" : "External", 0L);
            return value == null ? 0 : (ulong)(long)value;
        }

        public static void Write_SetClock(bool Internal, ulong time)
        {
            Registry.SetValue(SetClockKey, Internal ? "Internal" : "External", (long)time, RegistryValueKind.QWord);
        }
    }

    public class PR20_Global
    {
        public static bool UserOperate = false;
    }
}
