/*
 * Stand-in for ntdll.dll (system information) on Linux: the system handle table lists the open
 * descriptors in /proc/PID/fd of each process this user may read; a handle's value is the
 * descriptor number.
 */
#include "winstub.h"

#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SystemExtendedHandleInformation 64

/* SYSTEM_HANDLE_INFORMATION_EX: NumberOfHandles entries follow the header. */
typedef struct {
    uintptr_t NumberOfHandles;
    uintptr_t Reserved;
} SYSTEM_HANDLE_INFORMATION_EX;

typedef struct {
    void *Object;
    uintptr_t UniqueProcessId;
    uintptr_t HandleValue;
    uint32_t GrantedAccess;
    uint16_t CreatorBackTraceIndex;
    uint16_t ObjectTypeIndex;
    uint32_t HandleAttributes;
    uint32_t Reserved;
} SYSTEM_HANDLE_TABLE_ENTRY_INFO_EX;

WINAPI_EXPORT NTSTATUS NtQuerySystemInformation(int SystemInformationClass, void *SystemInformation, uint32_t SystemInformationLength, uint32_t *ReturnLength)
{
    SYSTEM_HANDLE_INFORMATION_EX *handles = SystemInformation;
    SYSTEM_HANDLE_TABLE_ENTRY_INFO_EX *entries = (void *)(handles + 1);
    size_t capacity = SystemInformationLength < sizeof *handles ? 0 : (SystemInformationLength - sizeof *handles) / sizeof *entries;
    size_t count = 0;
    DIR *processes, *descriptors;
    struct dirent *process, *descriptor;
    char path[32];

    if (SystemInformationClass != SystemExtendedHandleInformation)
        return STATUS_INVALID_INFO_CLASS;
    processes = opendir("/proc");
    while ((process = readdir(processes)) != NULL) {
        pid_t pid = (pid_t)strtol(process->d_name, NULL, 10);
        snprintf(path, sizeof path, "/proc/%d/fd", (int)pid);
        /* Not a process, or one of another user, or gone. */
        if (pid <= 0 || (descriptors = opendir(path)) == NULL)
            continue;
        while ((descriptor = readdir(descriptors)) != NULL) {
            if (descriptor->d_name[0] == '.')
                continue;
            if (count < capacity) {
                memset(&entries[count], 0, sizeof *entries);
                entries[count].UniqueProcessId = (uintptr_t)pid;
                entries[count].HandleValue = strtoul(descriptor->d_name, NULL, 10);
            }
            count++;
        }
        closedir(descriptors);
    }
    closedir(processes);
    if (ReturnLength != NULL)
        *ReturnLength = sizeof *handles + count * sizeof *entries;
    if (SystemInformationLength < sizeof *handles || count > capacity)
        return STATUS_INFO_LENGTH_MISMATCH;
    handles->NumberOfHandles = count;
    handles->Reserved = 0;
    return STATUS_SUCCESS;
}
