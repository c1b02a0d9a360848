/* Stand-in for Windows' User32.dll on this machine, over X11: PostMessage closes a window or
   presses and releases the left button on it; FindWindow finds a top-level window by its title;
   SetForegroundWindow raises and focuses it. */
#include <stdio.h>
#include "x11win.h"

long PostMessage(unsigned long hwnd, long long msg, long long wparam, long long lparam)
{
    (void)wparam;
    return x11_post(hwnd, (unsigned int)msg, (long)lparam);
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
