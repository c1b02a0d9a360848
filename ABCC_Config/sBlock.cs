using System;

namespace ABCC_Config
{
    /// <summary>
    /// One block of the module's data mapping as the dialog edits it. m_Length counts elements and
    /// m_TotalLength counts bytes.
    /// </summary>
    public class sBlock
    {
        public string m_Name;
        public string m_Comment;
        public byte m_IO;
        public byte m_DataType;
        public byte m_Extend;
        public UInt16 m_Length;
        public UInt16 m_TotalLength;

        public sBlock(string name, string comment, byte io, byte dataType, byte extend, UInt16 length, UInt16 totalLength)
        {
            m_Name = name;
            m_Comment = comment;
            m_IO = io;
            m_DataType = dataType;
            m_Extend = extend;
            m_Length = length;
            m_TotalLength = totalLength;
        }

        public sBlock(sBlock block)
            : this(block.m_Name, block.m_Comment, block.m_IO, block.m_DataType, block.m_Extend, block.m_Length, block.m_TotalLength)
        {
        }
    }
}
