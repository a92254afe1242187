// Stand-ins for the other programs that VelriTro and WeldeLio start: the exe is copied under each program's name
// and does the work of the program it is started as.
using System;
using System.IO;

namespace CHTSPrograms
{
    static class Program
    {
        static int Main(string[] args)
        {
            switch (Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName).TrimStart('\\').ToLowerInvariant())
            {
                case "torreromaster":
                    return TORREROMaster.Run(args);
                case "jmlcomm2":
                case "vjvolubilis":
                    return RadioTools.Run(args);
                case "manila":
                    return Manila.Run(args);
                default:
                    Console.Error.WriteLine("started under an unknown name: " + AppDomain.CurrentDomain.FriendlyName);
                    return 1;
            }
        }
    }
}
