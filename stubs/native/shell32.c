/*
 * Stand-in for shell32.dll (paths of known folders) on Linux: the folders are those of the
 * home directory and the system, as Mono's Environment.GetFolderPath gives them; program files
 * are in /opt.
 */
#include "winstub.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

#define MAX_PATH 260
#define CSIDL_PERSONAL 5
#define CSIDL_APPDATA 26
#define CSIDL_LOCAL_APPDATA 28
#define CSIDL_COMMON_APPDATA 35
#define CSIDL_PROGRAM_FILES 38
#define CSIDL_PROFILE 40
#define CSIDL_PROGRAM_FILESX86 42
#define CSIDL_FOLDER_MASK 0x00FF

static const struct { GUID id; int csidl; } known_folders[] = {
    { { 0xFDD39AD0, 0x238F, 0x46AF, { 0xAD, 0xB4, 0x6C, 0x85, 0x48, 0x03, 0x69, 0xC7 } }, CSIDL_PERSONAL },
    { { 0x3EB685DB, 0x65F9, 0x4CF6, { 0xA0, 0x3A, 0xE3, 0xEF, 0x65, 0x72, 0x9F, 0x3D } }, CSIDL_APPDATA },
    { { 0xF1B32785, 0x6FBA, 0x4FCF, { 0x9D, 0x55, 0x7B, 0x8E, 0x7F, 0x15, 0x70, 0x91 } }, CSIDL_LOCAL_APPDATA },
    { { 0x62AB5D82, 0xFDC1, 0x4DC3, { 0xA9, 0xDD, 0x07, 0x0D, 0x1D, 0x49, 0x5D, 0x97 } }, CSIDL_COMMON_APPDATA },
    { { 0x905E63B6, 0xC1BF, 0x494E, { 0xB2, 0x9C, 0x65, 0xB7, 0x32, 0xD3, 0xD2, 0x1A } }, CSIDL_PROGRAM_FILES },
    { { 0x5E6C858F, 0x0E22, 0x4760, { 0x9A, 0xFE, 0xEA, 0x33, 0x17, 0xB6, 0x71, 0x73 } }, CSIDL_PROFILE },
    { { 0x7C5A40EF, 0xA0FB, 0x4BFC, { 0x87, 0x4A, 0xC0, 0xF2, 0xE0, 0xB9, 0xFA, 0x8E } }, CSIDL_PROGRAM_FILESX86 },
};

/* Writes the folder's path (UTF-8) into path; 0 for a folder this host does not have. */
static int folder_path(int csidl, char *path, size_t size)
{
    const char *home = getenv("HOME"), *xdg;
    if (home == NULL)
        home = "";
    switch (csidl) {
    case CSIDL_PERSONAL:
    case CSIDL_PROFILE:
        snprintf(path, size, "%s", home);
        return 1;
    case CSIDL_APPDATA:
        if ((xdg = getenv("XDG_CONFIG_HOME")) != NULL && *xdg != '\0')
            snprintf(path, size, "%s", xdg);
        else
            snprintf(path, size, "%s/.config", home);
        return 1;
    case CSIDL_LOCAL_APPDATA:
        if ((xdg = getenv("XDG_DATA_HOME")) != NULL && *xdg != '\0')
            snprintf(path, size, "%s", xdg);
        else
            snprintf(path, size, "%s/.local/share", home);
        return 1;
    case CSIDL_COMMON_APPDATA:
        snprintf(path, size, "/usr/share");
        return 1;
    case CSIDL_PROGRAM_FILES:
    case CSIDL_PROGRAM_FILESX86:
        snprintf(path, size, "/opt");
        return 1;
    default:
        return 0;
    }
}

WINAPI_EXPORT HRESULT SHGetFolderPathW(HWND hwnd, int csidl, HANDLE hToken, DWORD dwFlags, WCHAR *pszPath)
{
    char path[1024];
    (void)hwnd; (void)hToken; (void)dwFlags;
    pszPath[0] = 0;
    if (!folder_path(csidl & CSIDL_FOLDER_MASK, path, sizeof path))
        return E_INVALIDARG;
    utf8_to_utf16(path, pszPath, MAX_PATH);
    return S_OK;
}

/* The path is allocated with malloc, which is what Marshal.FreeCoTaskMem frees under Mono. */
WINAPI_EXPORT HRESULT SHGetKnownFolderPath(const GUID *rfid, DWORD dwFlags, HANDLE hToken, WCHAR **ppszPath)
{
    char path[1024];
    size_t i;
    (void)dwFlags; (void)hToken;
    *ppszPath = NULL;
    for (i = 0; i < sizeof known_folders / sizeof known_folders[0]; i++) {
        if (memcmp(rfid, &known_folders[i].id, sizeof(GUID)) == 0 && folder_path(known_folders[i].csidl, path, sizeof path)) {
            size_t capacity = strlen(path) + 1;
            if ((*ppszPath = malloc(capacity * sizeof(WCHAR))) == NULL)
                return E_OUTOFMEMORY;
            utf8_to_utf16(path, *ppszPath, capacity);
            return S_OK;
        }
    }
    return E_INVALIDARG;
}
