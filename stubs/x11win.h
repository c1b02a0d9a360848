/* Shared by the coredll and User32 stand-ins: the X11 side of the Windows message and window
   calls. A Mono Windows Forms handle is an X11 window; its top-level ancestor carries the title. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <string.h>
#include <stdlib.h>

#define WM_CLOSE 0x10
#define WM_LBUTTONDOWN 0x201
#define WM_LBUTTONUP 0x202

static int x11_ignore(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

static Display *x11_open(XErrorHandler *old)
{
    Display *d = XOpenDisplay(NULL);
    if (d) *old = XSetErrorHandler(x11_ignore);
    return d;
}

static void x11_close(Display *d, XErrorHandler old)
{
    XSync(d, False);
    XSetErrorHandler(old);
    XCloseDisplay(d);
}

static Window x11_top(Display *d, Window w)
{
    Window root, parent, *kids;
    unsigned int n;
    while (XQueryTree(d, w, &root, &parent, &kids, &n)) {
        if (kids) XFree(kids);
        if (parent == root || parent == 0) break;
        w = parent;
    }
    return w;
}

/* WM_CLOSE asks the top-level window to close (WM_DELETE_WINDOW); WM_LBUTTONDOWN/UP press or
   release the left button at the lParam position (x low word, y high word). */
__attribute__((unused)) static int x11_post(unsigned long hwnd, unsigned int msg, long lparam)
{
    XErrorHandler old;
    Display *d = x11_open(&old);
    XEvent ev;
    int ok = 1;
    if (!d) return 0;
    memset(&ev, 0, sizeof ev);
    if (msg == WM_CLOSE) {
        ev.xclient.type = ClientMessage;
        ev.xclient.window = x11_top(d, hwnd);
        ev.xclient.message_type = XInternAtom(d, "WM_PROTOCOLS", False);
        ev.xclient.format = 32;
        ev.xclient.data.l[0] = XInternAtom(d, "WM_DELETE_WINDOW", False);
        ev.xclient.data.l[1] = CurrentTime;
        XSendEvent(d, ev.xclient.window, False, NoEventMask, &ev);
    } else if (msg == WM_LBUTTONDOWN || msg == WM_LBUTTONUP) {
        ev.xbutton.type = msg == WM_LBUTTONDOWN ? ButtonPress : ButtonRelease;
        ev.xbutton.window = hwnd;
        ev.xbutton.root = DefaultRootWindow(d);
        ev.xbutton.x = (short)(lparam & 0xFFFF);
        ev.xbutton.y = (short)((lparam >> 16) & 0xFFFF);
        ev.xbutton.button = Button1;
        ev.xbutton.state = msg == WM_LBUTTONUP ? Button1Mask : 0;
        ev.xbutton.same_screen = True;
        XSendEvent(d, hwnd, False, NoEventMask, &ev);
    } else
        ok = 0;
    x11_close(d, old);
    return ok;
}

__attribute__((unused)) static int x11_raise(unsigned long hwnd, int show, int focus)
{
    XErrorHandler old;
    Display *d = x11_open(&old);
    Window top;
    if (!d) return 0;
    top = x11_top(d, hwnd);
    if (show) XMapWindow(d, top);
    XRaiseWindow(d, top);
    if (focus) XSetInputFocus(d, top, RevertToParent, CurrentTime);
    x11_close(d, old);
    return 1;
}
