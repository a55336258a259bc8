/*
 * Stands in for Windows' dialer, rasapi32.dll and rasdlg.dll (Remote Access Service), which the
 * client's RasApi declarations call; the Windows build uses the real DLLs and does not build this.
 * Under Mono the program's .config maps both DLL names to this library (librasapi32stub.so, built
 * into out/ by stubs/rasapi/rasapi.targets with the machine's C compiler).
 *
 * It exports just the functions the client calls, with the structures as Windows lays out their
 * ANSI forms (Mono passes strings as 8-bit characters): it keeps phone book entries and one
 * connection in memory, runs the dial callback through the dial states to RASCS_Connected on a
 * thread of its own, and reports the connection, its statistics (bytes, frames, duration), its IP
 * projection and the texts of RAS error codes. A dial whose user name is empty stops at
 * RASCS_Authenticate with ERROR_AUTHENTICATION_FAILURE (691). Nothing is dialed for real.
 */
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef uint32_t DWORD;
typedef uint32_t UINT;
typedef int32_t BOOL;
typedef void *HRASCONN;

#define RAS_MaxEntryName 256
#define RAS_MaxDeviceType 16
#define RAS_MaxDeviceName 128
#define RAS_MaxPhoneNumber 128
#define RAS_MaxAreaCode 10
#define RAS_MaxPadType 32
#define RAS_MaxX25Address 200
#define RAS_MaxFacilities 200
#define RAS_MaxUserData 200
#define RAS_MaxIpAddress 15
#define RAS_MaxDnsSuffix 256
#define UNLEN 256
#define PWLEN 256
#define DNLEN 15
#define MAX_PATH 260

#define ERROR_SUCCESS 0
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_PORT_ALREADY_OPEN 602
#define ERROR_BUFFER_TOO_SMALL 603
#define ERROR_CANNOT_FIND_PHONEBOOK_ENTRY 623
#define ERROR_INVALID_SIZE 632
#define ERROR_AUTHENTICATION_FAILURE 691
#define ERROR_PROTOCOL_NOT_CONFIGURED 720

#define WM_RASDIALEVENT 0xCCCD
#define RASP_PppIp 0x8021

enum {
    RASCS_OpenPort = 0, RASCS_PortOpened, RASCS_ConnectDevice, RASCS_DeviceConnected,
    RASCS_AllDevicesConnected, RASCS_Authenticate, RASCS_Authenticated = 14,
    RASCS_Projected = 18, RASCS_Connected = 0x2000, RASCS_Disconnected
};

typedef struct { DWORD Data1; uint16_t Data2, Data3; unsigned char Data4[8]; } GUID;
typedef struct { DWORD LowPart; int32_t HighPart; } LUID;
typedef struct { unsigned char a, b, c, d; } RASIPADDR;

/* RASCONNA of Windows 5.1; every earlier form is a prefix of it (the caller's dwSize says which). */
typedef struct {
    DWORD dwSize;
    HRASCONN hrasconn;
    char szEntryName[RAS_MaxEntryName + 1];
    char szDeviceType[RAS_MaxDeviceType + 1];
    char szDeviceName[RAS_MaxDeviceName + 1];
    char szPhonebook[MAX_PATH];
    DWORD dwSubEntry;
    GUID guidEntry;
    DWORD dwFlags;
    LUID luid;
} RASCONNA;

/* RASENTRYNAMEA of Windows 5.0; the older form ends after szEntryName. */
typedef struct {
    DWORD dwSize;
    char szEntryName[RAS_MaxEntryName + 1];
    DWORD dwFlags;
    char szPhonebookPath[MAX_PATH + 1];
} RASENTRYNAMEA;

/* RASDIALPARAMSA of Windows 4.1. */
typedef struct {
    DWORD dwSize;
    char szEntryName[RAS_MaxEntryName + 1];
    char szPhoneNumber[RAS_MaxPhoneNumber + 1];
    char szCallbackNumber[RAS_MaxPhoneNumber + 1];
    char szUserName[UNLEN + 1];
    char szPassword[PWLEN + 1];
    char szDomain[DNLEN + 1];
    DWORD dwSubEntry;
    uintptr_t dwCallbackId;
} RASDIALPARAMSA;

/* RASENTRYA of Windows 5.1; the entries are kept as the bytes given, read through this layout. */
typedef struct {
    DWORD dwSize;
    DWORD dwfOptions;
    DWORD dwCountryID;
    DWORD dwCountryCode;
    char szAreaCode[RAS_MaxAreaCode + 1];
    char szLocalPhoneNumber[RAS_MaxPhoneNumber + 1];
    DWORD dwAlternateOffset;
    RASIPADDR ipaddr, ipaddrDns, ipaddrDnsAlt, ipaddrWins, ipaddrWinsAlt;
    DWORD dwFrameSize;
    DWORD dwfNetProtocols;
    DWORD dwFramingProtocol;
    char szScript[MAX_PATH];
    char szAutodialDll[MAX_PATH];
    char szAutodialFunc[MAX_PATH];
    char szDeviceType[RAS_MaxDeviceType + 1];
    char szDeviceName[RAS_MaxDeviceName + 1];
    char szX25PadType[RAS_MaxPadType + 1];
    char szX25Address[RAS_MaxX25Address + 1];
    char szX25Facilities[RAS_MaxFacilities + 1];
    char szX25UserData[RAS_MaxUserData + 1];
    DWORD dwChannels, dwReserved1, dwReserved2;
    DWORD dwSubEntries, dwDialMode, dwDialExtraPercent, dwDialExtraSampleSeconds;
    DWORD dwHangUpExtraPercent, dwHangUpExtraSampleSeconds, dwIdleDisconnectSeconds;
    DWORD dwType, dwEncryptionType, dwCustomAuthKey;
    GUID guidId;
    char szCustomDialDll[MAX_PATH];
    DWORD dwVpnStrategy;
    DWORD dwfOptions2, dwfOptions3;
    char szDnsSuffix[RAS_MaxDnsSuffix];
    DWORD dwTcpWindowSize;
    char szPrerequisitePbk[MAX_PATH];
    char szPrerequisiteEntry[RAS_MaxEntryName + 1];
    DWORD dwRedialCount, dwRedialPause;
} RASENTRYA;

typedef struct {
    DWORD dwSize;
    DWORD dwBytesXmited, dwBytesRcved, dwFramesXmited, dwFramesRcved;
    DWORD dwCrcErr, dwTimeoutErr, dwAlignmentErr, dwHardwareOverrunErr, dwFramingErr, dwBufferOverrunErr;
    DWORD dwCompressionRatioIn, dwCompressionRatioOut;
    DWORD dwBps;
    DWORD dwConnectDuration;
} RAS_STATS;

typedef struct {
    DWORD dwSize;
    DWORD dwError;
    char szIpAddress[RAS_MaxIpAddress + 1];
    char szServerIpAddress[RAS_MaxIpAddress + 1];
    DWORD dwOptions, dwServerOptions;
} RASPPPIPA;

typedef struct {
    DWORD dwSize;
    void *hwndOwner;
    DWORD dwFlags;
    int32_t xDlg, yDlg;
    char szEntry[RAS_MaxEntryName + 1];
    DWORD dwError;
    uintptr_t reserved, reserved2;
} RASENTRYDLGA;

typedef void (*RASDIALFUNC)(UINT unMsg, int rasconnstate, DWORD dwError);

/* The phone book (kept in memory only) and the one connection. */
#define MAX_ENTRIES 16
static struct entry { char name[RAS_MaxEntryName + 1]; unsigned char *data; DWORD size; } g_entries[MAX_ENTRIES];

static struct {
    HRASCONN handle;            /* NULL: no connection */
    char entry[RAS_MaxEntryName + 1];
    char deviceType[RAS_MaxDeviceType + 1];
    char deviceName[RAS_MaxDeviceName + 1];
    int state;
    int connected;
    struct timespec since;
} g_conn;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static uintptr_t g_nextHandle = 0x1000;

static void copy_str(char *dst, const char *src, size_t size)
{
    size_t n;
    if (size == 0)
        return;
    n = src ? strnlen(src, size - 1) : 0;
    memcpy(dst, src ? src : "", n);
    dst[n] = '\0';
}

static struct entry *find_entry(const char *name)
{
    int i;
    for (i = 0; i < MAX_ENTRIES; i++)
        if (g_entries[i].data && name && strcmp(g_entries[i].name, name) == 0)
            return &g_entries[i];
    return NULL;
}

static int entry_count(void)
{
    int i, n = 0;
    for (i = 0; i < MAX_ENTRIES; i++)
        if (g_entries[i].data)
            n++;
    return n;
}

/* Milliseconds the connection has been up. */
static DWORD connected_ms(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (DWORD)((now.tv_sec - g_conn.since.tv_sec) * 1000 + (now.tv_nsec - g_conn.since.tv_nsec) / 1000000);
}

struct dial_job { HRASCONN handle; RASDIALFUNC notify; int fail; };

/* Reports one state; stops (returns 0) when the connection was hung up meanwhile. */
static int report(struct dial_job *job, int state, DWORD error)
{
    pthread_mutex_lock(&g_lock);
    if (g_conn.handle != job->handle) {
        pthread_mutex_unlock(&g_lock);
        return 0;
    }
    g_conn.state = state;
    if (state == RASCS_Connected) {
        g_conn.connected = 1;
        clock_gettime(CLOCK_MONOTONIC, &g_conn.since);
    }
    pthread_mutex_unlock(&g_lock);
    if (job->notify)
        job->notify(WM_RASDIALEVENT, state, error);
    return 1;
}

static void *dial_thread(void *arg)
{
    static const int steps[] = {
        RASCS_OpenPort, RASCS_PortOpened, RASCS_ConnectDevice, RASCS_DeviceConnected,
        RASCS_AllDevicesConnected, RASCS_Authenticate, RASCS_Authenticated, RASCS_Projected
    };
    struct dial_job *job = arg;
    size_t i;
    for (i = 0; i < sizeof(steps) / sizeof(steps[0]); i++) {
        usleep(150 * 1000);
        if (steps[i] == RASCS_Authenticate && job->fail) {
            report(job, RASCS_Authenticate, job->fail);
            free(job);
            return NULL;
        }
        if (!report(job, steps[i], 0)) {
            free(job);
            return NULL;
        }
    }
    usleep(150 * 1000);
    report(job, RASCS_Connected, 0);
    free(job);
    return NULL;
}

DWORD RasDial(void *lpRasDialExtensions, const char *lpszPhonebook, RASDIALPARAMSA *lpRasDialParams,
              DWORD dwNotifierType, void *lpvNotifier, HRASCONN *lphRasConn)
{
    struct entry *e;
    struct dial_job *job;
    pthread_t thread;
    (void)lpRasDialExtensions; (void)lpszPhonebook; (void)dwNotifierType;

    if (!lpRasDialParams || !lphRasConn)
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&g_lock);
    e = find_entry(lpRasDialParams->szEntryName);
    if (!e) {
        pthread_mutex_unlock(&g_lock);
        return ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
    }
    if (g_conn.handle) {
        pthread_mutex_unlock(&g_lock);
        return ERROR_PORT_ALREADY_OPEN;
    }
    memset(&g_conn, 0, sizeof(g_conn));
    g_conn.handle = (HRASCONN)(g_nextHandle++);
    g_conn.state = RASCS_OpenPort;
    copy_str(g_conn.entry, e->name, sizeof(g_conn.entry));
    if (e->size >= offsetof(RASENTRYA, szX25PadType)) {
        const RASENTRYA *re = (const RASENTRYA *)e->data;
        copy_str(g_conn.deviceType, re->szDeviceType, sizeof(g_conn.deviceType));
        copy_str(g_conn.deviceName, re->szDeviceName, sizeof(g_conn.deviceName));
    }
    *lphRasConn = g_conn.handle;

    job = calloc(1, sizeof(*job));
    job->handle = g_conn.handle;
    job->notify = (RASDIALFUNC)lpvNotifier;
    job->fail = lpRasDialParams->szUserName[0] == '\0' ? ERROR_AUTHENTICATION_FAILURE : 0;
    pthread_mutex_unlock(&g_lock);

    if (pthread_create(&thread, NULL, dial_thread, job) == 0)
        pthread_detach(thread);
    else
        free(job);
    return ERROR_SUCCESS;
}

DWORD RasHangUp(HRASCONN hrasconn)
{
    DWORD ret = ERROR_INVALID_HANDLE;
    pthread_mutex_lock(&g_lock);
    if (hrasconn && g_conn.handle == hrasconn) {
        memset(&g_conn, 0, sizeof(g_conn));
        g_conn.state = RASCS_Disconnected;
        ret = ERROR_SUCCESS;
    }
    pthread_mutex_unlock(&g_lock);
    return ret;
}

DWORD RasEnumConnections(RASCONNA *lprasconn, DWORD *lpcb, DWORD *lpcConnections)
{
    DWORD stride, need, n;
    unsigned char *p;
    if (!lprasconn || !lpcb || !lpcConnections)
        return ERROR_INVALID_PARAMETER;
    stride = lprasconn->dwSize;
    if (stride < offsetof(RASCONNA, szDeviceType))
        return ERROR_INVALID_SIZE;
    pthread_mutex_lock(&g_lock);
    n = g_conn.handle ? 1 : 0;
    need = stride * n;
    *lpcConnections = n;
    if (*lpcb < need) {
        *lpcb = need;
        pthread_mutex_unlock(&g_lock);
        return ERROR_BUFFER_TOO_SMALL;
    }
    *lpcb = need;
    p = (unsigned char *)lprasconn;
    if (n) {
        RASCONNA c;
        memset(&c, 0, sizeof(c));
        c.dwSize = stride;
        c.hrasconn = g_conn.handle;
        copy_str(c.szEntryName, g_conn.entry, sizeof(c.szEntryName));
        copy_str(c.szDeviceType, g_conn.deviceType, sizeof(c.szDeviceType));
        copy_str(c.szDeviceName, g_conn.deviceName, sizeof(c.szDeviceName));
        c.luid.LowPart = (DWORD)(uintptr_t)g_conn.handle;
        memcpy(p, &c, stride < sizeof(c) ? stride : sizeof(c));
    }
    pthread_mutex_unlock(&g_lock);
    return ERROR_SUCCESS;
}

DWORD RasEnumEntries(const char *reserved, const char *lpszPhonebook, RASENTRYNAMEA *lprasentryname,
                     DWORD *lpcb, DWORD *lpcEntries)
{
    DWORD stride, need, n;
    int i;
    unsigned char *p;
    (void)reserved; (void)lpszPhonebook;
    if (!lprasentryname || !lpcb || !lpcEntries)
        return ERROR_INVALID_PARAMETER;
    stride = lprasentryname->dwSize;
    if (stride < offsetof(RASENTRYNAMEA, szEntryName) + RAS_MaxEntryName + 1)
        return ERROR_INVALID_SIZE;
    pthread_mutex_lock(&g_lock);
    n = (DWORD)entry_count();
    need = stride * n;
    *lpcEntries = n;
    if (*lpcb < need) {
        *lpcb = need;
        pthread_mutex_unlock(&g_lock);
        return ERROR_BUFFER_TOO_SMALL;
    }
    *lpcb = need;
    p = (unsigned char *)lprasentryname;
    for (i = 0; i < MAX_ENTRIES; i++) {
        RASENTRYNAMEA en;
        if (!g_entries[i].data)
            continue;
        memset(&en, 0, sizeof(en));
        en.dwSize = stride;
        copy_str(en.szEntryName, g_entries[i].name, sizeof(en.szEntryName));
        memcpy(p, &en, stride < sizeof(en) ? stride : sizeof(en));
        p += stride;
    }
    pthread_mutex_unlock(&g_lock);
    return ERROR_SUCCESS;
}

DWORD RasGetEntryProperties(const char *lpszPhonebook, const char *lpszEntry, RASENTRYA *lpRasEntry,
                            DWORD *lpdwEntryInfoSize, void *lpbDeviceInfo, DWORD *lpdwDeviceInfoSize)
{
    struct entry *e;
    DWORD size, n;
    (void)lpszPhonebook; (void)lpbDeviceInfo;
    if (!lpdwEntryInfoSize)
        return ERROR_INVALID_PARAMETER;
    if (lpdwDeviceInfoSize)
        *lpdwDeviceInfoSize = 0;
    pthread_mutex_lock(&g_lock);
    e = find_entry(lpszEntry);
    if (!e) {
        pthread_mutex_unlock(&g_lock);
        return ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
    }
    if (!lpRasEntry || *lpdwEntryInfoSize < sizeof(DWORD)) {
        *lpdwEntryInfoSize = e->size;
        pthread_mutex_unlock(&g_lock);
        return ERROR_BUFFER_TOO_SMALL;
    }
    size = lpRasEntry->dwSize;
    n = *lpdwEntryInfoSize < e->size ? *lpdwEntryInfoSize : e->size;
    memcpy(lpRasEntry, e->data, n);
    lpRasEntry->dwSize = size;
    *lpdwEntryInfoSize = n;
    pthread_mutex_unlock(&g_lock);
    return ERROR_SUCCESS;
}

DWORD RasSetEntryProperties(const char *lpszPhonebook, const char *lpszEntry, RASENTRYA *lpRasEntry,
                            DWORD dwEntryInfoSize, void *lpbDeviceInfo, DWORD dwDeviceInfoSize)
{
    struct entry *e;
    unsigned char *copy;
    int i;
    (void)lpszPhonebook; (void)lpbDeviceInfo; (void)dwDeviceInfoSize;
    if (!lpszEntry || !lpszEntry[0] || strlen(lpszEntry) > RAS_MaxEntryName)
        return ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
    if (!lpRasEntry || dwEntryInfoSize < sizeof(DWORD) || lpRasEntry->dwSize > dwEntryInfoSize)
        return ERROR_INVALID_SIZE;
    copy = malloc(dwEntryInfoSize);
    if (!copy)
        return ERROR_INVALID_PARAMETER;
    memcpy(copy, lpRasEntry, dwEntryInfoSize);
    pthread_mutex_lock(&g_lock);
    e = find_entry(lpszEntry);
    for (i = 0; !e && i < MAX_ENTRIES; i++)
        if (!g_entries[i].data)
            e = &g_entries[i];
    if (!e) {
        pthread_mutex_unlock(&g_lock);
        free(copy);
        return ERROR_INVALID_PARAMETER;
    }
    free(e->data);
    copy_str(e->name, lpszEntry, sizeof(e->name));
    e->data = copy;
    e->size = dwEntryInfoSize;
    pthread_mutex_unlock(&g_lock);
    return ERROR_SUCCESS;
}

DWORD RasDeleteEntry(const char *lpszPhonebook, const char *lpszEntry)
{
    struct entry *e;
    (void)lpszPhonebook;
    pthread_mutex_lock(&g_lock);
    e = find_entry(lpszEntry);
    if (e) {
        free(e->data);
        memset(e, 0, sizeof(*e));
    }
    pthread_mutex_unlock(&g_lock);
    return e ? ERROR_SUCCESS : ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
}

DWORD RasGetConnectionStatistics(HRASCONN hRasConn, RAS_STATS *lpStatistics)
{
    DWORD size, ms;
    if (!lpStatistics)
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&g_lock);
    if (!hRasConn || g_conn.handle != hRasConn) {
        pthread_mutex_unlock(&g_lock);
        return ERROR_INVALID_HANDLE;
    }
    size = lpStatistics->dwSize;
    memset(lpStatistics, 0, size < sizeof(RAS_STATS) ? size : sizeof(RAS_STATS));
    lpStatistics->dwSize = size;
    if (g_conn.connected) {
        /* A steady trickle of traffic: about 6 KB a second in, 2 KB out. */
        ms = connected_ms();
        lpStatistics->dwBytesRcved = 4096 + ms * 6;
        lpStatistics->dwBytesXmited = 1024 + ms * 2;
        lpStatistics->dwFramesRcved = lpStatistics->dwBytesRcved / 512;
        lpStatistics->dwFramesXmited = lpStatistics->dwBytesXmited / 512;
        lpStatistics->dwBps = 100000000;
        lpStatistics->dwConnectDuration = ms;
    }
    pthread_mutex_unlock(&g_lock);
    return ERROR_SUCCESS;
}

DWORD RasGetProjectionInfo(HRASCONN hrasconn, int rasprojection, RASPPPIPA *lpprojection, DWORD *lpcb)
{
    DWORD ret = ERROR_SUCCESS;
    if (!lpprojection || !lpcb)
        return ERROR_INVALID_PARAMETER;
    if (rasprojection != RASP_PppIp)
        return ERROR_PROTOCOL_NOT_CONFIGURED;
    if (*lpcb < sizeof(RASPPPIPA)) {
        *lpcb = sizeof(RASPPPIPA);
        return ERROR_BUFFER_TOO_SMALL;
    }
    pthread_mutex_lock(&g_lock);
    if (!hrasconn || g_conn.handle != hrasconn || !g_conn.connected) {
        ret = ERROR_INVALID_HANDLE;
    } else {
        /* Addresses of the documentation range: the link is not real. */
        lpprojection->dwError = 0;
        copy_str(lpprojection->szIpAddress, "192.0.2.10", sizeof(lpprojection->szIpAddress));
        copy_str(lpprojection->szServerIpAddress, "192.0.2.1", sizeof(lpprojection->szServerIpAddress));
        lpprojection->dwOptions = 0;
        lpprojection->dwServerOptions = 0;
    }
    pthread_mutex_unlock(&g_lock);
    return ret;
}

DWORD RasGetErrorString(UINT uErrorValue, char *lpszErrorString, DWORD cBufSize)
{
    static const struct { UINT code; const char *text; } texts[] = {
        { 600, "An operation is pending." },
        { 602, "The port is already open." },
        { 603, "The caller's buffer is too small." },
        { 623, "The system could not find the phone book entry for this connection." },
        { 631, "The port was disconnected by the user." },
        { 632, "The structure size is incorrect." },
        { 651, "The modem (or other connecting device) has reported an error." },
        { 668, "The connection was terminated." },
        { 676, "The phone line is busy." },
        { 678, "The remote computer did not respond." },
        { 691, "Access was denied because the user name and/or password was invalid on the domain." },
        { 718, "The connection was terminated because the remote computer did not respond in a timely manner." },
        { 720, "A connection to the remote computer could not be established: no PPP control protocols configured." },
        { 769, "The specified destination is not reachable." },
        { 815, "The broadband connection could not be established because the remote server did not respond." },
    };
    size_t i;
    if (!lpszErrorString || cBufSize == 0)
        return ERROR_INVALID_PARAMETER;
    for (i = 0; i < sizeof(texts) / sizeof(texts[0]); i++) {
        if (texts[i].code == uErrorValue) {
            copy_str(lpszErrorString, texts[i].text, cBufSize);
            return ERROR_SUCCESS;
        }
    }
    if (uErrorValue >= 600 && uErrorValue < 1000) {
        snprintf(lpszErrorString, cBufSize, "Remote access error %u.", uErrorValue);
        return ERROR_SUCCESS;
    }
    return ERROR_INVALID_PARAMETER;
}

/* rasdlg.dll: there is no property sheet to show; an existing entry is kept as it is (OK). */
BOOL RasEntryDlg(const char *lpszPhonebook, const char *lpszEntry, RASENTRYDLGA *lpInfo)
{
    int found;
    (void)lpszPhonebook;
    pthread_mutex_lock(&g_lock);
    found = find_entry(lpszEntry) != NULL;
    pthread_mutex_unlock(&g_lock);
    if (lpInfo)
        lpInfo->dwError = found ? 0 : ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
    return found;
}
