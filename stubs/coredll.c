/* Stand-in for Windows CE's coredll.dll on this machine. Memory, the tick count, the platform type
   (this machine's uname) and raising a window do the real work here; GetCapture has no X11
   counterpart and answers no window, so the CE scroll message of SendMessage goes nowhere.
   RegFlushKey (writing the CE registry hive to flash) answers ERROR_SUCCESS and does nothing. */
#include <stdint.h>
#include <time.h>
#include <sys/utsname.h>
#include <stdio.h>
#include "x11win.h"

#define LMEM_ZEROINIT 0x40
#define SPI_GETPLATFORMTYPE 0x101
#define SWP_SHOWWINDOW 0x40

void *LocalAlloc(int flags, int cb) { return (flags & LMEM_ZEROINIT) ? calloc(1, cb ? cb : 1) : malloc(cb ? cb : 1); }
void *LocalFree(void *p) { free(p); return NULL; }

unsigned int GetTickCount(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (unsigned int)(t.tv_sec * 1000ULL + t.tv_nsec / 1000000);
}

int SystemParametersInfo(unsigned int action, unsigned int param, char *buf, unsigned int winini)
{
    struct utsname u;
    (void)winini;
    if (action != SPI_GETPLATFORMTYPE || !buf || param == 0 || uname(&u) != 0) return 0;
    snprintf(buf, param, "%s %s", u.sysname, u.machine);
    return 1;
}

void *GetCapture(void) { return NULL; }

long SendMessage(unsigned long hwnd, unsigned int msg, long wparam, long lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

long PostMessage(unsigned long hwnd, unsigned int msg, long wparam, long lparam)
{
    (void)wparam;
    return x11_post(hwnd, msg, lparam);
}

int SetWindowPos(unsigned long hwnd, long after, int x, int y, int cx, int cy, unsigned int flags)
{
    (void)after; (void)x; (void)y; (void)cx; (void)cy;
    return x11_raise(hwnd, (flags & SWP_SHOWWINDOW) != 0, 0);
}

int RegFlushKey(unsigned long key)
{
    (void)key;
    return 0;
}
