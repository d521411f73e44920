/*
 * Stand-in for Windows' user32.dll, which does not exist on Linux.
 * WirelessControl calls three of its functions through DllImport; Mono loads this
 * file as libuser32.so from LD_LIBRARY_PATH.
 *   keybd_event: writes each key event to standard error (virtual key, down or up)
 *                instead of typing into the focused window.
 *   FindWindow:  finds no window.
 *   SendMessage: does nothing.
 * Build: gcc -shared -fPIC -o stubs/user32/libuser32.so stubs/user32/user32.c
 */
#include <stdio.h>

#define KEYEVENTF_KEYUP 2

void keybd_event(unsigned char vk, unsigned char scan, int flags, int extra)
{
    fprintf(stderr, "keybd_event vk=0x%02X (%c) %s\n", vk,
            vk >= 0x20 && vk < 0x7F ? vk : ' ', (flags & KEYEVENTF_KEYUP) ? "up" : "down");
    fflush(stderr);
}

void *FindWindow(const char *classname, const char *title)
{
    return 0;
}

int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    return 0;
}
