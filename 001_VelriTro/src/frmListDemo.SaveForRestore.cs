/*
 * Saves parts of the device setup into a profile folder as text files, and lets the user pick a
 * program from the home screen's program list for the settings list. The save methods read
 * registry keys and write them in one line-based format: a key line starting with "-" and the full
 * key path, then pairs of lines giving a value name and its value, with "d" before a DWORD in
 * decimal or "s" before a string. SaveRegistryFiles follows a template file, SaveQuicklinksFiles
 * and SaveAddOnFiles dump fixed keys, and SaveIconRegistryAndFiles walks a key tree recursively
 * and also copies the icon files it names. Program picking spans two calls: SelectApplication
 * stores a marker value in the registry and opens the program list, and when the form regains
 * focus OnSetApplication reads back what changed and updates the list control. testeSDKarte checks
 * a storage card folder and may ask the user whether to go on.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.WindowsCE.Forms;
using StedySoft.SenseSDK;        // SENSE SDK imports

using System.Reflection;

namespace VelriTro
{
	public partial class frmListDemo : Form
	{
    #region System Level Calllingss

        /// <summary>
        /// Provides an implementation of the Win32 native function
        /// handlers. 
        /// </summary>
        public class Win32API
        {
            /// <summary>
            /// Returns the handle of the desktop window, which UpdateDesktop passes to
            /// UpdateWindow.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr GetDesktopWindow();

            /// <summary>
            /// Win32 UpdateWindow repaints the window at once if its update region is not empty;
            /// UpdateDesktop ignores the returned success flag.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern bool UpdateWindow(IntPtr wnd);

            /// <summary>
            /// Updates the desktop only
            /// </summary>
            public static void UpdateDesktop()
            {
                // Update the desktop
                Win32API.UpdateWindow(Win32API.GetDesktopWindow());
            }
        }
        #endregion

        #region Save For Restore (FOR DEVICE and NORMAL ***)

        #region Save Registry
        /// <summary>
        /// Saves all application related registry keys to the given profilpfad
        /// (profilpfad is normaly: \\windows\\torrero_profiles\\<number of profileset>)
        /// </summary>
        /// <param name="aktSubName"> name of the profilset you want to save </param>
        /// <param name="profilpfad"> profile path for RegSettings.txt</param>
        private void SaveRegistryFiles(string aktSubName, string profilpfad, bool appendMode)
        {
            RegistryKey localKey;
            string zielRegPath;
            string tempString;
            string quellRegPath;
            int wert;
            int anz;
            int i;
            string tempWert;
            // Key path without its five-character hive prefix, used to open the key in HKLM or
            // HKCU.
            string lastPart = "";
            StreamReader inputFileStream = null;
            StreamWriter zielFileStream = null;
            // Built in three steps, "Ma" here, then "x" and "_" further down, so it reads "Max_"
            // by the time the loop starts; value names with this prefix are left out under Manila
            // keys.
            string cmpString = "Ma";

            // The template listing which keys and values to save is read from here, named by the
            // profile set, so "A" gives \windows\TORREROReg_A.txt; the output goes to
            // RegSettings.txt in the profile folder.
            zielRegPath = "\\windows\\TORREROReg_" + aktSubName + ".txt";
            quellRegPath = profilpfad + "\\RegSettings.txt";
            try
            {
                // Without a template the method returns before any output file is created or
                // deleted, so an existing RegSettings.txt is left as it was.
                if (!File.Exists(zielRegPath))
                {
                    return;
                }
                try
                {
                    inputFileStream = File.OpenText(zielRegPath);
                }
                catch { }
                cmpString += "x";
                // Append mode falls back to a fresh file when there is no earlier RegSettings.txt
                // to append to.
                if (appendMode)
                {
                    if (!File.Exists(quellRegPath))
                    {
                        appendMode = false;
                    }
                    else
                    {
                        zielFileStream = File.AppendText(quellRegPath);
                    }
                }

                if (!appendMode)
                {
                    //delete old regfile
                    try
                    {
                        if (File.Exists(quellRegPath))
                        {
                            File.Delete(quellRegPath);
                        }
                    }
                    catch { };
                    //make new empty, to indicate only incremental (parts of ) Backup on the next write
                    zielFileStream = File.CreateText(quellRegPath);
                }
                // HKCU key paths containing this text turn on copyRegularsOnly, which filters out
                // the "Max_" value names.
                var copyExceptions = "Software\\HTC\\Manila";
                cmpString += "_";
                bool copyRegularsOnly = false;
                localKey = null;
                anz = 0;
                i = 0;
                string lastHeader = "";

                // Template lines that do not start with ":" are key paths with a five-character
                // hive prefix; lines starting with ":" name one value, or, when they contain "*",
                // a prefix of value names.
                tempString = inputFileStream.ReadLine();
                while (tempString != null)
                {
                    // first check for a key (values are seperated by ";" -> no backslash there)
                    if (tempString.StartsWith(":"))
                    {
                        // Value lines that come before the first key line are skipped, since no
                        // key is open yet.
                        if (localKey != null)
                        {
                            if (tempString.Contains('*'))
                            {
                                // Drops the leading ":" and the last character, so ":Sound*" gives
                                // "Sound"; ":*" gives an empty prefix, which the test below treats
                                // as matching every value of the key.
                                lastHeader = tempString.Substring(1, (tempString.Length - 2));
                                // sonderfälle
                                if (copyRegularsOnly)
                                {
                                    // Under a Manila key a wildcard starting with "Max_" is
                                    // replaced by "ea", so that line copies only values whose
                                    // names begin with "ea".
                                    if (lastHeader.StartsWith(cmpString))
                                    {
                                        lastHeader = "ea";
                                    }
                                }
                                // Each matching value is written as two lines, the name and then
                                // the tagged value: a DWORD of 5 becomes "d5" and the string "abc"
                                // becomes "sabc"; values of any other kind are skipped.
                                string[] parts = localKey.GetValueNames();
                                anz = parts.Length;
                                for (i = 0; i < anz; i++)
                                {
                                    if (parts[i].StartsWith(lastHeader) || lastHeader == "")
                                    {
                                        tempString = parts[i];
                                        if (localKey.GetValueKind(tempString) == RegistryValueKind.DWord)
                                        {
                                            wert = (int)localKey.GetValue(tempString);
                                            zielFileStream.WriteLine(tempString);
                                            tempWert = "d" + System.Convert.ToString(wert);
                                            zielFileStream.WriteLine(tempWert);
                                        }
                                        else
                                        {
                                            if (localKey.GetValueKind(tempString) == RegistryValueKind.String)
                                            {
                                                zielFileStream.WriteLine(tempString);
                                                tempWert = "s" + localKey.GetValue(tempString);
                                                zielFileStream.WriteLine(tempWert);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An exact value name; under the Manila filter a name starting
                                // with "Max_" is set to null, and the null checks below then skip
                                // it.
                                tempString = tempString.Substring(1);
                                if (copyRegularsOnly)
                                {
                                    if (tempString.StartsWith(cmpString))
                                    {
                                        tempString = null; // nicht uebernehmen
                                    }
                                }
                                if (tempString != null && localKey.GetValueKind(tempString) == RegistryValueKind.DWord)
                                {
                                    wert = (int)localKey.GetValue(tempString);
                                    zielFileStream.WriteLine(tempString);
                                    tempWert = "d" + System.Convert.ToString(wert);
                                    zielFileStream.WriteLine(tempWert);
                                }
                                else
                                {
                                    if (tempString != null && localKey.GetValueKind(tempString) == RegistryValueKind.String)
                                    {
                                        zielFileStream.WriteLine(tempString);
                                        tempWert = "s" + localKey.GetValue(tempString);
                                        zielFileStream.WriteLine(tempWert);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // write last key path
                        if (localKey != null)
                        {
                            // The previous key is closed before the next one is opened, so at most
                            // one key is held open while reading.
                            localKey.Close();
                        }
                        // Substring(5) strips "HKLM\" or "HKCU\", so "HKCU\Software\X" gives
                        // "Software\X"; any line not starting with "HKLM\" is opened under HKCU.
                        // CreateSubKey creates the key if it does not exist.
                        lastPart = tempString.Substring(5);
                        copyRegularsOnly = false;
                        if (tempString.StartsWith("HKLM" + "\\"))
                        {
                            localKey = Registry.LocalMachine.CreateSubKey(lastPart);
                        }
                        else
                        {
                            if (lastPart.Contains(copyExceptions))
                            {
                                copyRegularsOnly = true;
                            }
                            else
                            {
                                copyRegularsOnly = false;
                            }
                            localKey = Registry.CurrentUser.CreateSubKey(lastPart);
                        }
                        // The key line is written even when no values follow, for example
                        // "-HKCU\Software\X".
                        zielFileStream.WriteLine("-" + tempString);
                    }
                    tempString = inputFileStream.ReadLine();
                }
                inputFileStream.Close();
                zielFileStream.Close();
                if (localKey != null)
                {
                    localKey.Close();
                }
            }
            catch
            {
                // Any exception ends the save without a message; the lines already written stay in
                // RegSettings.txt when the writer is closed.
                if (inputFileStream != null) inputFileStream.Close();
                if (zielFileStream != null) zielFileStream.Close();
            }
        }


        #endregion
        #region Save Quicklinks
        /// <summary>
        /// saves the last quicklink registry settings from the TODAY screen to Profilpath
        /// </summary>
        /// <param name="profilpfad"></param>
        private void SaveQuicklinksFiles(string profilpfad)
        {
            RegistryKey localKey = null;
            RegistryKey quellKey;
            string quellRegPath;
			int wert;
			int i;
			string tempWert;
			
            StreamWriter zielFileStream = null;
            string quickKeySubPath;

            // The program's own settings key, created if absent, holds the path of the quicklink
            // key.
            quellKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
            if (quellKey == null)
            {
                return;
            }
            //HKLM\Software\HTC\Manila\Home
            quickKeySubPath = (string)quellKey.GetValue("QuicklinksRegPath");
            if (quickKeySubPath == null)
            {
                quickKeySubPath = "";
            }
            // A stored path shorter than 21 characters, including a missing one, is replaced by
            // the 24-character default and written back, so later calls read the default from the
            // registry.
            if (quickKeySubPath.Length < 21) // Default wenn die defaultwerte nicht ueberschrieben wurden
            {
                quickKeySubPath = "Software\\HTC\\Manila\\Home";
                quellKey.SetValue("QuicklinksRegPath", quickKeySubPath);
            }

            quellKey.Close();
            RegistryKey quickKey = Registry.LocalMachine.CreateSubKey(quickKeySubPath);
            if (quickKey == null)
            {
                return;
            }

            quellRegPath = profilpfad + "\\RegQuicklinks.txt";
            // CreateText replaces any earlier RegQuicklinks.txt, so the file always holds just
            // this save.
            zielFileStream = File.CreateText(quellRegPath);
			
            string zielRegPath = "";

            wert = 0;
            i = 0;
            string[] quickKeys = quickKey.GetSubKeyNames();
            // Only the direct subkeys of the quicklink key are written, each as
            // "-HKLM\<path>\<subkey>" followed by its DWORD and string values; values on the root
            // key and deeper subkeys are not saved.
            for (i = 0; i < quickKeys.Length; i++)
            {
                zielRegPath = "-HKLM\\" + quickKeySubPath + "\\" + quickKeys[i];
                zielFileStream.WriteLine(zielRegPath);
                localKey = quickKey.CreateSubKey(quickKeys[i]);
                if (localKey != null)
                {
                    string[] localKeys = localKey.GetValueNames();
                    foreach (string element in localKeys)
                    {
                        if (localKey.GetValueKind(element) == Microsoft.Win32.RegistryValueKind.DWord)
                        {
                            wert = (int)localKey.GetValue(element);
                            zielFileStream.WriteLine(element);
                            tempWert = "d" + System.Convert.ToString(wert);
                            zielFileStream.WriteLine(tempWert);
                        }
                        else
                        {
                            if (localKey.GetValueKind(element) == Microsoft.Win32.RegistryValueKind.String)
                            {
                                zielFileStream.WriteLine(element);
                                tempWert = "s" + localKey.GetValue(element);
                                zielFileStream.WriteLine(tempWert);
                            }
                        }
                    }
                    localKey.Close();
                }
            }
            zielFileStream.Close();
            if (localKey != null) localKey.Close();
            if (quickKey != null) quickKey.Close();
        }

        #endregion
        #region Save Icons
        /// <summary>
		/// saves all Keys under Security\\Shell\\StartInfo to profilepath\\LayoutIcons\\RegIcons.txt
		/// and saves the files given by the "icon" Named REGKeys to the
		/// PROFILEPATH\\LayoutIcons\\<subdir> path
        /// </summary>
        /// <param name="profilpfad"> fill path for profiles </param>
        /// <param name="iconcopyzaehler"> current number of icons copied (for return values counting)</param>
        private void SaveIconRegistryAndFiles(string profilpfad, ref int iconcopyzaehler)
        {
            RegistryKey localKey = null;
            RegistryKey quellKey;
            string quellRegPath;
			int wert;

			string tempWert;
			string quellIconPath;
			
            StreamWriter zielFileStream = null;
            string quickKeySubPath;
			string zielIconPath;
			string ausdr;
			string ausdr2;

            // The settings key is only opened and closed here; a null result ends the method
            // before anything is written.
            quellKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
            if (quellKey == null)
            {
                return;
            }
            quellKey.Close();
            quickKeySubPath = "Security\\Shell\\StartInfo";
            RegistryKey quickKey = Registry.LocalMachine.CreateSubKey(quickKeySubPath);
            if (quickKey == null)
            {
                return;
            }
            // Copied icons go under LayoutIcons in the profile folder, keeping their source folder
            // structure; a failure to create this folder is ignored.
            zielIconPath = profilpfad + "\\LayoutIcons";
            try
            {
                Directory.CreateDirectory(zielIconPath);
            }
			catch { }

            quellRegPath = profilpfad + "\\LayoutIcons\\RegIcons.txt";
            // RegIcons.txt is recreated on each call.
            zielFileStream = File.CreateText(quellRegPath);

            string zielRegPath = "";

            wert = 0;
            string[] quickKeys = quickKey.GetSubKeyNames();
            string quickKeysPart;
            string helpString;
            // For each direct subkey of StartInfo, its descendants are written first through the
            // recursive helper and then its own key line and values, so deeper keys appear in the
            // file before their parents. Values on StartInfo itself are not written.
            foreach (string element in quickKeys)
            {
                localKey = quickKey.CreateSubKey(element);
				if(localKey != null)
				{
				
					string[] subKeysName = localKey.GetSubKeyNames();
					foreach (string element2 in subKeysName)
					{
						quickKeysPart = quickKeySubPath + "\\" + element + "\\" + element2;
						// The writer and the icon counter are passed by ref, so the helper writes
						// into the same RegIcons.txt and adds to the same count.
						SubSaveIconRegistryAndFiles(profilpfad, ref iconcopyzaehler, quickKeysPart, ref zielFileStream);
					}
	
    		        zielRegPath = "-" + "HKLM" + "\\" + quickKeySubPath + "\\" + element;
					zielFileStream.WriteLine(zielRegPath);
            
					string[] localKeys = localKey.GetValueNames();
					foreach (string element2 in localKeys)
					{
						if(localKey.GetValueKind(element2) == Microsoft.Win32.RegistryValueKind.DWord)
						{
							wert = (int)localKey.GetValue(element2);
							zielFileStream.WriteLine(element2);
							tempWert = "d" + System.Convert.ToString(wert);
							zielFileStream.WriteLine(tempWert);
						}
						else
						{
							if(localKey.GetValueKind(element2) == Microsoft.Win32.RegistryValueKind.String)
							{
								zielFileStream.WriteLine(element2);
								helpString = (string)localKey.GetValue(element2);
								tempWert = "s" + helpString;
								zielFileStream.WriteLine(tempWert);
								try
								{
									// A string value named "Icon", in any letter case, also has
									// its file copied. For "Windows\a.ico" the path becomes
									// "\Windows\a.ico", split into "\Windows" and "a.ico", and the
									// file goes to <profilpfad>\LayoutIcons\Windows\a.ico.
									if(String.Compare(element2,"Icon",StringComparison.OrdinalIgnoreCase) == 0)
									{
                                        quellIconPath = helpString;
										if(!quellIconPath.StartsWith("\\"))
										{
											quellIconPath = "\\" + quellIconPath;
										}
										ausdr = Path.GetDirectoryName(quellIconPath);
										ausdr2 = Path.GetFileName(quellIconPath);
										try
										{
											Directory.CreateDirectory(zielIconPath + ausdr);
										}
										catch{}
										try
										{
											// With overwrite set to false an existing target
											// throws and is caught; the counter is raised only
											// after a successful copy, so it counts the files
											// copied by this call.
											File.Copy(quellIconPath, zielIconPath + ausdr + "\\" + ausdr2, false);
											iconcopyzaehler++;
										}
										catch{}
									}
								}
								catch{}
							}
						}
					}
					localKey.Close();
				}
            }
            zielFileStream.Close();
            if (localKey != null) localKey.Close();
            if (quickKey != null) quickKey.Close();
        }
        /// <summary>
        /// Recursive depth-first walk of one HKLM key: all subkeys are handled first, then the
        /// key's own line and values are written, with the same "Icon" file copy rule as the
        /// caller. The recursion goes as deep as the registry tree does.
        /// </summary>
        private void SubSaveIconRegistryAndFiles(string profilpfad, ref int iconcopyzaehler, string subquellRegPath, ref StreamWriter zielFileStream)
        {
            RegistryKey quellKey;
			
            int wert;
            string tempWert;
			string quellIconPath;
			string zielIconPath;
			string ausdr;
			string ausdr2;
			
            // CreateSubKey opens the key, creating it if absent; a null result skips this branch.
            quellKey = Registry.LocalMachine.CreateSubKey(subquellRegPath);
            if (quellKey == null)
            {
                return;
            }
            zielIconPath = profilpfad + "\\LayoutIcons";
			
            string zielRegPath = "";
            wert = 0;
			string quickKeysPart;
			string helpString;
			string[] subKeysName = quellKey.GetSubKeyNames();
			foreach (string element2 in subKeysName)
			{
				quickKeysPart = subquellRegPath + "\\" + element2;
				SubSaveIconRegistryAndFiles(profilpfad, ref iconcopyzaehler, quickKeysPart, ref zielFileStream);
			}
			
			// The key line is written after the children's blocks, which keeps the file in
			// child-before-parent order.
			zielRegPath = "-" + "HKLM" + "\\"  + subquellRegPath;
			zielFileStream.WriteLine(zielRegPath);
			
			string[] localKeys = quellKey.GetValueNames();
			foreach (string element2 in localKeys)
			{
				if(quellKey.GetValueKind(element2) == Microsoft.Win32.RegistryValueKind.DWord)
				{
					wert = (int)quellKey.GetValue(element2);
					zielFileStream.WriteLine(element2);
					tempWert = "d" + System.Convert.ToString(wert);
					zielFileStream.WriteLine(tempWert);
				}
				else
				{
					if(quellKey.GetValueKind(element2) == Microsoft.Win32.RegistryValueKind.String)
					{
						zielFileStream.WriteLine(element2);
						helpString = (string)quellKey.GetValue(element2);
						tempWert = "s" + helpString;
						zielFileStream.WriteLine(tempWert);
						try
						{
							// Same copy rule as in SaveIconRegistryAndFiles: the source is made
							// rooted with "\" and mirrored under LayoutIcons, and only successful
							// copies are counted.
							if(String.Compare(element2,"Icon",StringComparison.OrdinalIgnoreCase) == 0)
							{
                                quellIconPath = helpString;
								if(!quellIconPath.StartsWith("\\"))
								{
									quellIconPath = "\\" + quellIconPath;
								}
								ausdr = Path.GetDirectoryName(quellIconPath);
								ausdr2 = Path.GetFileName(quellIconPath);
								try
								{
									Directory.CreateDirectory(zielIconPath + ausdr);
								}
								catch{}
								try
								{
									File.Copy(quellIconPath, zielIconPath + ausdr + "\\" + ausdr2, false);
									iconcopyzaehler++;
								}
								catch { }
							}
						}
						catch{}
					}
				}
			}
			quellKey.Close();
			if(quellKey != null) quellKey.Close();
		}
        #endregion
        private void SaveAddOnFiles(string profilpfad)
        {
            RegistryKey quellKey;

            string quickKeySubPath;

            StreamWriter zielFileStream = null;

            quickKeySubPath = "Software\\HTC\\Manila";
            quellKey = Registry.CurrentUser.CreateSubKey(quickKeySubPath);
            if (quellKey == null)
            {
                return;
            }
            // RegAddOn.txt is recreated on each call.
            string quellRegPath = profilpfad + "\\RegAddOn.txt";
            zielFileStream = File.CreateText(quellRegPath);

            string zielRegPath = "";
            // One key line covers the whole file, so every slot value that follows belongs to
            // HKCU\Software\HTC\Manila.
            zielRegPath = "-" + "HKCU" + "\\" + quickKeySubPath;
            zielFileStream.WriteLine(zielRegPath);
            int anzahl = 20;
            // The slot count is clamped: a value below 20 or above 100 becomes 20, so 35 stays 35
            // while 5 or 150 give 20; a missing value also gives 20.
            anzahl = (int)quellKey.GetValue("CHTI.AddonWidgets.Count", 20);
            if (anzahl < 20)
            {
                anzahl = 20; // default for saving anzahl if not set
            }
            if (anzahl > 100)
            {
                anzahl = 20; // default for saving anzahl if not set
            }
            if (quellKey != null)
            {

                string quellValue;
                // Each slot always writes four lines, link then widget, and a missing value is
                // written as a bare "s", an empty string; 20 slots give 80 lines after the key
                // line.
                for (int i = 0; i < anzahl; i++)
                {
                    quellValue = (string)quellKey.GetValue("CHTI.AddonLinks.Slot" + i.ToString(), "");
                    zielFileStream.WriteLine("CHTI.AddonLinks.Slot" + i.ToString());
                    zielFileStream.WriteLine("s" + quellValue);
                    quellValue = (string)quellKey.GetValue("CHTI.AddonWidgets.Slot" + i.ToString(), "");
                    zielFileStream.WriteLine("CHTI.AddonWidgets.Slot" + i.ToString());
                    zielFileStream.WriteLine("s" + quellValue);
                }
            }
            zielFileStream.Close();
            if (quellKey != null) quellKey.Close();
        }

        /// <summary>
        /// Calls the Master TORRERO Scheduler if necessary 
        /// </summary>
        private void CallTORREROMaster()
        {
            string pathToExe = null;

            // The settings key is opened or created; the current mode is stored before the launch
            // check, so it is saved even when the master program is not started.
            RegistryKey registryKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
            // store the current mode
            registryKey.SetValue("CurrentMode", currentMode);
            pathToExe = (string)registryKey.GetValue("InstallDir");
            // If InstallDir is missing the null path plus this text gives "\TORREROMaster.exe" at
            // the root folder.
            pathToExe += "\\TORREROMaster.exe";
            // The master program is started only when MasterDebugActive is 0, the mode was not
            // switched from automatic to manual, and the file exists; start failures are ignored
            // and the call does not wait for the process.
            if (MasterDebugActive == 0 && !wasSwitchedFromAutoToManually)
            {
                try
                {
                    if (File.Exists(pathToExe))
                    {
                        Process process = new Process();
                        ProcessStartInfo start = new ProcessStartInfo(pathToExe, "-callbyCHTS");
                        process.StartInfo = start;
                        process.Start();
                    }
                }
                catch
                {
                }
            }
            if (registryKey != null)
                registryKey.Close();
        }


        #endregion
        #region Select CHTE for SAVE My Day DIALOG AND CALL BACK

        /// <summary>
        /// Regaining focus after the program list finishes a pending selection started by
        /// SelectApplication.
        /// </summary>
        private void CHTS_MainWindow_GotFocus(object sender, EventArgs e)
        {
            if (mSelectingApplication)
                OnSetApplication();
        }
        private void SelectApplication(object sender)
        {
            // Full path of this program's module, used as a marker value.
            string myFullName = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;

            RegistryKey myKey = Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");
            // CHTE.Temp is set to this program's own path; OnSetApplication treats any other value
            // it finds there afterwards as the shortcut file of the chosen program.
            myKey.SetValue("CHTE.Temp", myFullName);
            myKey.Close();

            // The flag and the sender are read later by the focus handler and OnSetApplication,
            // which decide from the sender's name what to fill in.
            mSelectingApplication = true;
            lastSenderOfSelectApplication = sender;
            // Opens the program list page of the home screen; Process.Start returns at once, and
            // the result is picked up on the next focus event.
            ProcessStartInfo start = new ProcessStartInfo("manila.exe", "--switchtopage programs/programlist.page");
            Process.Start(start);
        }
        private void OnSetApplication()
        {


            // The flag is cleared first so that later focus events do not repeat the selection.
            mSelectingApplication = false;
            SensePanelMoreItem tempItem = null;
            SensePanelTextboxItem item;
            string myFullName = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            RegistryKey manilaKey = Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");
            // The marker is read and then deleted, so an old value cannot be reused by a later
            // selection.
            string lastProgram = manilaKey.GetValue("CHTE.Temp").ToString();
            manilaKey.DeleteValue("CHTE.Temp");
            manilaKey.Close();

            // An unchanged marker means no program was picked; a path that no longer exists also
            // ends the method.
            if (lastProgram == myFullName)
            {
                return;
            }
            if (File.Exists(lastProgram) == false)
            {
                return;
            }
            int munit, collen;
            string fname2;
            fname2 = lastProgram;
            string exePath;
            string fnamePath;
            // The display name is the shortcut's file name without ".lnk": "\Windows\Start
            // Menu\Notes.lnk" gives "Notes".
            munit = fname2.IndexOf(".lnk");
            fname2 = fname2.Substring(0, munit);
            collen = fname2.LastIndexOf('\\');
            fname2 = fname2.Substring(collen + 1, munit - collen - 1);
            // Only the first line of the shortcut file is read; it holds the target path.
            StreamReader lastProgramFile = new StreamReader(lastProgram);
            fnamePath = lastProgramFile.ReadLine();
            lastProgramFile.Close();
            // For a first line such as 22#"\Windows\notes.exe", ".exe" is found at 18 and the
            // first backslash at 4, so 18 letters from 4 give the exe path "\Windows\notes.exe".
            int exeposition = fnamePath.IndexOf(".exe");
            int startposexe = 0;
            int anzfilenameletters = 0;
            if (exeposition < 0)
            {
                anzfilenameletters = fnamePath.Length;
                startposexe = 0;
            }
            else
            {
                // With no backslash the exe path is taken from the start of the line through
                // ".exe".
                startposexe = fnamePath.IndexOf('\\');
                if (startposexe < 0)
                {
                    anzfilenameletters = exeposition + 4;
                    startposexe = 0;
                }
                else
                {
                    anzfilenameletters = exeposition - startposexe + 4;
                    if (anzfilenameletters < 0)
                        anzfilenameletters = 0;
                }
            }
            exePath = fnamePath.Substring(startposexe, anzfilenameletters);
            fnamePath = fnamePath.Substring(0, exeposition + 4);
            munit = fnamePath.LastIndexOf('\\');
            // Keeps only the file name after the last backslash, then adds the display name, so
            // the example gives "notes.exe <Notes>".
            fnamePath = fnamePath.Substring(munit + 1, exeposition - munit + 3);
            fnamePath = fnamePath + " <";
            fnamePath = fnamePath + fname2;
            fnamePath = fnamePath + ">";
            if (fnamePath.Length == 0)
                return;
            // lock the control until the update is complete
            senseListCtrl.BeginUpdate();
            // The sender stored by SelectApplication must be a SensePanelButtonItem; its name
            // decides whether a textbox is filled or a whitelist entry is added.
            string parentName = (lastSenderOfSelectApplication as SensePanelButtonItem).Name;
            if (parentName.Contains("ButtonChooseExe"))
            {

                string textboxName = parentName.Replace("ButtonChooseExe", "TextExecuteApp");
                tempItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
                // The textbox is the sibling named by swapping "ButtonChooseExe" for
                // "TextExecuteApp"; Single throws unless exactly one child has that name.
                SenseListControl.ISenseListItem foundItem = tempItem.Children.Single(i => (i.Name == textboxName));
                item = foundItem as SensePanelTextboxItem;
                if (item != null)
                    item.Text = exePath;

            }
            else
            {
                // A new whitelist entry is named from the button name plus the raised index:
                // "XButtonAppList" with the index at 3 gives "XListWhitelistProcess4".
                string itemName = parentName.Replace("ButtonAppList", "ListWhitelistProcess");
                SAVEMYDAYWhitelistIndex++;
                itemName += SAVEMYDAYWhitelistIndex.ToString();
                tempItem = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
                // The new checkbox starts unchecked and uses the same click and status handlers
                // and button settings as the other items.
                SensePanelCheckboxItem ncbItem = new SensePanelCheckboxItem(itemName);
                ncbItem.ButtonAnimation = _buttonAnimation;
                ncbItem.ProcessEntireButton = _processEntireButton;
                ncbItem.PrimaryText = fnamePath;
                ncbItem.Enabled = true;
                ncbItem.Status = ItemStatus.NotChecked;
                ncbItem.SecondaryText = "tap on name to remove, uncheck to disable";
                ncbItem.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxStatusChanged);
                ncbItem.OnClick += new SensePanelCheckboxItem.ClickEventHandler(OnClickGeneric);
                tempItem.Children.Add(ncbItem);
            }
            senseListCtrl.EndUpdate();


        }
        #endregion

        #region SubFunctions

        /// <summary>
        /// Checks a storage card folder and returns 1 when it is usable, 2 when it is not but the
        /// user chose to go on, and 0 when the user declined or an error occurred.
        /// </summary>
        private int testeSDKarte(string sdcardname, bool retryFrage)
        {
            int returnval = 0;
            bool istGefunden = false;
            bool isRemDir = true;
            try
            {
                // The folder counts as found only if it exists and its name is longer than four
                // characters, so "\SD" is rejected.
                if (Directory.Exists(sdcardname) && sdcardname.Length > 4)
                {
                    istGefunden = true;
                }
            }
            catch
            {
                istGefunden = false;
            }
            try
            {
                // When check4SDCardIsRemoveable is 1 the folder must carry the Temporary
                // attribute; otherwise this test always passes. An error reading the attributes
                // counts as not removable.
                if (check4SDCardIsRemoveable == 1)
                {
                    DirectoryInfo locDir = new DirectoryInfo(sdcardname);
                    if ((locDir.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
                    {
                        isRemDir = true;
                    }
                    else
                    {
                        isRemDir = false;
                    }
                }
                else
                {
                    isRemDir = true;
                }
            }
            catch
            {
                isRemDir = false;
            }

            try
            {
                if (!isRemDir || !istGefunden)
                {
                    // The message text is built from lang.Get entries plus the folder name; with
                    // retryFrage the user gets Yes/No, otherwise only OK.
                    if (retryFrage)
                    {
                        returnval = 0;
                        string ausdr = lang.Get("ICM_YRSDCARDDIR") + ": ";
                        ausdr += sdcardname;
                        ausdr = ausdr + " " + lang.Get("ICM_NOTFOUNDORSEEMSTOBENOTASDCARD");
                        // Yes gives 2 and No gives 0.
                        if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(ausdr, "CHTS", SenseMessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            returnval = 2;
                        }
                        else
                        {
                            returnval = 0;
                        }
                    }
                    else
                    {
                        returnval = 0;
                        string ausdr = lang.Get("ICM_YRSDCARDDIR") + ": ";
                        ausdr += sdcardname;
                        ausdr = ausdr + " " + lang.Get("ICM_NOTFOUNDORSEEMSTOBENOTASDCARDOKGOON");
                        // With the OK-only box, confirming gives 2.
                        if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(ausdr, "CHTS", SenseMessageBoxButtons.OK) == System.Windows.Forms.DialogResult.OK)
                        {
                            returnval = 2;
                        }
                        else
                        {
                            returnval = 0;
                        }
                    }
                }
                else
                {
                    returnval = 1;
                }
            }
            catch
            {
                // Any exception while asking, such as from the message box or the text lookup,
                // gives 0.
                returnval = 0;
            }
            return returnval;
        }

        // Komparator: DirectoryInfo der Directory Ordnen
		private static int DirSort(DirectoryInfo dir1, DirectoryInfo dir2)
        {
            // Name des Directory Aufsteigend Sortieren
            return (dir1.Name.CompareTo(dir2.Name)
                );
        }
        #endregion
    }
}
