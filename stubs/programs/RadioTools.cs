// Stand-in for the radio tools jmlcomm2.exe and VJVolubilis.exe (switch Bluetooth, data and WLAN on or off).
// Nothing here has these radios, and no code of the project reads a radio state back, so the stand-in records the state
// that its argument asks for in HKCU\Software\CHTSPrograms\Radio: "Bluetooth" = on | off | discoverable, "Data" = on | off,
// "Wifi" = on | off, and under the tool's name (jmlcomm2 / VJVolubilis) the last argument it was given.
// jmlcomm2.exe    -bt:on | -bt:discoverable | -bt:off, -data:on | -data:off, -wifi:on | -wifi:off
// VJVolubilis.exe -blueon | -bluediscoveron | -blueoff | -bluediscoveroff, -gprson | -gprsoff, -wifion | -wifioff
using System;
using System.IO;
using Microsoft.Win32;

namespace CHTSPrograms
{
    static class RadioTools
    {
        static readonly string[,] arguments = {
            { "-bt:on", "Bluetooth", "on" }, { "-bt:discoverable", "Bluetooth", "discoverable" }, { "-bt:off", "Bluetooth", "off" },
            { "-data:on", "Data", "on" }, { "-data:off", "Data", "off" }, { "-wifi:on", "Wifi", "on" }, { "-wifi:off", "Wifi", "off" },
            { "-blueon", "Bluetooth", "on" }, { "-bluediscoveron", "Bluetooth", "discoverable" }, { "-blueoff", "Bluetooth", "off" },
            { "-bluediscoveroff", "Bluetooth", "off" }, { "-gprson", "Data", "on" }, { "-gprsoff", "Data", "off" },
            { "-wifion", "Wifi", "on" }, { "-wifioff", "Wifi", "off" } };

        public static int Run(string[] args)
        {
            string tool = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName).TrimStart('\\');
            int result = 1;
            using (RegistryKey radio = Registry.CurrentUser.CreateSubKey(@"Software\CHTSPrograms\Radio"))
            {
                foreach (string arg in args)
                {
                    radio.SetValue(tool, arg);
                    for (int i = 0; i < arguments.GetLength(0); i++)
                    {
                        if (string.Equals(arguments[i, 0], arg, StringComparison.OrdinalIgnoreCase))
                        {
                            radio.SetValue(arguments[i, 1], arguments[i, 2]);
                            result = 0;
                        }
                    }
                }
            }
            if (result != 0)
                Console.Error.WriteLine(tool + ": unknown argument(s): " + string.Join(" ", args));
            return result;
        }
    }
}
