using System;
using System.Runtime.InteropServices;

namespace elleLin
{
    // Summary:
    //     Asks Windows about the settings the controls paint with.
    public class Win32Proxy
    {
        [DllImport("user32.dll")]
        private static extern void SystemParametersInfo(UInt32 uiAction, UInt32 uiParam, ref UInt32 pvParam, UInt32 fWinIni);

        // Summary:
        //     True when font smoothing is on and its type is ClearType
        public bool IsClearTypeEnabled()
        {
            const UInt32 SPI_GETFONTSMOOTHING = 0x004A;
            const UInt32 SPI_GETFONTSMOOTHINGTYPE = 0x200a;
            const UInt32 FE_FONTSMOOTHINGCLEARTYPE = 0x0002;

            UInt32 state1 = 0;
            UInt32 state2 = 0;
            SystemParametersInfo(SPI_GETFONTSMOOTHING, 0, ref state1, 0);
            SystemParametersInfo(SPI_GETFONTSMOOTHINGTYPE, 0, ref state2, 0);

            return (state1 != 0) && (state2 == FE_FONTSMOOTHINGCLEARTYPE);
        }
    }
}
