/* Stand-in for user32.dll, the Windows API, as 007_RequerirUnmanagedCode calls it: the two
 * functions it imports, over the top-level windows of the X display (Xlib). Mono loads it as
 * libuser32.so beside the exe. */
#include <X11/Xlib.h>
#include <string.h>

typedef int (*CallBack)(int hwnd, int lParam);

static Display *display;

static Display *open_display(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

int EnumWindows(CallBack callback, int *lParam)
{
    Window root, parent, *children = NULL;
    unsigned int count, i;
    Display *d = open_display();

    if (!d || !XQueryTree(d, DefaultRootWindow(d), &root, &parent, &children, &count))
        return 0;
    for (i = 0; i < count; i++)
        if (!callback((int)children[i], 0))
            break;
    if (children)
        XFree(children);
    return 1;
}

int GetWindowText(int hwnd, char *name, int maxCnt)
{
    char *title = NULL;
    Display *d = open_display();

    if (maxCnt <= 0)
        return 0;
    name[0] = '\0';
    if (d && XFetchName(d, (Window)hwnd, &title) && title) {
        strncat(name, title, maxCnt - 1);
        XFree(title);
    }
    return (int)strlen(name);
}
