/*
 * Stand-in for hid.dll (HID devices and their reports) on Linux: there are no raw input
 * devices, so no device or report data ever reaches these functions.
 */
#include "winstub.h"

#define HIDP_STATUS_INVALID_PREPARSED_DATA ((NTSTATUS)0xC0110001)

WINAPI_EXPORT uint8_t HidD_GetProductString(HANDLE HidDeviceObject, void *Buffer, uint32_t BufferLength)
{
    (void)HidDeviceObject; (void)Buffer; (void)BufferLength;
    errno = ERROR_INVALID_HANDLE;
    return 0;
}

WINAPI_EXPORT NTSTATUS HidP_GetCaps(void *PreparsedData, void *Capabilities)
{
    (void)PreparsedData; (void)Capabilities;
    return HIDP_STATUS_INVALID_PREPARSED_DATA;
}

WINAPI_EXPORT NTSTATUS HidP_GetButtonCaps(int ReportType, void *ButtonCaps, uint16_t *ButtonCapsLength, void *PreparsedData)
{
    (void)ReportType; (void)ButtonCaps; (void)PreparsedData;
    *ButtonCapsLength = 0;
    return HIDP_STATUS_INVALID_PREPARSED_DATA;
}

WINAPI_EXPORT NTSTATUS HidP_GetValueCaps(int ReportType, void *ValueCaps, uint16_t *ValueCapsLength, void *PreparsedData)
{
    (void)ReportType; (void)ValueCaps; (void)PreparsedData;
    *ValueCapsLength = 0;
    return HIDP_STATUS_INVALID_PREPARSED_DATA;
}

WINAPI_EXPORT NTSTATUS HidP_GetUsages(int ReportType, uint16_t UsagePage, uint16_t LinkCollection, uint16_t *UsageList, uint32_t *UsageLength, void *PreparsedData, void *Report, uint32_t ReportLength)
{
    (void)ReportType; (void)UsagePage; (void)LinkCollection; (void)UsageList; (void)PreparsedData; (void)Report; (void)ReportLength;
    *UsageLength = 0;
    return HIDP_STATUS_INVALID_PREPARSED_DATA;
}

WINAPI_EXPORT NTSTATUS HidP_GetUsageValue(int ReportType, uint16_t UsagePage, uint16_t LinkCollection, uint16_t Usage, uint32_t *UsageValue, void *PreparsedData, void *Report, uint32_t ReportLength)
{
    (void)ReportType; (void)UsagePage; (void)LinkCollection; (void)Usage; (void)PreparsedData; (void)Report; (void)ReportLength;
    *UsageValue = 0;
    return HIDP_STATUS_INVALID_PREPARSED_DATA;
}
