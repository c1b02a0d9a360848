/*
 * Reads network adapter settings through the IP helper API into static strings. The parameterless
 * GetIPInfo passes the class's own fields to the ref overload and returns the IP. That overload
 * asks for the needed buffer size, allocates a zeroed buffer of that size, and queries again into
 * it. It then walks the adapter list and frees the buffer.
 */
using System.Runtime.InteropServices;
using System;

namespace DataStore
{
    public class IP_Ctrl
    {
        //Adapter索引號碼
        public static string Adapter = "";
        public static string Mac = "";
        //IP位址
        public static string IP = "";
        //NetMask
        public static string Mask = "";
        //Gateway
        public static string Gateway = "";


        [DllImport("iphlpapi", EntryPoint = "GetAdaptersInfo")]
        public static extern int GetAdaptersInfo(IntPtr p, ref int cb);
        [DllImport("coredll", EntryPoint = "LocalAlloc")]
        public static extern IntPtr LocalAlloc(int flags, int cb);
        [DllImport("coredll", EntryPoint = "LocalFree")]
        public static extern IntPtr LocalFree(IntPtr p);

        public static string GetIPInfo()
        {
            // The static fields go by ref, so the overload's writes update the class state
            // directly.
            GetIPInfo(ref Adapter, ref Mac, ref IP, ref Mask, ref Gateway);
            return IP;
        }
        public static void GetIPInfo(ref string Adapter, ref string Mac, ref string IP, ref string Mask, ref string Gateway)
        {
            int size = 0;

            // With a null buffer this call only writes the needed size into size; its result is
            // overwritten below.
            int getAdaptersInfoResult = GetAdaptersInfo(IntPtr.Zero, ref size);
            const int LMEM_ZEROINIT = 0x0040;            // Zero-initialized memory
            IntPtr ptrAdaptersInfo = LocalAlloc(LMEM_ZEROINIT, size);
            getAdaptersInfoResult = GetAdaptersInfo(ptrAdaptersInfo, ref size);
            // The list is read only on a zero result; otherwise the ref strings keep their earlier
            // values.
            if (getAdaptersInfoResult == 0)
            {
                for (IP_ADAPTER_INFO info = new IP_ADAPTER_INFO(ptrAdaptersInfo, 0);
                  info != null; info = info.Next)
                {
                    // Each adapter overwrites the same strings, so the values left are those of
                    // the last adapter in the list.
                    Adapter = info.AdapterName;
                    Mac = BitConverter.ToString(info.Address);
                    IP = info.CurrentIpAddress.IpAddress.String;
                    Mask = info.CurrentIpAddress.IpMask.String;
                    Gateway = info.GatewayList.IpAddress.String;
                }
            }
            // The buffer is freed whether or not the second query succeeded.
            LocalFree(ptrAdaptersInfo);
        }
    }
}
