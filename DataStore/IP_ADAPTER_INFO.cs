/*
 * Maps the adapter list that GetAdaptersInfo fills in a native buffer onto managed structs, with
 * fixed-size ANSI strings. An IP_ADAPTER_INFO copies one entry out of the buffer, and Next builds
 * the wrapper for the following entry from that entry's own pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace DataStore
{
    /// <summary>
    /// IP_ADDRESS_STRING / IP_MASK_STRING: a dotted address of at most 15 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct IP_ADDRESS_STRING
    {
        /// <summary>
        /// 16 leaves room for the terminating null after 15 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string String;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct IP_ADDR_STRING
    {
        public IntPtr Next;
        public IP_ADDRESS_STRING IpAddress;
        public IP_ADDRESS_STRING IpMask;
        public uint Context;
    }

    /// <summary>
    /// One entry of the adapter list that GetAdaptersInfo fills, read at offset bytes past the
    /// pointer. Next is null after the last entry.
    /// </summary>
    public class IP_ADAPTER_INFO
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct Native
        {
            public IntPtr Next;
            public uint ComboIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
            public string Description;
            public uint AddressLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Address;
            public uint Index;
            public uint Type;
            public uint DhcpEnabled;
            public IntPtr CurrentIpAddress;
            public IP_ADDR_STRING IpAddressList;
            public IP_ADDR_STRING GatewayList;
        }

        private Native m_Info;

        public IP_ADAPTER_INFO(IntPtr p, int offset)
        {
            // The entry is copied once here, so later changes to the buffer are not seen.
            m_Info = (Native)Marshal.PtrToStructure(new IntPtr(p.ToInt64() + offset), typeof(Native));
        }

        public IP_ADAPTER_INFO Next
        {
            // Offset 0, since the stored pointer already addresses the next entry.
            get { return m_Info.Next == IntPtr.Zero ? null : new IP_ADAPTER_INFO(m_Info.Next, 0); }
        }
        public string AdapterName { get { return m_Info.AdapterName; } }
        public byte[] Address
        {
            get
            {
                // The clamp keeps a reported length above 8 from overrunning Address; a length of
                // 6 gives a 6-byte address.
                byte[] mac = new byte[Math.Min(m_Info.AddressLength, 8)];
                Array.Copy(m_Info.Address, mac, mac.Length);
                return mac;
            }
        }
        public IP_ADDR_STRING CurrentIpAddress
        {
            // Reads through a stored native pointer, so the buffer must still be allocated when
            // this is called.
            get { return (IP_ADDR_STRING)Marshal.PtrToStructure(m_Info.CurrentIpAddress, typeof(IP_ADDR_STRING)); }
        }
        /// <summary>
        /// Only the first address is embedded; any more hang off its Next pointer, which nothing
        /// here follows.
        /// </summary>
        public IP_ADDR_STRING IpAddressList { get { return m_Info.IpAddressList; } }
        public IP_ADDR_STRING GatewayList { get { return m_Info.GatewayList; } }
    }
}
