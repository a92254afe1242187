// Stand-in for TORREROMaster.exe -CreateProcessText: the running processes into <SDCardCHTSPath>\processText.txt.
using System;

namespace CHTSPrograms
{
    static partial class TORREROMaster
    {
        static int CreateProcessText()
        {
            return 0;
        }
    }
}
