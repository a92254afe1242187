// Stand-in for TORREROLoca.exe (WeldeLio's background locator): the -callbyLoco* calls.
using System;

namespace CHTSPrograms
{
    static class TORREROLoca
    {
        public static int Run(string[] args)
        {
            return 0;
        }
    }
}
