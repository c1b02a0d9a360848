/*
 * A header record with sequential layout and a Unicode charset. It holds a hash, a version, and
 * alarm list size, count, start index and limit.
 */
using System;
using System.Runtime.InteropServices;

namespace DataStore
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class TAlmHead
    {
        public uint Hash;
        public ushort Ver;
        public ushort AlmListSize;
        public uint NewAlmListCount;
        public uint AlmStartIdx;
        public uint AlmListLimit;
    }
}
