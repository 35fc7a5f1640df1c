/*
 * Stand-in for Windows' user32.dll, which is a host API not found here. Built by the build
 * (Directory.Build.targets, projects with User32Stub) as libuser32.so beside the assemblies,
 * where Mono finds it for DllImport("user32.dll"). It answers the calls the program makes:
 * SystemParametersInfo (RevisedGradientButton, elleLin.Win32Proxy) reports no font smoothing,
 * GetWindowPlacement and SetWindowPlacement (dradaVan MainLoop) report failure and leave the
 * structure as it is, SendMessage (ccToDoViewTaskForm MyScroll) returns 0.
 */
#include <stdint.h>

void SystemParametersInfo(uint32_t uiAction, uint32_t uiParam, uint32_t *pvParam, uint32_t fWinIni)
{
    if (pvParam)
        *pvParam = 0;
}

int32_t GetWindowPlacement(void *hWnd, void *lpwndpl)
{
    return 0;
}

int32_t SetWindowPlacement(void *hWnd, const void *lpwndpl)
{
    return 0;
}

int32_t SendMessage(void *hWnd, int32_t msg, int32_t wParam, int32_t lParam)
{
    return 0;
}
