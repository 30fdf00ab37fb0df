/*
 * Stand-in for user32.dll (windows, message box strings, icons, raw input) on Linux, where the
 * forms' windows belong to Mono and X11.
 * The one window it knows is the foreground window that the desktop file describes
 * (GTT_DESKTOP_FILE, see winstub.c); the desktop window has a handle of its own. Windows are not
 * moved or drawn, there are no window menus or icons, and no raw input devices.
 */
#include "winstub.h"

#include <string.h>

#define WS_POPUP 0x80000000u
#define WS_VISIBLE 0x10000000u
#define WS_ACTIVECAPTION 0x0001u

typedef BOOL (*WNDENUMPROC)(HWND, intptr_t);

typedef struct {
    DWORD cbSize;
    RECT rcWindow;
    RECT rcClient;
    DWORD dwStyle;
    DWORD dwExStyle;
    DWORD dwWindowStatus;
    UINT cxWindowBorders;
    UINT cyWindowBorders;
    uint16_t atomWindowType;
    uint16_t wCreatorVersion;
} WINDOWINFO;

WINAPI_EXPORT HWND GetForegroundWindow(void)
{
    struct desktop_window window;
    return desktop_read(&window) ? desktop_window_handle(&window) : NULL;
}

WINAPI_EXPORT HWND GetDesktopWindow(void)
{
    return DESKTOP_WINDOW_HANDLE;
}

/* The thread that made the window is the main thread of its process. */
WINAPI_EXPORT DWORD GetWindowThreadProcessId(HWND hWnd, DWORD *lpdwProcessId)
{
    struct desktop_window window;
    int found = desktop_find(hWnd, &window);
    if (lpdwProcessId != NULL)
        *lpdwProcessId = found ? (DWORD)window.pid : 0;
    return found ? (DWORD)window.pid : 0;
}

static int copy_text(HWND hWnd, int title, WCHAR *buffer, int capacity)
{
    struct desktop_window window;
    if (capacity <= 0)
        return 0;
    buffer[0] = 0;
    if (!desktop_find(hWnd, &window))
        return 0;
    return (int)utf8_to_utf16(title ? window.title : window.class_name, buffer, (size_t)capacity);
}

WINAPI_EXPORT int GetClassNameW(HWND hWnd, WCHAR *lpClassName, int nMaxCount)
{
    return copy_text(hWnd, 0, lpClassName, nMaxCount);
}

WINAPI_EXPORT int GetWindowTextW(HWND hWnd, WCHAR *lpString, int nMaxCount)
{
    return copy_text(hWnd, 1, lpString, nMaxCount);
}

WINAPI_EXPORT int GetWindowTextLengthW(HWND hWnd)
{
    WCHAR title[512];
    return copy_text(hWnd, 1, title, 512);
}

/* The foreground window has no child windows. */
WINAPI_EXPORT BOOL EnumChildWindows(HWND hWndParent, WNDENUMPROC lpEnumFunc, intptr_t lParam)
{
    (void)hWndParent; (void)lpEnumFunc; (void)lParam;
    return FALSE;
}

WINAPI_EXPORT BOOL GetWindowInfo(HWND hwnd, WINDOWINFO *pwi)
{
    struct desktop_window window;
    if (!desktop_find(hwnd, &window))
        return FALSE;
    memset((char *)pwi + sizeof pwi->cbSize, 0, sizeof *pwi - sizeof pwi->cbSize);
    pwi->rcWindow = window.rect;
    pwi->rcClient = window.rect;
    pwi->dwStyle = WS_POPUP | WS_VISIBLE;
    pwi->dwWindowStatus = WS_ACTIVECAPTION;
    return TRUE;
}

WINAPI_EXPORT BOOL SetWindowPos(HWND hWnd, HWND hWndInsertAfter, int X, int Y, int cx, int cy, UINT uFlags)
{
    (void)hWnd; (void)hWndInsertAfter; (void)X; (void)Y; (void)cx; (void)cy; (void)uFlags;
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return FALSE;
}

/* No GDI device contexts here. */
WINAPI_EXPORT HDC GetDC(HWND hWnd)
{
    (void)hWnd;
    return NULL;
}

WINAPI_EXPORT int ReleaseDC(HWND hWnd, HDC hDC)
{
    (void)hWnd; (void)hDC;
    return 0;
}

WINAPI_EXPORT BOOL UpdateLayeredWindow(HWND hWnd, HDC hdcDst, void *pptDst, void *psize, HDC hdcSrc, void *pptSrc, DWORD crKey, void *pblend, DWORD dwFlags)
{
    (void)hWnd; (void)hdcDst; (void)pptDst; (void)psize; (void)hdcSrc; (void)pptSrc; (void)crKey; (void)pblend; (void)dwFlags;
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return FALSE;
}

WINAPI_EXPORT intptr_t SendMessageA(HWND hWnd, UINT Msg, uintptr_t wParam, intptr_t lParam)
{
    (void)hWnd; (void)Msg; (void)wParam; (void)lParam;
    return 0;
}

WINAPI_EXPORT void *GetSystemMenu(HWND hWnd, BOOL bRevert)
{
    (void)hWnd; (void)bRevert;
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return NULL;
}

WINAPI_EXPORT BOOL AppendMenuA(void *hMenu, UINT uFlags, uintptr_t uIDNewItem, const char *lpNewItem)
{
    (void)hMenu; (void)uFlags; (void)uIDNewItem; (void)lpNewItem;
    errno = ERROR_INVALID_MENU_HANDLE;
    return FALSE;
}

/* Button texts of message boxes, in English. */
WINAPI_EXPORT const WCHAR *MB_GetString(UINT wBtn)
{
    static const char *const texts[] = { "OK", "Cancel", "&Abort", "&Retry", "&Ignore", "&Yes", "&No", "&Close", "Help", "&Try Again", "&Continue" };
    static WCHAR strings[sizeof texts / sizeof texts[0]][16];
    if (wBtn >= sizeof texts / sizeof texts[0])
        return NULL;
    if (strings[wBtn][0] == 0)
        utf8_to_utf16(texts[wBtn], strings[wBtn], 16);
    return strings[wBtn];
}

WINAPI_EXPORT void *CreateIconFromResourceEx(const uint8_t *presbits, DWORD dwResSize, BOOL fIcon, DWORD dwVer, int cxDesired, int cyDesired, UINT Flags)
{
    (void)presbits; (void)dwResSize; (void)fIcon; (void)dwVer; (void)cxDesired; (void)cyDesired; (void)Flags;
    errno = ERROR_NOT_SUPPORTED;
    return NULL;
}

WINAPI_EXPORT HANDLE LoadImageW(void *hInst, const WCHAR *name, UINT type, int cx, int cy, UINT fuLoad)
{
    (void)hInst; (void)name; (void)type; (void)cx; (void)cy; (void)fuLoad;
    errno = ERROR_NOT_SUPPORTED;
    return NULL;
}

WINAPI_EXPORT BOOL DestroyIcon(void *hIcon)
{
    (void)hIcon;
    errno = ERROR_INVALID_HANDLE;
    return FALSE;
}

/* Raw input: the registration is taken, and no device is there to send anything. */
#define RAW_INPUT_ERROR ((UINT)-1)

typedef struct {
    uint16_t usUsagePage;
    uint16_t usUsage;
    DWORD dwFlags;
    HWND hwndTarget;
} RAWINPUTDEVICE;

typedef struct {
    HANDLE hDevice;
    DWORD dwType;
} RAWINPUTDEVICELIST;

WINAPI_EXPORT BOOL RegisterRawInputDevices(const RAWINPUTDEVICE *pRawInputDevices, UINT uiNumDevices, UINT cbSize)
{
    if (pRawInputDevices == NULL || uiNumDevices == 0 || cbSize != sizeof(RAWINPUTDEVICE)) {
        errno = ERROR_INVALID_PARAMETER;
        return FALSE;
    }
    return TRUE;
}

WINAPI_EXPORT UINT GetRawInputDeviceList(RAWINPUTDEVICELIST *pRawInputDeviceList, UINT *puiNumDevices, UINT cbSize)
{
    if (puiNumDevices == NULL || cbSize != sizeof(RAWINPUTDEVICELIST)) {
        errno = ERROR_INVALID_PARAMETER;
        return RAW_INPUT_ERROR;
    }
    if (pRawInputDeviceList == NULL)
        *puiNumDevices = 0;
    return 0;
}

WINAPI_EXPORT UINT GetRawInputDeviceInfoW(HANDLE hDevice, UINT uiCommand, void *pData, UINT *pcbSize)
{
    (void)hDevice; (void)uiCommand; (void)pData; (void)pcbSize;
    errno = ERROR_INVALID_HANDLE;
    return RAW_INPUT_ERROR;
}

WINAPI_EXPORT UINT GetRawInputData(HANDLE hRawInput, UINT uiCommand, void *pData, UINT *pcbSize, UINT cbSizeHeader)
{
    (void)hRawInput; (void)uiCommand; (void)pData; (void)pcbSize; (void)cbSizeHeader;
    errno = ERROR_INVALID_HANDLE;
    return RAW_INPUT_ERROR;
}

/* Device notifications: taken, and none will come. */
static char device_notification;

WINAPI_EXPORT HANDLE RegisterDeviceNotificationW(HANDLE hRecipient, void *NotificationFilter, DWORD Flags)
{
    (void)Flags;
    if (hRecipient == NULL || NotificationFilter == NULL) {
        errno = ERROR_INVALID_PARAMETER;
        return NULL;
    }
    return &device_notification;
}

WINAPI_EXPORT BOOL UnregisterDeviceNotification(HANDLE Handle)
{
    if (Handle != &device_notification) {
        errno = ERROR_INVALID_HANDLE;
        return FALSE;
    }
    return TRUE;
}
