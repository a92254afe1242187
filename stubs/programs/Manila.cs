// Stand-in for manila.exe (the HTC Sense shell): --switchtopage programs/programlist.page lets the user pick a program shortcut.
using System;

namespace CHTSPrograms
{
    static class Manila
    {
        public static int Run(string[] args)
        {
            return 0;
        }
    }
}
