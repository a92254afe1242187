// Stand-in for TORREROMaster.exe (VelriTro's scheduler engine, another program): -callbyCHTS (apply the settings),
// -CreateScheduleText (<SDCardCHTSPath>\scheduleText.txt), -CreateProcessText (<SDCardCHTSPath>\processText.txt).
// It works from what VelriTro leaves in HKCU\Software\VelriTro (LoadCHTSSettingsMain / WriteAttributeToReg):
// Child\Child<P>ScheduleOnOff (mirrored to Main\Main<P>) switches a profile's schedule on, <P>\<P>OnOff<Day> = 1 the
// day (Monday..Sunday = 01..07), <P>\<P>StartTimeItem0<d> / <P>EndTimeItem0<d> = "HHmm" its times.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace CHTSPrograms
{
    static partial class TORREROMaster
    {
        // profile keys and the names VelriTro's Settings\SettingsTextProfileName<name> values use
        static readonly string[] Profiles = { "SAVEMYDAY", "GOODNITE", "SPARETIME", "WORK4ME", "WAKEMEUP", "GOODMORNING", "AFTERNOON", "BONAPETIT", "GOODEVENING", "ONTHEROAD", "LETSGETLOUD", "ENJOYTHESILENCE", "NODATA", "SPECIAL1", "SPECIAL2", "SPECIAL3", "SPECIAL4", "SPECIAL5", "SPECIAL6", "SPECIAL7", "SPECIAL8", "SPECIAL9" };
        static readonly string[] Names = { "SaveMyDay", "GoodNite", "SpareTime", "Work4Me", "WakeMeUp", "GoodMorning", "AfterNoon", "BonApetit", "GoodEvening", "OnTheRoad", "LetsGetLoud", "EnjoyTheSilence", "NoData", "Special1", "Special2", "Special3", "Special4", "Special5", "Special6", "Special7", "Special8", "Special9" };
        static readonly string[] Days = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };

        public static int Run(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "-CreateScheduleText":
                    return CreateScheduleText();
                case "-CreateProcessText":
                    return CreateProcessText();
                case "-callbyCHTS":
                    return CallByCHTS();
                default:
                    return 0;
            }
        }

        // The settings were applied: show the current mode's icons (the names VelriTro's Load uses) and the time of
        // the next scheduled switch (automatic and semi-automatic mode only; "--:--" as VelriTro writes for manual).
        static int CallByCHTS()
        {
            int mode;
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro"))
                mode = (int)k.GetValue("CurrentMode", 0);
            string icon = mode == 2 ? "automatic" : mode == 1 ? "semiautomatic" : "manually";
            List<KeyValuePair<DateTime, string>> next = NextSwitches();
            using (RegistryKey m = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila"))
            {
                m.SetValue("CHTI.CHTS.ModeIcon", @"\windows\chtsmode_" + icon + ".png");
                m.SetValue("CHTI.CHTS.ModeQuicklinkIcon", @"\windows\chtsmodequicklink_" + icon + ".png");
                m.SetValue("CHTI.CHTS.NextProfileSwitchTime", mode > 0 && next.Count > 0 ? next[0].Key.ToString("HH:mm") : "--:--");
            }
            return 0;
        }

        // One line a switch, the next 7 from now: "<Name> <ddd dd.MM.> <HH:mm>/<start> - <end>", the form that
        // VelriTro's OnClickShowNextSchedules reads (profile name up to the first blank, after '/' the second line).
        static int CreateScheduleText()
        {
            string path;
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro"))
                path = (string)k.GetValue("SDCardCHTSPath", "");
            List<KeyValuePair<DateTime, string>> next = NextSwitches();
            using (StreamWriter w = new StreamWriter(path + @"\scheduleText.txt", false, new System.Text.UTF8Encoding(false)))
                for (int i = 0; i < next.Count && i < 7; i++)
                    w.WriteLine(next[i].Value);
            return 0;
        }

        // the starts of the scheduled profiles within the coming week, earliest first
        static List<KeyValuePair<DateTime, string>> NextSwitches()
        {
            List<KeyValuePair<DateTime, string>> next = new List<KeyValuePair<DateTime, string>>();
            DateTime now = DateTime.Now;
            using (RegistryKey child = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\Child"))
            using (RegistryKey main = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\Main"))
                for (int p = 0; p < Profiles.Length; p++)
                {
                    string P = Profiles[p];
                    if (Convert.ToInt32(child.GetValue("Child" + P + "ScheduleOnOff", main.GetValue("Main" + P, 0))) != 1)
                        continue;
                    using (RegistryKey prof = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\" + P))
                        for (int ahead = 0; ahead <= 7; ahead++)
                        {
                            DateTime day = now.Date.AddDays(ahead);
                            int d = ((int)day.DayOfWeek + 6) % 7; // Monday = 0
                            string nr = (d + 1).ToString("00");
                            if (Convert.ToInt32(prof.GetValue(P + "OnOff" + Days[d], 0)) != 1)
                                continue;
                            string start = Convert.ToString(prof.GetValue(P + "StartTimeItem" + nr, "0000")).PadLeft(4, '0');
                            string end = Convert.ToString(prof.GetValue(P + "EndTimeItem" + nr, "0000")).PadLeft(4, '0');
                            DateTime at = day.AddHours(int.Parse(start.Substring(0, 2))).AddMinutes(int.Parse(start.Substring(2, 2)));
                            if (at <= now || at > now.AddDays(7))
                                continue;
                            next.Add(new KeyValuePair<DateTime, string>(at, Names[p] + " " + at.ToString("ddd dd.MM. HH:mm") + "/"
                                + start.Insert(2, ":") + " - " + end.Insert(2, ":")));
                        }
                }
            next.Sort((a, b) => a.Key.CompareTo(b.Key));
            return next;
        }
    }
}
