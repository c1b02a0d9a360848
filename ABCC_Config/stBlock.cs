using System;
using System.Runtime.InteropServices;

namespace ABCC_Config
{
    /// <summary>
    /// A block as it is stored in the module's .ext file, after the header. Field order and marshal
    /// sizes fix the record layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class stBlock
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string m_Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
        public string m_Comment;
        public byte m_IO;
        public byte m_DataType;
        public byte m_Extend;
        public UInt16 m_Length;
        public UInt16 m_TotalLength;

        public stBlock()
        {
        }

        public stBlock(sBlock block)
        {
            m_Name = block.m_Name;
            m_Comment = block.m_Comment;
            m_IO = block.m_IO;
            m_DataType = block.m_DataType;
            m_Extend = block.m_Extend;
            m_Length = block.m_Length;
            m_TotalLength = block.m_TotalLength;
        }
    }
}
