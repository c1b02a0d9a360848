/* Stand-in for Windows' User32.dll on this machine, over X11: PostMessage closes a window or
   presses and releases the left button on it; FindWindow finds a top-level window by its title;
   SetForegroundWindow raises and focuses it; GetSystemMetrics gives the screen size; GetWindowLong
   gives a window's style as far as X11 knows it (WS_VISIBLE); a window's DC for gdi32's BitBlt is
   the window itself. */
#include <stdio.h>
#include "x11win.h"

long PostMessage(unsigned long hwnd, unsigned int msg, long wparam, long lparam)
{
    (void)wparam;
    return x11_post(hwnd, msg, lparam);
}

static int has_title(Display *d, Window w, const char *title)
{
    Atom net = XInternAtom(d, "_NET_WM_NAME", False), type;
    unsigned char *prop = NULL;
    unsigned long n, after;
    char *name = NULL;
    int format, same = 0;
    if (XGetWindowProperty(d, w, net, 0, 1024, False, AnyPropertyType, &type, &format, &n, &after,
                           &prop) == Success && prop) {
        same = strcmp((char *)prop, title) == 0;
        XFree(prop);
    }
    if (!same && XFetchName(d, w, &name) && name) {
        same = strcmp(name, title) == 0;
        XFree(name);
    }
    return same;
}

unsigned long FindWindow(const char *cls, const char *title)
{
    XErrorHandler old;
    Display *d;
    Window root, parent, *kids = NULL, found = 0;
    unsigned int n, i;
    (void)cls;
    if (!title || !(d = x11_open(&old))) return 0;
    if (XQueryTree(d, DefaultRootWindow(d), &root, &parent, &kids, &n)) {
        for (i = 0; i < n && !found; i++)
            if (has_title(d, kids[i], title)) found = kids[i];
        if (kids) XFree(kids);
    }
    x11_close(d, old);
    return found;
}

int SetForegroundWindow(unsigned long hwnd)
{
    return x11_raise(hwnd, 0, 1);
}

#define SM_CXSCREEN 0
#define SM_CYSCREEN 1
#define GWL_STYLE (-16)
#define WS_VISIBLE 0x10000000

int GetSystemMetrics(int index)
{
    XErrorHandler old;
    Display *d;
    int value = 0;
    if (!(d = x11_open(&old))) return 0;
    if (index == SM_CXSCREEN) value = DisplayWidth(d, DefaultScreen(d));
    else if (index == SM_CYSCREEN) value = DisplayHeight(d, DefaultScreen(d));
    x11_close(d, old);
    return value;
}

int GetWindowLong(unsigned long hwnd, int index)
{
    XErrorHandler old;
    Display *d;
    XWindowAttributes a;
    int style = 0;
    if (index != GWL_STYLE || !(d = x11_open(&old))) return 0;
    if (XGetWindowAttributes(d, hwnd, &a) && a.map_state == IsViewable) style = WS_VISIBLE;
    x11_close(d, old);
    return style;
}

unsigned long GetWindowDC(unsigned long hwnd)
{
    return hwnd;
}

int ReleaseDC(unsigned long hwnd, unsigned long hdc)
{
    (void)hwnd;
    return hdc != 0;
}
