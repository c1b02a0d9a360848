using System;
using System.Runtime.InteropServices;

namespace ABCC_Config
{
    /// <summary>
    /// Field order and marshal sizes fix the binary layout, so reordering or adding fields changes
    /// the bytes exchanged. With Unicode, the name takes 82 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class stConvert
    {
        /// <summary>
        /// Name of the conversion
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        private string m_Name;
        /// <summary>
        /// Engineering value, low value
        /// </summary>
        private double m_EL;
        /// <summary>
        /// Engineering value, high value
        /// </summary>
        private double m_EH;
        /// <summary>
        /// Raw Data, low value
        /// </summary>
        private double m_RL;
        /// <summary>
        /// Raw Data, high value
        /// </summary>
        private double m_RH;
        /// <summary>
        /// Empty space for keeping correct size
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public Byte[] m_Temp;//40 = 64-3*8

        /// <summary>
        /// The setter accepts any length. When marshalled, names longer than 40 characters are cut
        /// to leave room for the terminator.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// Raw RL..RH maps linearly onto EL..EH; for example, RL=4, RH=20, EL=0 and EH=100 map raw
        /// 12 to 50.
        /// </summary>
        public double EL
        {
            get { return m_EL; }
            set { m_EL = value; }
        }
        public double EH
        {
            get { return m_EH; }
            set { m_EH = value; }
        }
        public double RL
        {
            get { return m_RL; }
            set { m_RL = value; }
        }
        public double RH
        {
            get { return m_RH; }
            set { m_RH = value; }
        }
    }
}
