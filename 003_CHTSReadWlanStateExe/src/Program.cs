using System;
using System.Runtime.InteropServices;
using OpenNETCF.Net.NetworkInformation;
using Microsoft.Win32;

namespace ZendeDex
{
    class Program
    {
        [DllImport("coredll.dll")]
        public extern static IntPtr SetCursor(IntPtr hCursor);

        [DllImport("coredll.dll")]
        private static extern bool PowerPolicyNotify(int dwMessage, int onOrOff);

        public static bool ppnworked = false;
        public static void Main(string[] args)
        {
            try
            {
                SubMain(args);
            }
            catch (Exception ex)
            {
                HandleUnhandledException(ex);
            }
        }

        static void SubMain(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);

            int wlanUpdatedResult = 0;

            // The call with 1 is undone with 0 at the end of SubMain and in
            // HandleUnhandledException, but only when this first call returned true. ppnworked is
            // static so the exception handler can see it.
            ppnworked = PowerPolicyNotify(3, 1); //keyboard
            try
            {
                // Passing IntPtr.Zero removes the cursor. An exception is ignored so that scanning
                // still runs.
                SetCursor(IntPtr.Zero);
            }
            catch
            {
            }

            #region some initialisations

            #region init
            string strappinstalldir;
            Microsoft.Win32.RegistryKey rkhtcmanila = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");
            Microsoft.Win32.RegistryKey rkweldelio = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WeldeLio");

            try
            {
                // get installdirectory from HKCU\software\VelriTro install dir and make it into filename
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
                // If InstallDir is missing the path becomes just "\\CHTSGPRS.exe" and Start
                // throws. The catch below then skips the wait and the read-back, so
                // int32WifiWasAlreadyOn stays 99 and wifi is never switched off later.
                strappinstalldir = (string)rk.GetValue("InstallDir");
                strappinstalldir += "\\CHTSGPRS.exe";
                rk.Close();

                // let VelriTro know that we just called him directly - to turn on wifi, and that he was NOT called as a switch
                // on recvcmd for wifi. so he doesnt have to bother us again immediately for another wifi-off or wifi-toggle
                rkhtcmanila.SetValue("CHTI.CHTL.IsLookingForWifi", 1);    // wifi on
                // This is reset to 0 before CHTSGPRS.exe starts so that the read-back below tells
                // whether it changed meanwhile.
                rkhtcmanila.SetValue("CHTI.CHTL.WifiWasAlreadyOn", 0);    // set to know somebody turns it on
                rkhtcmanila.Flush();
                System.Threading.Thread.Sleep(100);

                #region call VelriTro as wifi-on for 10sec via commandline - wait for 8 s
                // now call own app
                System.Diagnostics.Process proc = new System.Diagnostics.Process();

                System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo(strappinstalldir, "-directwifiturnon");
                proc.StartInfo = pi;
                proc.Start();
                // After 8 s this returns even if the process is still running. Dispose only
                // releases the handle and does not stop the process.
                proc.WaitForExit(8000);
                proc.Dispose();
                #endregion

                #region wait until hardwarefile in kernelhive shows wifistate to be on
                Microsoft.Win32.RegistryKey rk_hardware = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("System\\State\\Hardware");

                int iswitchvalue;
                iswitchvalue = (int)rk_hardware.GetValue("WiFi", 0);   //if the key WiFi does not exist - wifi is not supported and we need to timeout
                // This polls at most 7 times, 7 * 1522 ms, about 10.7 s. It stops early once the
                // value is 7 or at least 17. A missing WiFi value reads as 0 and so runs the full
                // count.
                for (int i = 0; (i < 7)
                        && (iswitchvalue != 7) && (iswitchvalue < 17); i++)   //instead of the max 10 sec timeout here - we only wait 7*1.5 since we already waited 8 sec. in switch app
                {
                    System.Threading.Thread.Sleep(1522);    //wait a bit more
                    iswitchvalue = (int)rk_hardware.GetValue("WiFi", 0);
                }

                try { rk_hardware.Close(); }
                catch { }
                #endregion

                #region create and read WiFi-Was-Already-on-variable
                // A missing value reads as 98. Only 0 causes the extra wait here and the wifi-off
                // call after scanning.
                int32WifiWasAlreadyOn = (int)rkhtcmanila.GetValue("CHTI.CHTL.WifiWasAlreadyOn", 98);
                if (int32WifiWasAlreadyOn == 0)
                {
                    System.Threading.Thread.Sleep(1433);    //wait anyhow - again in _L_WLANSTATE_EXE just after wifioff
                }
                #endregion

                rkhtcmanila.Close();
            }
            catch
            {
                try { rkhtcmanila.Close(); }
                catch { }
            }
            #endregion

            #endregion

            #region get nearby hotspots incl. TORRERO Fon and write them down
            try
            {
                #region check whether we are on "top" or wether we need to read in existing files
                bool bReadExisting = true;
                // With throwOnMissing true this throws when CurrentWlan is absent (or has
                // subkeys), which sets bReadExisting false. Either way the key is recreated empty
                // below, so only the three scans of this run fill it.
                try { rkweldelio.DeleteSubKey("CurrentWlan", true); }
                catch { bReadExisting = false; }

                rkweldelio.Flush();
                System.Threading.Thread.Sleep(67);
                #endregion

                #region write to file
                // The timestamp is taken at the start of each scan and refreshed after it. A new
                // entry therefore carries the time of the scan that first saw it.
                string s = DateTime.Now.ToString("yyyyMMdd;HHmmss");
                string strapname = "";
                string rkstr = "";

                // but only on "top"  - i.e. don't overwrite new old values
                Microsoft.Win32.RegistryKey rkentry = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\CurrentWlan");
                rkentry.Flush();
                System.Threading.Thread.Sleep(167);

                // make that 3 times !
                for (int scanNr = 0; scanNr < 3; scanNr++)
                {
                    foreach (INetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (nic is WirelessZeroConfigNetworkInterface)
                        {
                            foreach (AccessPoint ap in ((WirelessZeroConfigNetworkInterface)nic).NearbyAccessPoints)
                            {
                                // fill
                                strapname = ap.Name + ";;" + ap.PhysicalAddress.ToString();

                                // Each value is named "<AP name>;;<MAC>", so the same name with
                                // another MAC gets its own entry.
                                rkstr = (string)rkentry.GetValue(strapname, "nix");
                                // A missing value or one shorter than 6 characters is overwritten.
                                // Anything longer is appended to only when bReadExisting is true.
                                if ((rkstr == "nix") || (rkstr.Length < 6))
                                {
                                    // puh - write new
                                    try
                                    { rkentry.SetValue(strapname, s + "((" + scanNr.ToString() + "))" + ap.SignalStrength.Decibels.ToString()); }
                                    catch
                                    { }
                                }
                                else
                                // or expand - but only read-in existing files
                                {
                                    if (bReadExisting)
                                    {
                                        try
                                        {
                                            // A value grows one "((scanNr))dB" part per scan, e.g.
                                            // "<timestamp>((0))-65((1))-63((2))-64".
                                            rkstr = rkstr + "((" + scanNr.ToString() + "))" + ap.SignalStrength.Decibels.ToString();
                                            rkentry.SetValue(strapname, rkstr);
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }

                    // sleep in any case - so it measures start of another scan this time and not in second scan again - if it has to wait for more then 3 microseconds
                    rkentry.Flush();
                    // There are 3 scans, each followed by 2659 ms, so about 8 s of waiting plus
                    // the scan time.
                    System.Threading.Thread.Sleep(2659);

                    // and write again in timestamp
                    s = DateTime.Now.ToString("yyyyMMdd;HHmmss");
                }
                rkentry.Close();


                // result = 1, written to wlan.updated later

                try
                { wlanUpdatedResult = 1; /*ok*/}
                catch { }

                #endregion
            }
            catch
            {
                try
                { wlanUpdatedResult = 2; /*bad*/}
                catch { }
            }
            #endregion

            #region giving back wifistate to wifi-was-already-on-state
            // Reopened because the key was closed after the read-back or in its catch.
            rkhtcmanila = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");

            #region call CHTI/ 10sec wifi (or as before, 9(-0.5, because of savetime)=8.5sec wifi -wait for 10 sec
            try
            {
                // wifi was off before
                if (int32WifiWasAlreadyOn == 0)
                {
                    // get installdirectory from HKCU\software\VelriTro install dir and make it into filename
                    Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
                    strappinstalldir = (string)rk.GetValue("InstallDir");
                    strappinstalldir += "\\CHTSGPRS.exe";
                    rk.Close();

                    // let VelriTro know that we just called him directly, and that he was NOT called as a switch
                    // on recvcmd for wifi. so he doesnt have to bother us again immediately for another wifi-off or wifi-toggle
                    rkhtcmanila.SetValue("CHTI.CHTL.IsLookingForWifi", 1);

                    // now call own app
                    System.Diagnostics.Process proc = new System.Diagnostics.Process();

                    System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo(strappinstalldir, "-directwifiturnoff");
                    proc.StartInfo = pi;
                    proc.Start();
                    proc.WaitForExit(10000);
                    proc.Dispose();

                    // wifi off in 10sec - let VelriTro know he should go-on with the settings
                    rkhtcmanila.SetValue("CHTI.CHTL.IsLookingForWifi", 0);    // finished with work
                }
                rkhtcmanila.Close();
            }
            catch
            {
                // On failure the flag is still cleared so it is not left at 1.
                try { rkhtcmanila.SetValue("CHTI.CHTL.IsLookingForWifi", 0); }
                catch { }
                try { rkhtcmanila.Close(); }
                catch { }
            }
            #endregion

            #region wait for wifi
            try
            {
                if (int32WifiWasAlreadyOn == 0)
                {
                    // wait 2.5 sec for wifi off in case it takes too long
                    Microsoft.Win32.RegistryKey rk_hardware = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("System\\State\\Hardware");

                    int iswitchvalue;
                    iswitchvalue = (int)rk_hardware.GetValue("WiFi", 0);   //if the key WiFi does not exist - wifi is not supported anyhow and we need to timeout
                    // This polls at most 5 times, 5 * 529 ms, about 2.6 s, and stops once the
                    // value is 6 or less.
                    for (int i = 0; (i < 5) && (iswitchvalue > 6); i++)           //instead of the max 10 sec timeout here - we wait 5*0.5 - since we already waited 10 sec in switch app
                    {
                        System.Threading.Thread.Sleep(529);    //wait a while
                        iswitchvalue = (int)rk_hardware.GetValue("WiFi", 0);
                    }
                    try { rk_hardware.Close(); }
                    catch { }
                }
            }
            catch
            {
                // If reading the hardware key fails, a fixed 500 ms wait replaces the polling.
                System.Threading.Thread.Sleep(500); //wait for normal wifioff
            }
            #endregion

            #region write updated-result to wlan file
            try
            {
                System.Threading.Thread.Sleep(500);   //wait a while more

                // Stored as a DWORD: 1 or 2 from the scan block, 0 only if neither assignment ran.
                rkweldelio.SetValue("wlan.updated", wlanUpdatedResult);
                rkweldelio.Flush();
            }
            catch
            {
            }
            #endregion

            try { rkweldelio.Close(); }
            catch { }

            #endregion

            #region power policy notifty on
            if (ppnworked)
            {
                // ppnworked is cleared right after, so a later exception handler does not undo the
                // notification twice.
                ppnworked = PowerPolicyNotify(3, 0);    //keyboard
                ppnworked = false;
            }
            #endregion
        }

        /// <summary>
        /// Reached for exceptions on other threads. Exceptions in SubMain itself come through the
        /// catch in Main.
        /// </summary>
        static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleUnhandledException(e.ExceptionObject);
        }

        /// <summary>
        /// Does the restoring steps of SubMain when it does not finish: wifi off if it was off
        /// before, flag cleared, wlan.updated written, notification undone.
        /// </summary>
        static void HandleUnhandledException(object o)
        {
            Exception ex = o as Exception;

            #region reset things to normal
            try
            {
                #region  initialisations
                Microsoft.Win32.RegistryKey rkhtcmanila = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");
                Microsoft.Win32.RegistryKey rkweldelio = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WeldeLio");
                string strappinstalldir = "";
                #endregion

                #region normal timeout... and wifi off

                try
                {
                    // set wifi back to wifi-state it was in - initialized with (int32WifiWasAlreadyOn)
                    // wifi was off before
                    if (int32WifiWasAlreadyOn == 0)
                    {
                        // get installdirectory from HKCU\software\VelriTro install dir and make it into filename
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
                        strappinstalldir = (string)rk.GetValue("InstallDir");
                        strappinstalldir += "\\CHTSGPRS.exe";
                        rk.Close();

                        // let VelriTro know that we just called him directly, and that he was NOT called as a switch
                        // on recvcmd for wifi. so he doesnt have to bother us again immediately for another wifi-off or wifi-toggle
                        rkhtcmanila.SetValue("CHTI.CHTL.IsLookingForWifi", 1);

                        // now call own app
                        System.Diagnostics.Process proc = new System.Diagnostics.Process();

                        System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo(strappinstalldir, "-directwifiturnoff");
                        proc.StartInfo = pi;
                        proc.Start();
                        // Waits only 3 s here, against 10 s on the normal path.
                        proc.WaitForExit(3000);
                        proc.Dispose();

                        // let VelriTro know he should go-on with the settings
                        rkhtcmanila.SetValue("CHTI.CHTL.IsLookingForWifi", 0);    // finished with work
                    }
                    rkhtcmanila.Close();
                }
                catch
                {
                    try { rkhtcmanila.SetValue("CHTI.CHTL.IsLookingForWifi", 0); }
                    catch { }
                    try { rkhtcmanila.Close(); }
                    catch { }
                }

                try
                {
                    System.Threading.Thread.Sleep(500);   //wait a while more
                    // write out that this worked
                    rkweldelio.SetValue("wlan.updated", 1);
                    rkweldelio.Flush();
                }
                catch
                {
                }
                #endregion
            }
            catch
            {
            }
            #endregion

            #region power policy notifty on
            try
            {
                // False if the first PowerPolicyNotify failed or SubMain already undid it.
                if (ppnworked)
                    ppnworked = PowerPolicyNotify(3, 0);    //keyboard
            }
            catch
            {
            }
            #endregion
        }

        /// <summary>
        /// Starts at 99 so that an exception before the read-back never triggers the wifi-off call,
        /// which needs exactly 0.
        /// </summary>
        public static int int32WifiWasAlreadyOn = 99;
    }
}
