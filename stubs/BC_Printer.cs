// Stand-in for the panel's printer driver (BC_Printer), outside code that is not this project's; compiled into Process.dll.
using System.Threading;

namespace BC_Printer
{
    /// <summary>
    /// Stand-in for the panel's printer driver (a device): the print thread runs, and as this
    /// machine has no panel printer it never gets a job.
    /// </summary>
    public class BC_Printer
    {
        public static Thread PrintThread = null;

        public static void Run()
        {
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
