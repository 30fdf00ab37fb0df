/*
 * Stand-in for shlwapi.dll (indirect strings, paths) on Linux. Indirect strings ("@...") point
 * into Windows resource files, which this host cannot read; a path gets the separator it uses.
 */
#include "winstub.h"

#define MAX_PATH 260

WINAPI_EXPORT HRESULT SHLoadIndirectString(const WCHAR *pszSource, WCHAR *pszOutBuf, UINT cchOutBuf, void **ppvReserved)
{
    size_t length;
    (void)ppvReserved;
    if (pszSource == NULL || pszOutBuf == NULL || cchOutBuf == 0)
        return E_INVALIDARG;
    pszOutBuf[0] = 0;
    if (pszSource[0] == '@')
        return E_FAIL;
    /* Not indirect: the string itself. */
    length = utf16_length(pszSource);
    if (length >= cchOutBuf)
        length = cchOutBuf - 1;
    for (size_t i = 0; i < length; i++)
        pszOutBuf[i] = pszSource[i];
    pszOutBuf[length] = 0;
    return S_OK;
}

/*
 * Adds a separator to a path of MAX_PATH characters unless it ends with one; returns the end of
 * the path, or NULL when there is no room. A Linux path (starting with '/') gets '/'.
 */
WINAPI_EXPORT WCHAR *PathAddBackslashW(WCHAR *pszPath)
{
    size_t length = utf16_length(pszPath);
    if (length > 0 && (pszPath[length - 1] == '\\' || pszPath[length - 1] == '/'))
        return pszPath + length;
    if (length + 1 >= MAX_PATH)
        return NULL;
    pszPath[length] = pszPath[0] == '/' ? '/' : '\\';
    pszPath[length + 1] = 0;
    return pszPath + length + 1;
}
