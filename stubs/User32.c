/* Stand-in for Windows' User32.dll on this machine, over X11: PostMessage closes a window or
   presses and releases the left button on it. */
#include "x11win.h"

long PostMessage(unsigned long hwnd, long long msg, long long wparam, long long lparam)
{
    (void)wparam;
    return x11_post(hwnd, (unsigned int)msg, (long)lparam);
}
