/*
 * Stand-in for the two user32.dll keyboard calls of the console's operation log
 * (MessageFilter.KeyState): GetKeyNameText and GetKeyState, which are Windows-only and not here.
 * Belrorel.Library.MVC.exe.config maps these two DllImports to this library under Mono. Mono then
 * looks up the exe's other user32 calls here too, so the library is linked to Mono's own user32
 * support (libMonoSupportW), where they resolve as before. It is not the vendor's code.
 *
 * Under Mono's X11 driver a key message carries the X key code in the scan code bits of lParam
 * (16-23). GetKeyNameText gives the name of that key's keysym on the console's X display
 * ("F1", "Escape", "Caps_Lock"), GetKeyState the state of a virtual key as Windows gives it:
 * -128 (0xFF80) while the key is down, plus 1 while its lock (Caps, Num, Scroll Lock) is on.
 * Without a display there is no name and no state (0).
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/XKBlib.h>
#include <X11/keysym.h>

/* Virtual-key codes and the keysyms of their keys (left and right where there are two). */
static const struct
{
    int vk;
    KeySym syms[2];
} VirtualKeys[] =
{
    { 0x08, { XK_BackSpace } }, { 0x09, { XK_Tab } }, { 0x0C, { XK_Clear } }, { 0x0D, { XK_Return, XK_KP_Enter } },
    { 0x10, { XK_Shift_L, XK_Shift_R } }, { 0x11, { XK_Control_L, XK_Control_R } }, { 0x12, { XK_Alt_L, XK_Alt_R } },
    { 0x13, { XK_Pause } }, { 0x14, { XK_Caps_Lock } }, { 0x1B, { XK_Escape } }, { 0x20, { XK_space } },
    { 0x21, { XK_Prior } }, { 0x22, { XK_Next } }, { 0x23, { XK_End } }, { 0x24, { XK_Home } },
    { 0x25, { XK_Left } }, { 0x26, { XK_Up } }, { 0x27, { XK_Right } }, { 0x28, { XK_Down } },
    { 0x29, { XK_Select } }, { 0x2A, { XK_Print } }, { 0x2B, { XK_Execute } }, { 0x2C, { XK_Print } },
    { 0x2D, { XK_Insert } }, { 0x2E, { XK_Delete } }, { 0x2F, { XK_Help } },
    { 0x90, { XK_Num_Lock } }, { 0x91, { XK_Scroll_Lock } }
};

static Display *m_Display;

static Display *OpenDisplay(void)
{
    if (m_Display == NULL)
    {
        m_Display = XOpenDisplay(NULL);
    }
    return m_Display;
}

/* The keysyms of a virtual key: letters, digits, F1-F24 by their ranges, the rest by the table. */
static int KeySyms(int vk, KeySym syms[2])
{
    syms[0] = syms[1] = NoSymbol;
    if ((vk >= 'A' && vk <= 'Z') || (vk >= '0' && vk <= '9'))
    {
        syms[0] = vk >= 'A' ? XK_a + (vk - 'A') : XK_0 + (vk - '0');
    }
    else if (vk >= 0x70 && vk <= 0x87)
    {
        syms[0] = XK_F1 + (vk - 0x70);
    }
    for (size_t i = 0; i < sizeof(VirtualKeys) / sizeof(VirtualKeys[0]); i++)
    {
        if (VirtualKeys[i].vk == vk)
        {
            syms[0] = VirtualKeys[i].syms[0];
            syms[1] = VirtualKeys[i].syms[1];
        }
    }
    return syms[0] != NoSymbol;
}

int GetKeyNameText(int lParam, char *lpString, int cchSize)
{
    Display *display = OpenDisplay();
    if (display == NULL || lpString == NULL || cchSize <= 0)
    {
        return 0;
    }
    const char *name = XKeysymToString(XkbKeycodeToKeysym(display, (KeyCode)((lParam >> 16) & 0xFF), 0, 0));
    if (name == NULL)
    {
        lpString[0] = '\0';
        return 0;
    }
    strncpy(lpString, name, cchSize - 1);
    lpString[cchSize - 1] = '\0';
    return (int)strlen(lpString);
}

int GetKeyState(int nVirtKey)
{
    Display *display = OpenDisplay();
    KeySym syms[2];
    if (display == NULL || !KeySyms(nVirtKey, syms))
    {
        return 0;
    }
    char keys[32];
    XQueryKeymap(display, keys);
    int down = 0;
    for (int i = 0; i < 2 && syms[i] != NoSymbol; i++)
    {
        KeyCode code = XKeysymToKeycode(display, syms[i]);
        down |= code != 0 && (keys[code / 8] & (1 << (code % 8))) != 0;
    }
    const char *lock = nVirtKey == 0x14 ? "Caps Lock" : nVirtKey == 0x90 ? "Num Lock" : nVirtKey == 0x91 ? "Scroll Lock" : NULL;
    Bool on = False;
    if (lock != NULL)
    {
        XkbGetNamedIndicator(display, XInternAtom(display, lock, False), NULL, &on, NULL, NULL);
    }
    return (down ? -128 : 0) + (on ? 1 : 0);
}
