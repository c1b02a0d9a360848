/*
 * Keeps a software clock made from a wall-clock base plus elapsed tick count, with all clock state
 * guarded by m_SetClock. Initial waits for the system second to roll over, then calls SetTime to
 * record the base. Timing_1 sleeps, compares Now with the system time, and realigns the tick base
 * when their seconds differ. It also steps dtTime forward by 100 ms. Timing_2 turns the gap
 * between dtTime and dtNow into Offset, which lengthens or shortens the next Timing_1 sleep.
 */
using System;
using System.Threading;

namespace DataStore
{
    public class RTC_Ctrl
    {
        static int tk_ST = 0;
        static int tk_Now = 0;
        static int Offset = 0;
        static int tk_Offset = 0;

        public static object m_SetClock = new object();

        public static int S1 = 0;
        public static int S2 = 0;
        public static int S3 = 0;


        #region 固定次數內透過Now取得的時區差
        static DateTime dt_ST;
        static DateTime dtTime; //本地時區
        static DateTime dtNow; //本地時區
        static DateTime dtRTC; //本地時區

        public static void Initial()
        {
            lock (m_SetClock)
            {
                dt_ST = DateTime.Now;
                while (true)
                {
                    Thread.Sleep(1);
                    // Spinning until the second changes puts the base close to a second boundary.
                    if (dt_ST.Second != DateTime.Now.Second)
                        break;
                }
                SetTime();
            }
        }
        public static void SetTime()
        {
            lock (m_SetClock)
            {
                dt_ST = DateTime.Now;
                tk_ST = Environment.TickCount;
                dtNow = Now();
                dtTime = dtNow;
                Offset = 0;
                tk_Offset = 0;
            }
        }
        public static void Timing_1()
        {
            Thread.Sleep(100 + Offset);
            lock (m_SetClock)
            {
                dtRTC = DateTime.Now;
                dtNow = Now();
                if (dtNow.Second != dtRTC.Second)
                {
                    // For example, dtNow at 01.004 against the system's 00.998 gives tk_Offset 5.
                    // dtNow moves back to 00.999, and tk_ST grows by 5, so later Now values come 5
                    // ms earlier. dtNow at 00.995 against 01.002 gives -6, and dtNow moves to
                    // 01.001.
                    if (dtNow.CompareTo(dtRTC) > 0)
                        tk_Offset = dtNow.Millisecond + 1;
                    else
                        tk_Offset = (1000 - dtNow.Millisecond + 1) * -1;
                    dtNow = dtNow.AddMilliseconds(tk_Offset * -1);
                    tk_ST += tk_Offset;
                }
                // dtTime advances a fixed 100 ms per call, whatever the real sleep was.
                dtTime = dtTime.AddMilliseconds(100);
            }
            S1 = dtNow.Second;
            S2 = DateTime.Now.Second;
            S3 = tk_Offset;
        }
        public static void Timing_2()
        {
            if (dtTime.CompareTo(dtNow) >= 0)
                Offset = (int)dtTime.Subtract(dtNow).TotalMilliseconds;
            else
                Offset = -1 * (int)dtNow.Subtract(dtTime).TotalMilliseconds;
            // The clamp keeps the next sleep of 100 + Offset at zero or more. A dtTime 30 ms
            // behind gives Offset -30 and a 70 ms sleep.
            if (Offset < -100)
                Offset = -100;
        }

        #endregion

        public static DateTime Now()
        {
            lock (m_SetClock)
            {
                // Before SetTime has run, dt_ST is still default, so the system time is returned.
                if (dt_ST.Ticks == 0)
                    return DateTime.Now;
                else
                {
                    tk_Now = Environment.TickCount;
                    // A smaller tick count means TickCount wrapped or tk_Ofst pushed the base
                    // ahead. The unchecked difference is added and the base is moved to now.
                    if (tk_Now < tk_ST)
                    {
                        dt_ST = dt_ST.AddMilliseconds(unchecked(tk_Now - tk_ST));
                        tk_ST = tk_Now;
                        return dt_ST;
                    }
                    else
                        return dt_ST.AddMilliseconds(Environment.TickCount - tk_ST);
                }
            }
        }

        public static DateTime StdTime()
        {
            lock (m_SetClock)
            {
                // This returns the 100 ms-stepped time kept by Timing_1, not a fresh reading.
                return dtTime;
            }
        }
    }
}
