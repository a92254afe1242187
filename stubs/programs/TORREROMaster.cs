// Stand-in for TORREROMaster.exe (VelriTro's scheduler engine): -callbyCHTS, -CreateScheduleText, -CreateProcessText.
using System;

namespace CHTSPrograms
{
    static class TORREROMaster
    {
        public static int Run(string[] args)
        {
            return 0;
        }
    }
}
