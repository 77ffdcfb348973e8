/* Stand-in for Windows' SendARP (Iphlpapi.dll), which Form_changeIP calls to learn whether an
 * address is taken. It sends no ARP request: it reports the address taken (0, with a MAC made
 * from the address) when a device answers there on TCP port 80, as the stand-in miners do, and
 * ERROR_BAD_NET_NAME (67) otherwise. Built as libIphlpapi.so, the name Mono loads for
 * "Iphlpapi.dll". */
#include <arpa/inet.h>
#include <fcntl.h>
#include <netinet/in.h>
#include <poll.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

int SendARP(int destIp, int srcIp, unsigned char *macAddress, int *macAddressLength)
{
    struct sockaddr_in addr;
    struct pollfd pfd;
    int s, err = 1;
    socklen_t len = sizeof(err);

    (void)srcIp;
    memset(&addr, 0, sizeof(addr));
    addr.sin_family = AF_INET;
    addr.sin_port = htons(80);
    addr.sin_addr.s_addr = (in_addr_t)destIp; /* already in network byte order */

    s = socket(AF_INET, SOCK_STREAM, 0);
    if (s < 0)
        return 31; /* ERROR_GEN_FAILURE */
    fcntl(s, F_SETFL, O_NONBLOCK);
    if (connect(s, (struct sockaddr *)&addr, sizeof(addr)) == 0)
        err = 0;
    else
    {
        pfd.fd = s;
        pfd.events = POLLOUT;
        if (poll(&pfd, 1, 500) == 1)
            getsockopt(s, SOL_SOCKET, SO_ERROR, &err, &len);
    }
    close(s);
    if (err != 0)
        return 67; /* ERROR_BAD_NET_NAME */

    if (*macAddressLength >= 6)
    {
        const unsigned char *ip = (const unsigned char *)&addr.sin_addr.s_addr;
        unsigned char mac[6] = { 0x02, 0x00, ip[0], ip[1], ip[2], ip[3] };
        memcpy(macAddress, mac, 6);
        *macAddressLength = 6;
    }
    return 0;
}
