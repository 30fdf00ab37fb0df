/*
 * Shared part of the native stand-ins of Windows DLLs: the desktop file, process handles and
 * UTF-16 text. Built into each library, not exported.
 *
 * The desktop file (named by GTT_DESKTOP_FILE) describes the window in the foreground, one
 * "key = value" a line, '#' starts a comment:
 *   pid = 4242                  process that owns the window (it must exist in /proc)
 *   class = UnityWndClass       window class
 *   title = Some Game           window title (UTF-8)
 *   rect = 0 0 1920 1080        window rectangle: left top right bottom
 *   gpu_memory = 8589934592 2147483648   video memory committed, bytes: adapter total, process
 *   gpu_time = 50000000 40000000         GPU running time, 100 ns ticks: adapter total, process
 */
#include "winstub.h"

#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

int process_exists(pid_t pid)
{
    char path[32];
    if (pid <= 0)
        return 0;
    snprintf(path, sizeof path, "/proc/%d", (int)pid);
    return access(path, F_OK) == 0;
}

pid_t handle_process_id(HANDLE handle)
{
    uintptr_t value = (uintptr_t)handle;
    if (handle == (HANDLE)(intptr_t)-1)
        return getpid();
    if ((value & ~(uintptr_t)0x3FFFFFFF) != PROCESS_HANDLE_TAG)
        return -1;
    return (pid_t)(value & 0x3FFFFFFF);
}

static char *trim(char *text)
{
    char *end;
    while (isspace((unsigned char)*text))
        text++;
    end = text + strlen(text);
    while (end > text && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return text;
}

int desktop_read(struct desktop_window *window)
{
    const char *file_name = getenv(DESKTOP_FILE_VARIABLE);
    char line[1024];
    FILE *file;

    memset(window, 0, sizeof *window);
    if (file_name == NULL || (file = fopen(file_name, "r")) == NULL)
        return 0;
    while (fgets(line, sizeof line, file) != NULL) {
        char *key = line, *value = strchr(line, '='), *comment = strchr(line, '#');
        if (comment != NULL)
            *comment = '\0';
        if (value == NULL || (comment != NULL && comment < value))
            continue;
        *value++ = '\0';
        key = trim(key);
        value = trim(value);
        if (strcmp(key, "pid") == 0)
            window->pid = (pid_t)strtol(value, NULL, 10);
        else if (strcmp(key, "class") == 0)
            snprintf(window->class_name, sizeof window->class_name, "%s", value);
        else if (strcmp(key, "title") == 0)
            snprintf(window->title, sizeof window->title, "%s", value);
        else if (strcmp(key, "rect") == 0)
            sscanf(value, "%d %d %d %d", &window->rect.left, &window->rect.top, &window->rect.right, &window->rect.bottom);
        else if (strcmp(key, "gpu_memory") == 0)
            sscanf(value, "%llu %llu", (unsigned long long *)&window->gpu_memory_total, (unsigned long long *)&window->gpu_memory_process);
        else if (strcmp(key, "gpu_time") == 0)
            sscanf(value, "%llu %llu", (unsigned long long *)&window->gpu_time_total, (unsigned long long *)&window->gpu_time_process);
    }
    fclose(file);
    /* A window does not outlive its process. */
    return process_exists(window->pid);
}

HWND desktop_window_handle(const struct desktop_window *window)
{
    return (HWND)(uintptr_t)(WINDOW_HANDLE_TAG | (uint32_t)window->pid);
}

int desktop_find(HWND handle, struct desktop_window *window)
{
    if (handle != NULL && desktop_read(window) && handle == desktop_window_handle(window))
        return 1;
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}

size_t utf8_to_utf16(const char *text, WCHAR *out, size_t capacity)
{
    const unsigned char *p = (const unsigned char *)text;
    size_t length = 0;

    if (capacity == 0)
        return 0;
    while (*p != '\0') {
        uint32_t code = *p++;
        int more = code >= 0xF0 ? 3 : code >= 0xE0 ? 2 : code >= 0xC0 ? 1 : 0;
        if (more > 0)
            code &= 0x3F >> more;
        for (; more > 0 && (*p & 0xC0) == 0x80; more--)
            code = (code << 6) | (*p++ & 0x3F);
        if (code >= 0x10000) {
            if (length + 2 >= capacity)
                break;
            code -= 0x10000;
            out[length++] = (WCHAR)(0xD800 | (code >> 10));
            out[length++] = (WCHAR)(0xDC00 | (code & 0x3FF));
        } else {
            if (length + 1 >= capacity)
                break;
            out[length++] = (WCHAR)code;
        }
    }
    out[length] = 0;
    return length;
}

size_t utf16_length(const WCHAR *text)
{
    size_t length = 0;
    while (text[length] != 0)
        length++;
    return length;
}
