/* Stand-in for Windows' iphlpapi.dll on this machine: GetAdaptersInfo lists this machine's
   IPv4 adapters (loopback left out) from getifaddrs, in the IP_ADAPTER_INFO layout, with the
   default gateway of each adapter from /proc/net/route. */
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include <netpacket/packet.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

typedef struct IP_ADDR_STRING {
    struct IP_ADDR_STRING *Next;
    char IpAddress[16];
    char IpMask[16];
    unsigned int Context;
} IP_ADDR_STRING;

typedef struct IP_ADAPTER_INFO {
    struct IP_ADAPTER_INFO *Next;
    unsigned int ComboIndex;
    char AdapterName[260];
    char Description[132];
    unsigned int AddressLength;
    unsigned char Address[8];
    unsigned int Index;
    unsigned int Type;
    unsigned int DhcpEnabled;
    IP_ADDR_STRING *CurrentIpAddress;
    IP_ADDR_STRING IpAddressList;
    IP_ADDR_STRING GatewayList;
    IP_ADDR_STRING DhcpServer;
    int HaveWins;
    IP_ADDR_STRING PrimaryWinsServer;
    IP_ADDR_STRING SecondaryWinsServer;
    long long LeaseObtained;
    long long LeaseExpires;
} IP_ADAPTER_INFO;

#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_NO_DATA 232

static void gateway_of(const char *ifname, char *out)
{
    char line[256], name[64];
    unsigned int dest, gw, flags;
    FILE *f = fopen("/proc/net/route", "r");
    strcpy(out, "0.0.0.0");
    if (!f) return;
    while (fgets(line, sizeof line, f))
        if (sscanf(line, "%63s %x %x %x", name, &dest, &gw, &flags) == 4 && dest == 0 &&
            strcmp(name, ifname) == 0) {
            struct in_addr a = { gw };
            strcpy(out, inet_ntoa(a));
            break;
        }
    fclose(f);
}

int GetAdaptersInfo(IP_ADAPTER_INFO *list, unsigned int *size)
{
    struct ifaddrs *all, *i, *j;
    unsigned int n = 0, k = 0;
    if (getifaddrs(&all) != 0) return ERROR_NO_DATA;
    for (i = all; i; i = i->ifa_next)
        if (i->ifa_addr && i->ifa_addr->sa_family == AF_INET && !(i->ifa_flags & IFF_LOOPBACK)) n++;
    if (n == 0) { freeifaddrs(all); return ERROR_NO_DATA; }
    if (list == NULL || *size < n * sizeof(IP_ADAPTER_INFO)) {
        *size = n * sizeof(IP_ADAPTER_INFO);
        freeifaddrs(all);
        return ERROR_BUFFER_OVERFLOW;
    }
    memset(list, 0, n * sizeof(IP_ADAPTER_INFO));
    for (i = all; i; i = i->ifa_next) {
        IP_ADAPTER_INFO *a = &list[k];
        if (!i->ifa_addr || i->ifa_addr->sa_family != AF_INET || (i->ifa_flags & IFF_LOOPBACK)) continue;
        snprintf(a->AdapterName, sizeof a->AdapterName, "%s", i->ifa_name);
        snprintf(a->Description, sizeof a->Description, "%s", i->ifa_name);
        a->Index = if_nametoindex(i->ifa_name);
        a->ComboIndex = a->Index;
        a->Type = 6; /* MIB_IF_TYPE_ETHERNET */
        strcpy(a->IpAddressList.IpAddress, inet_ntoa(((struct sockaddr_in *)i->ifa_addr)->sin_addr));
        strcpy(a->IpAddressList.IpMask, i->ifa_netmask ?
               inet_ntoa(((struct sockaddr_in *)i->ifa_netmask)->sin_addr) : "0.0.0.0");
        a->CurrentIpAddress = &a->IpAddressList;
        gateway_of(i->ifa_name, a->GatewayList.IpAddress);
        strcpy(a->GatewayList.IpMask, "255.255.255.255");
        for (j = all; j; j = j->ifa_next)
            if (j->ifa_addr && j->ifa_addr->sa_family == AF_PACKET && strcmp(j->ifa_name, i->ifa_name) == 0) {
                struct sockaddr_ll *ll = (struct sockaddr_ll *)j->ifa_addr;
                a->AddressLength = ll->sll_halen > 8 ? 8 : ll->sll_halen;
                memcpy(a->Address, ll->sll_addr, a->AddressLength);
            }
        if (++k < n) a->Next = &list[k];
    }
    freeifaddrs(all);
    return 0;
}
