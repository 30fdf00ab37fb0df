/*
 * Stand-in for kernel32.dll (processes, packages, module resources, handles, files) on Linux.
 * Processes are the real ones in /proc; a process handle carries the process id (winstub.h).
 * A handle of another process is one of its descriptors (ntdll.c); its duplicate in this process
 * is a descriptor opened on /proc/PID/fd/N with O_PATH (it names the file without opening it, so
 * a pipe cannot block), carried by a file handle (winstub.h).
 * Processes have no store packages, there is no WOW64 file system redirection, no PE module can
 * be mapped (so there are no resources), and no device handles.
 */
#define _GNU_SOURCE
#include "winstub.h"

#include <fcntl.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define SYNCHRONIZE 0x00100000u
#define APPMODEL_ERROR_NO_PACKAGE 15700
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)
#define FILE_TYPE_UNKNOWN 0
#define FILE_TYPE_DISK 1
#define FILE_TYPE_CHAR 2
#define FILE_TYPE_PIPE 3

/* The descriptor of a file handle, -1 for other handles. */
static int handle_descriptor(HANDLE handle)
{
    uintptr_t value = (uintptr_t)handle;
    return (value & ~(uintptr_t)0x0FFFFFFF) == FILE_HANDLE_TAG ? (int)(value & 0x0FFFFFFF) : -1;
}

/*
 * No handle is given for SYNCHRONIZE access: the caller would wait on it through a
 * SafeWaitHandle, and Mono crashes waiting on a handle it did not make.
 */
WINAPI_EXPORT HANDLE OpenProcess(DWORD dwDesiredAccess, BOOL bInheritHandle, DWORD dwProcessId)
{
    (void)bInheritHandle;
    if (dwDesiredAccess & SYNCHRONIZE) {
        errno = ERROR_ACCESS_DENIED;
        return NULL;
    }
    if (!process_exists((pid_t)dwProcessId)) {
        errno = ERROR_INVALID_PARAMETER;
        return NULL;
    }
    return process_handle((pid_t)dwProcessId);
}

WINAPI_EXPORT HANDLE GetCurrentProcess(void)
{
    return (HANDLE)(intptr_t)-1;
}

WINAPI_EXPORT BOOL CloseHandle(HANDLE hObject)
{
    int descriptor = handle_descriptor(hObject);

    if (descriptor >= 0 ? close(descriptor) != 0 : hObject == INVALID_HANDLE_VALUE || handle_process_id(hObject) < 0) {
        errno = ERROR_INVALID_HANDLE;
        return FALSE;
    }
    return TRUE;
}

/* A 32-bit program (ELF class 1) runs as WOW64 does on 64-bit Windows. */
WINAPI_EXPORT BOOL IsWow64Process(HANDLE hProcess, BOOL *Wow64Process)
{
    pid_t pid = handle_process_id(hProcess);
    unsigned char ident[5] = { 0 };
    char path[32];
    FILE *file;

    if (pid < 0 || !process_exists(pid)) {
        errno = ERROR_INVALID_HANDLE;
        return FALSE;
    }
    snprintf(path, sizeof path, "/proc/%d/exe", (int)pid);
    if ((file = fopen(path, "rb")) != NULL) {
        if (fread(ident, 1, sizeof ident, file) != sizeof ident)
            ident[4] = 0;
        fclose(file);
    }
    *Wow64Process = memcmp(ident, "\177ELF", 4) == 0 && ident[4] == 1;
    return TRUE;
}

WINAPI_EXPORT LONG GetPackageFamilyName(HANDLE hProcess, UINT *packageFamilyNameLength, WCHAR *packageFamilyName)
{
    (void)hProcess; (void)packageFamilyNameLength; (void)packageFamilyName;
    return APPMODEL_ERROR_NO_PACKAGE;
}

WINAPI_EXPORT LONG GetPackageId(HANDLE hProcess, UINT *bufferLength, uint8_t *buffer)
{
    (void)hProcess; (void)bufferLength; (void)buffer;
    return APPMODEL_ERROR_NO_PACKAGE;
}

WINAPI_EXPORT BOOL Wow64DisableWow64FsRedirection(void **OldValue)
{
    *OldValue = NULL;
    return TRUE;
}

WINAPI_EXPORT BOOL Wow64RevertWow64FsRedirection(void *OlValue)
{
    (void)OlValue;
    return TRUE;
}

WINAPI_EXPORT HMODULE LoadLibraryExW(const WCHAR *lpLibFileName, HANDLE hFile, DWORD dwFlags)
{
    (void)lpLibFileName; (void)hFile; (void)dwFlags;
    errno = ERROR_BAD_EXE_FORMAT;
    return NULL;
}

WINAPI_EXPORT BOOL FreeLibrary(HMODULE hLibModule)
{
    (void)hLibModule;
    errno = ERROR_INVALID_HANDLE;
    return FALSE;
}

WINAPI_EXPORT BOOL EnumResourceNamesW(HMODULE hModule, const WCHAR *lpType, void *lpEnumFunc, intptr_t lParam)
{
    (void)hModule; (void)lpType; (void)lpEnumFunc; (void)lParam;
    errno = ERROR_RESOURCE_TYPE_NOT_FOUND;
    return FALSE;
}

WINAPI_EXPORT HANDLE FindResourceW(HMODULE hModule, const WCHAR *lpName, const WCHAR *lpType)
{
    (void)hModule; (void)lpName; (void)lpType;
    errno = ERROR_RESOURCE_TYPE_NOT_FOUND;
    return NULL;
}

WINAPI_EXPORT HANDLE LoadResource(HMODULE hModule, HANDLE hResInfo)
{
    (void)hModule; (void)hResInfo;
    errno = ERROR_INVALID_HANDLE;
    return NULL;
}

WINAPI_EXPORT void *LockResource(HANDLE hResData)
{
    (void)hResData;
    return NULL;
}

WINAPI_EXPORT DWORD SizeofResource(HMODULE hModule, HANDLE hResInfo)
{
    (void)hModule; (void)hResInfo;
    errno = ERROR_INVALID_HANDLE;
    return 0;
}

/* Only into this process, the one target the tracker asks for. */
WINAPI_EXPORT BOOL DuplicateHandle(HANDLE hSourceProcessHandle, HANDLE hSourceHandle, HANDLE hTargetProcessHandle, HANDLE *lpTargetHandle, DWORD dwDesiredAccess, BOOL bInheritHandle, DWORD dwOptions)
{
    pid_t pid = handle_process_id(hSourceProcessHandle);
    char path[48];
    int descriptor;

    (void)hTargetProcessHandle; (void)dwDesiredAccess; (void)bInheritHandle; (void)dwOptions;
    snprintf(path, sizeof path, "/proc/%d/fd/%lu", (int)pid, (unsigned long)(uintptr_t)hSourceHandle);
    if (pid < 0 || (descriptor = open(path, O_PATH | O_CLOEXEC)) < 0) {
        *lpTargetHandle = NULL;
        errno = ERROR_INVALID_HANDLE;
        return FALSE;
    }
    *lpTargetHandle = (HANDLE)(uintptr_t)(FILE_HANDLE_TAG | (uint32_t)descriptor);
    return TRUE;
}

/* Regular files and directories are on a disk. */
WINAPI_EXPORT DWORD GetFileType(HANDLE hFile)
{
    struct stat status;

    if (handle_descriptor(hFile) < 0 || fstat(handle_descriptor(hFile), &status) != 0) {
        errno = ERROR_INVALID_HANDLE;
        return FILE_TYPE_UNKNOWN;
    }
    if (S_ISREG(status.st_mode) || S_ISDIR(status.st_mode))
        return FILE_TYPE_DISK;
    if (S_ISCHR(status.st_mode))
        return FILE_TYPE_CHAR;
    return S_ISFIFO(status.st_mode) || S_ISSOCK(status.st_mode) ? FILE_TYPE_PIPE : FILE_TYPE_UNKNOWN;
}

/* \\?\ and the Linux path that the descriptor names (readlink of /proc/self/fd/N). */
WINAPI_EXPORT DWORD GetFinalPathNameByHandleW(HANDLE hFile, WCHAR *lpszFilePath, DWORD cchFilePath, DWORD dwFlags)
{
    char link[32], target[PATH_MAX + 4] = "\\\\?\\";
    WCHAR path[PATH_MAX + 4];
    ssize_t length;
    size_t count;

    (void)dwFlags;
    snprintf(link, sizeof link, "/proc/self/fd/%d", handle_descriptor(hFile));
    if (handle_descriptor(hFile) < 0 || (length = readlink(link, target + 4, PATH_MAX - 1)) < 0) {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    target[4 + length] = '\0';
    count = utf8_to_utf16(target, path, sizeof path / sizeof *path);
    /* Too small: the size needed, with the terminating null. */
    if (count >= cchFilePath)
        return (DWORD)count + 1;
    memcpy(lpszFilePath, path, (count + 1) * sizeof *path);
    return (DWORD)count;
}

/* Devices are opened by path; there are none. */
WINAPI_EXPORT HANDLE CreateFileW(const WCHAR *lpFileName, DWORD dwDesiredAccess, DWORD dwShareMode, void *lpSecurityAttributes, DWORD dwCreationDisposition, DWORD dwFlagsAndAttributes, HANDLE hTemplateFile)
{
    (void)lpFileName; (void)dwDesiredAccess; (void)dwShareMode; (void)lpSecurityAttributes; (void)dwCreationDisposition; (void)dwFlagsAndAttributes; (void)hTemplateFile;
    errno = ERROR_FILE_NOT_FOUND;
    return INVALID_HANDLE_VALUE;
}
