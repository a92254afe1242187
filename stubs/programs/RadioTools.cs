// Stand-in for the radio tools jmlcomm2.exe and VJVolubilis.exe (switch Bluetooth, data and WLAN on or off).
using System;

namespace CHTSPrograms
{
    static class RadioTools
    {
        public static int Run(string[] args)
        {
            return 0;
        }
    }
}
