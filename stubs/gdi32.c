/* Stand-in for Windows' gdi32.dll (imported as GDI32.dll: Mono maps the name gdi32 to its own
   libgdiplus) on this machine: BitBlt with SRCCOPY from a window DC (an X11
   window, see User32.c) into a System.Drawing graphics DC. Mono's libgdiplus hands out the graphics
   object itself as its HDC, so the window's pixels are read with XGetImage and drawn into it. */
#include <dlfcn.h>
#include <X11/Xutil.h>
#include "x11win.h"

#define SRCCOPY 0x00CC0020
#define PixelFormat32bppARGB 0x0026200A

typedef int (*CreateBitmap)(int, int, int, int, void *, void **);
typedef int (*DrawImage)(void *, void *, int, int, int, int);
typedef int (*GraphicsDC)(void *, void *);
typedef int (*GetDC)(void *, void **);
typedef int (*Dispose)(void *);

int BitBlt(void *hdc, int x, int y, int w, int h, unsigned long src, int xs, int ys, unsigned int rop)
{
    XErrorHandler old;
    Display *d;
    XImage *image;
    void *gdip = dlopen("libgdiplus.so.0", RTLD_NOW), *bitmap = NULL, *again = NULL;
    int ok = 0;
    if (rop != SRCCOPY || !gdip || !(d = x11_open(&old))) return 0;
    image = XGetImage(d, src, xs, ys, w, h, AllPlanes, ZPixmap);
    if (image && image->bits_per_pixel == 32)
        for (int row = 0; row < h; row++)
            for (int col = 0; col < w; col++) image->data[row * image->bytes_per_line + col * 4 + 3] = (char)0xFF;
    if (image && image->bits_per_pixel == 32 &&
        ((CreateBitmap)dlsym(gdip, "GdipCreateBitmapFromScan0"))(w, h, image->bytes_per_line, PixelFormat32bppARGB,
                                                                  image->data, &bitmap) == 0) {
        /* The graphics is busy while its DC is out: release it, draw, and take the DC again. */
        ((GraphicsDC)dlsym(gdip, "GdipReleaseDC"))(hdc, hdc);
        ok = ((DrawImage)dlsym(gdip, "GdipDrawImageRectI"))(hdc, bitmap, x, y, w, h) == 0;
        ((GetDC)dlsym(gdip, "GdipGetDC"))(hdc, &again);
        ((Dispose)dlsym(gdip, "GdipDisposeImage"))(bitmap);
    }
    if (image) XDestroyImage(image);
    x11_close(d, old);
    return ok;
}
