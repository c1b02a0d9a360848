using System;
using System.IO;
using System.Runtime.InteropServices;

namespace ABCC_Config
{
    /// <summary>
    /// A file of marshalled records read and written one after another. ObjectType is the record
    /// type of the next read or write.
    /// </summary>
    public class StructFileHandle
    {
        private readonly string m_Path;
        private FileStream m_Stream;

        public Type ObjectType;

        public StructFileHandle(string path, Type objectType)
        {
            m_Path = path;
            ObjectType = objectType;
        }

        public bool FileIsExist()
        {
            return File.Exists(m_Path);
        }

        public void Open(FileMode mode, FileAccess access, FileShare share)
        {
            m_Stream = new FileStream(m_Path, mode, access, share);
        }

        public void WriteStructure(object structure)
        {
            byte[] buffer = new byte[Marshal.SizeOf(ObjectType)];
            IntPtr ptr = Marshal.AllocHGlobal(buffer.Length);
            try
            {
                Marshal.StructureToPtr(structure, ptr, false);
                Marshal.Copy(ptr, buffer, 0, buffer.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            m_Stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// The next record as an ObjectType, or null at the end of the file.
        /// </summary>
        public object GetNextStructureValue()
        {
            byte[] buffer = new byte[Marshal.SizeOf(ObjectType)];
            if (m_Stream.Read(buffer, 0, buffer.Length) < buffer.Length)
                return null;
            IntPtr ptr = Marshal.AllocHGlobal(buffer.Length);
            try
            {
                Marshal.Copy(buffer, 0, ptr, buffer.Length);
                return Marshal.PtrToStructure(ptr, ObjectType);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public void Close()
        {
            m_Stream.Close();
            m_Stream = null;
        }
    }
}
