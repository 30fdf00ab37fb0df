/*
 * Shared part of the native stand-ins of Windows DLLs (see README.md, "Stand-ins"):
 * Windows types, error codes, handle values and the desktop file (winstub.c).
 * Only the functions marked WINAPI_EXPORT leave a library; Mono sets Marshal.GetLastWin32Error
 * from errno, so the stand-ins put their Windows error codes there.
 */
#ifndef WINSTUB_H
#define WINSTUB_H

#include <errno.h>
#include <stddef.h>
#include <stdint.h>
#include <sys/types.h>

#define WINAPI_EXPORT __attribute__((visibility("default")))

typedef int32_t BOOL;
typedef uint32_t DWORD;
typedef uint32_t UINT;
typedef int32_t LONG;
typedef int32_t HRESULT;
typedef int32_t NTSTATUS;
typedef uint16_t WCHAR;
typedef void *HANDLE;
typedef void *HWND;
typedef void *HDC;
typedef void *HMODULE;

#define TRUE 1
#define FALSE 0

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BAD_EXE_FORMAT 193
#define ERROR_RESOURCE_TYPE_NOT_FOUND 1813
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define ERROR_INVALID_MENU_HANDLE 1401

#define S_OK 0
#define E_FAIL ((HRESULT)0x80004005)
#define E_INVALIDARG ((HRESULT)0x80070057)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)

#define STATUS_SUCCESS ((NTSTATUS)0x00000000)
#define STATUS_INVALID_INFO_CLASS ((NTSTATUS)0xC0000003)
#define STATUS_INFO_LENGTH_MISMATCH ((NTSTATUS)0xC0000004)
#define STATUS_INVALID_HANDLE ((NTSTATUS)0xC0000008)
#define STATUS_INVALID_PARAMETER ((NTSTATUS)0xC000000D)

typedef struct { int32_t left, top, right, bottom; } RECT;

/* A process handle is the process id with a tag bit; (HANDLE)-1 is the current process. */
#define PROCESS_HANDLE_TAG 0x40000000u
static inline HANDLE process_handle(pid_t pid) { return (HANDLE)(uintptr_t)(PROCESS_HANDLE_TAG | (uint32_t)pid); }
pid_t handle_process_id(HANDLE handle); /* -1 when the handle is no process handle */
/* A file handle is a descriptor of this process with a tag bit (kernel32's duplicated handles). */
#define FILE_HANDLE_TAG 0x10000000u

/* The desktop: the window in the foreground, as the file named by GTT_DESKTOP_FILE says. */
#define DESKTOP_FILE_VARIABLE "GTT_DESKTOP_FILE"
#define DESKTOP_WINDOW_HANDLE ((HWND)(uintptr_t)0x00010010)
#define WINDOW_HANDLE_TAG 0x20000000u

struct desktop_window {
    pid_t pid;
    char class_name[256];
    char title[512];
    RECT rect;
    uint64_t gpu_memory_total, gpu_memory_process;
    uint64_t gpu_time_total, gpu_time_process;
};

/* Reads the file anew on each call; 0 when there is no foreground window (no file, no pid, or
   the process is gone). */
int desktop_read(struct desktop_window *window);
HWND desktop_window_handle(const struct desktop_window *window);
/* The foreground window when handle names it, else 0 (errno ERROR_INVALID_WINDOW_HANDLE). */
int desktop_find(HWND handle, struct desktop_window *window);

int process_exists(pid_t pid);
/* UTF-8 to UTF-16; writes at most capacity units with the terminating null, returns the length. */
size_t utf8_to_utf16(const char *text, WCHAR *out, size_t capacity);
size_t utf16_length(const WCHAR *text);

#endif
