using System;
using System.Runtime.InteropServices;

namespace ABCC_Config
{
    /// <summary>
    /// The first record of the module's .ext file: the communication settings and the sizes of the
    /// m_BlockCount block records that follow. Field order and marshal sizes fix the layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class stHeader
    {
        public UInt16 m_stHeaderSize;
        public byte m_ModuleNum;
        public byte m_Modify;
        public byte m_REV1;
        public byte m_Mode;
        public byte m_BaudRate;
        public byte m_Stop;
        public byte m_Parity;
        public byte m_OccupiedStations;
        public byte m_ExtensionCycles;
        public UInt32 m_SlaveId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] m_IPAddress = new byte[4];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] m_SubnetMask = new byte[4];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] m_Gateway = new byte[4];
        public UInt16 m_BlockCount;
        public UInt16 m_ReadDataSize;
        public UInt16 m_WriteDataSize;
        public UInt16 m_ReadAdiCount;
        public UInt16 m_WriteAdiCount;
        public UInt16 m_Idnum;
    }
}
