// Stand-in for TORREROMaster.exe (VelriTro's scheduler engine, another program): -callbyCHTS (apply the settings),
// -CreateScheduleText (<SDCardCHTSPath>\scheduleText.txt), -CreateProcessText (<SDCardCHTSPath>\processText.txt).
using System;

namespace CHTSPrograms
{
    static partial class TORREROMaster
    {
        public static int Run(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "-CreateScheduleText":
                    return CreateScheduleText();
                case "-CreateProcessText":
                    return CreateProcessText();
                default:
                    return 0;
            }
        }

        static int CreateScheduleText()
        {
            return 0;
        }
    }
}
