/*
 * Stand-in for ntdll.dll (system information) on Linux: the system handle table has no
 * handles, so no process is seen holding files open.
 */
#include "winstub.h"

#define SystemExtendedHandleInformation 64

/* SYSTEM_HANDLE_INFORMATION_EX without entries. */
typedef struct {
    uintptr_t NumberOfHandles;
    uintptr_t Reserved;
} SYSTEM_HANDLE_INFORMATION_EX;

WINAPI_EXPORT NTSTATUS NtQuerySystemInformation(int SystemInformationClass, void *SystemInformation, uint32_t SystemInformationLength, uint32_t *ReturnLength)
{
    SYSTEM_HANDLE_INFORMATION_EX *handles = SystemInformation;

    if (SystemInformationClass != SystemExtendedHandleInformation)
        return STATUS_INVALID_INFO_CLASS;
    if (ReturnLength != NULL)
        *ReturnLength = sizeof *handles;
    if (SystemInformationLength < sizeof *handles)
        return STATUS_INFO_LENGTH_MISMATCH;
    handles->NumberOfHandles = 0;
    handles->Reserved = 0;
    return STATUS_SUCCESS;
}
