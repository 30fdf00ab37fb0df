/*
 * Stand-in for gdi32.dll (device contexts, GDI objects, display driver statistics) on Linux.
 * There are no GDI device contexts. A bitmap handle made by Mono's Bitmap.GetHbitmap is a
 * libgdiplus image, so DeleteObject disposes it there.
 * The display driver statistics (D3DKMT) describe one adapter with one memory segment and one
 * engine; their figures are the GPU memory and GPU time of the desktop file (winstub.c), the
 * process figures belonging to the process that owns the foreground window.
 */
#include "winstub.h"

#include <dlfcn.h>
#include <string.h>

WINAPI_EXPORT HDC CreateCompatibleDC(HDC hdc)
{
    (void)hdc;
    errno = ERROR_NOT_SUPPORTED;
    return NULL;
}

WINAPI_EXPORT BOOL DeleteDC(HDC hdc)
{
    (void)hdc;
    return FALSE;
}

WINAPI_EXPORT void *SelectObject(HDC hdc, void *h)
{
    (void)hdc; (void)h;
    return NULL;
}

WINAPI_EXPORT BOOL DeleteObject(void *ho)
{
    int (*dispose_image)(void *);
    void *gdiplus;
    int status = -1;

    if (ho == NULL)
        return FALSE;
    gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY | RTLD_NOLOAD);
    if (gdiplus == NULL)
        return FALSE;
    *(void **)&dispose_image = dlsym(gdiplus, "GdipDisposeImage");
    if (dispose_image != NULL)
        status = dispose_image(ho);
    dlclose(gdiplus);
    return status == 0;
}

#define ADAPTER_HANDLE 1u

typedef struct { DWORD LowPart; LONG HighPart; } LUID;

static const LUID adapter_luid = { 1, 0 };

typedef struct {
    WCHAR DeviceName[32];
    UINT hAdapter;
    LUID AdapterLuid;
    UINT VidPnSourceId;
} D3DKMT_OPENADAPTERFROMGDIDISPLAYNAME;

typedef struct { UINT hAdapter; } D3DKMT_CLOSEADAPTER;

enum {
    D3DKMT_QUERYSTATISTICS_ADAPTER = 0,
    D3DKMT_QUERYSTATISTICS_SEGMENT = 3,
    D3DKMT_QUERYSTATISTICS_PROCESS_SEGMENT = 4,
    D3DKMT_QUERYSTATISTICS_NODE = 5,
    D3DKMT_QUERYSTATISTICS_PROCESS_NODE = 6
};

typedef struct {
    UINT Type;
    LUID AdapterLuid;
    HANDLE hProcess;
    union {
        struct { uint32_t NbSegments, NodeCount; } AdapterInformation;
        struct { uint64_t CommitLimit, BytesCommitted; } SegmentInformation;
        struct { uint64_t BytesCommitted; } ProcessSegmentInformation;
        struct { int64_t RunningTime; } NodeGlobalInformation;
        struct { int64_t RunningTime; } ProcessNodeInformation;
        uint8_t Padding[776];
    } QueryResult;
    union { UINT SegmentId; UINT NodeId; } Query;
} D3DKMT_QUERYSTATISTICS;

_Static_assert(sizeof(void *) != 8 || sizeof(D3DKMT_QUERYSTATISTICS) == 0x328, "D3DKMT_QUERYSTATISTICS size");

WINAPI_EXPORT NTSTATUS D3DKMTOpenAdapterFromGdiDisplayName(D3DKMT_OPENADAPTERFROMGDIDISPLAYNAME *pData)
{
    if (pData == NULL)
        return STATUS_INVALID_PARAMETER;
    pData->hAdapter = ADAPTER_HANDLE;
    pData->AdapterLuid = adapter_luid;
    pData->VidPnSourceId = 0;
    return STATUS_SUCCESS;
}

WINAPI_EXPORT NTSTATUS D3DKMTCloseAdapter(const D3DKMT_CLOSEADAPTER *pData)
{
    return pData != NULL && pData->hAdapter == ADAPTER_HANDLE ? STATUS_SUCCESS : STATUS_INVALID_PARAMETER;
}

WINAPI_EXPORT NTSTATUS D3DKMTQueryStatistics(D3DKMT_QUERYSTATISTICS *pData)
{
    struct desktop_window window;
    int process_owns_window = 0;

    if (pData == NULL || pData->AdapterLuid.LowPart != adapter_luid.LowPart || pData->AdapterLuid.HighPart != adapter_luid.HighPart)
        return STATUS_INVALID_PARAMETER;
    if (pData->Type == D3DKMT_QUERYSTATISTICS_PROCESS_SEGMENT || pData->Type == D3DKMT_QUERYSTATISTICS_PROCESS_NODE) {
        pid_t pid = handle_process_id(pData->hProcess);
        if (pid < 0)
            return STATUS_INVALID_HANDLE;
        process_owns_window = desktop_read(&window) && window.pid == pid;
    } else {
        desktop_read(&window);
    }
    if (pData->Type != D3DKMT_QUERYSTATISTICS_ADAPTER && pData->Query.SegmentId != 0)
        return STATUS_INVALID_PARAMETER;

    memset(&pData->QueryResult, 0, sizeof pData->QueryResult);
    switch (pData->Type) {
    case D3DKMT_QUERYSTATISTICS_ADAPTER:
        pData->QueryResult.AdapterInformation.NbSegments = 1;
        pData->QueryResult.AdapterInformation.NodeCount = 1;
        return STATUS_SUCCESS;
    case D3DKMT_QUERYSTATISTICS_SEGMENT:
        pData->QueryResult.SegmentInformation.CommitLimit = window.gpu_memory_total;
        pData->QueryResult.SegmentInformation.BytesCommitted = window.gpu_memory_total;
        return STATUS_SUCCESS;
    case D3DKMT_QUERYSTATISTICS_PROCESS_SEGMENT:
        pData->QueryResult.ProcessSegmentInformation.BytesCommitted = process_owns_window ? window.gpu_memory_process : 0;
        return STATUS_SUCCESS;
    case D3DKMT_QUERYSTATISTICS_NODE:
        pData->QueryResult.NodeGlobalInformation.RunningTime = (int64_t)window.gpu_time_total;
        return STATUS_SUCCESS;
    case D3DKMT_QUERYSTATISTICS_PROCESS_NODE:
        pData->QueryResult.ProcessNodeInformation.RunningTime = process_owns_window ? (int64_t)window.gpu_time_process : 0;
        return STATUS_SUCCESS;
    default:
        return STATUS_INVALID_PARAMETER;
    }
}
