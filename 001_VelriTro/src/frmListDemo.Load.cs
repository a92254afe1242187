/*
 * Performs the main form's whole startup in one Load handler. It reads and seeds values under the
 * current user's VelriTro registry keys and reads the first command-line argument. It then settles
 * a storage root, and may close the form or exit the application if the storage test fails or the
 * user declines to go on. Next it writes launcher paths, icon paths, profile names and translated
 * quicklink labels into a shared HKCU key, loads settings and e-mail account names, and fills
 * senseListCtrl with dividers and profile items between BeginUpdate and EndUpdate. Form fields
 * such as currentMode, currentProfile, the dwRunMode* values and the is*Argument flags are set
 * here and remain as form state after Load returns. Order matters: the storage root must be
 * settled before the data folder, the settings load and the baseline check, and the items must be
 * in the list before the final focus and ShowChildren calls.
 */
#define TRACE

using System;
using System.Windows.Forms;

using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;
using Microsoft.Win32;
using Microsoft.WindowsMobile.PocketOutlook;

using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

namespace VelriTro
{
    public partial class frmListDemo : Form

    {
        #region Private Methods

        /// <summary>
        /// Load handler for the main form. It runs every startup step in sequence and can return
        /// early in three cases: after closing the form or exiting the application when
        /// testeSDKarte returns 0, when the user answers No to the missing-storage prompt, and from
        /// the timeout prompt near the end. Early returns skip the EndUpdate, SIP and navigation
        /// steps at the end.
        /// </summary>
        private void frmListDemo_Load(object sender, System.EventArgs e)
        {
			#region my code initialization
			#region prevent too much memory loss - this should lower memory usage by CHTS
			// Writes MemoryRecoveryHint = 1 as a DWORD under HKLM\System\State\Shell. CreateSubKey
			// opens the key if it exists and creates it otherwise. Any failure, for example
			// missing write access to LocalMachine, is swallowed so startup continues without the
			// hint.
			try
            {
                string _registryKey = @"System\State\Shell";
                RegistryKey _RegistryK = Registry.LocalMachine.CreateSubKey(_registryKey);

                _RegistryK.SetValue("MemoryRecoveryHint", 1, RegistryValueKind.DWord);

                _RegistryK.Close();
            }
            catch
            {
            }
			#endregion 

			// The list's child show and hide events are bound to this form's handlers before any
			// item is added, so the handlers are already in place when the items below exist.
			this.senseListCtrl.OnBeforeShowItemChildren += new SenseListControl.BeforeShowItemChildrenHandler(this.OnBeforeShowItemChildren);
			this.senseListCtrl.OnShowItemChildren += new SenseListControl.ShowItemChildrenHandler(this.OnShowItemChildren);
			this.senseListCtrl.OnHideItemChildren += new SenseListControl.HideItemChildrenHandler(this.OnHideItemChildren);

			#region list control behaviour
			// Touch-scroll tuning of the list. The numbers are passed to the control as they
			// stand, and their units are defined by the control.
			this.senseListCtrl.MinimumMovement = 15;
			this.senseListCtrl.ThreadSleep = 102;
			this.senseListCtrl.Velocity = .72f;
			this.senseListCtrl.ScrollIntoView(this.senseListCtrl[0]);

			// BeginUpdate batches the many AddItem calls that follow. The matching EndUpdate sits
			// near the end of the method, and the early-return exit paths leave before reaching
			// it.
			this.senseListCtrl.BeginUpdate();
			#endregion

			// The language object is created before any text lookup. Every lang.Get call in this
			// method depends on it being set here.
			lang = new VelriTro_Language();

			//set exit text in menubar
			string tempMenuText = "";
			// The code treats a Get result that still starts with its key prefix as a missing
			// translation, and then keeps the menu's existing text. For example, if
			// Get("IDM_EXIT") returns "IDM_EXIT", mnuExit.Text and nameLangExit are left
			// unchanged.
			tempMenuText = lang.Get("IDM_EXIT");
			if (tempMenuText.StartsWith("IDM_") == false)
			{
				nameLangExit = tempMenuText;
				this.mnuExit.Text = nameLangExit;

			}

			//set back text 
			tempMenuText = lang.Get("IDM_BACK");
			// The back text is only stored in nameLangBack for use elsewhere; no menu item is
			// relabelled here.
			if (tempMenuText.StartsWith("IDM_") == false)
			{
				nameLangBack = tempMenuText;

			}

			//set menu text in menubar
			tempMenuText = lang.Get("IDM_MENU");
			if (tempMenuText.StartsWith("IDM_") == false)
			{
				nameLangMenu = tempMenuText;
				this.mnuMenu.Text = nameLangMenu;

			}


			// These menu items take the lookup result without the prefix test, so they show
			// whatever Get returns, whether or not it is a real translation.
			mnuRunMode.Text = lang.Get("IDM_DEFINERUNMODE");
			mnuSaveBaseline.Text = lang.Get("IDM_SAVEBASELINE");
			mnuSaveSettings.Text = lang.Get("IDM_SAVEAPPLY");
			mnuStoreRestoreSettings.Text = lang.Get("IDM_STORERESTORESETTINGS");
			mnuSaveLayout.Text = lang.Get("IDM_SAVELAYOUT");
			mnuSaveFullSense.Text = lang.Get("IDM_SAVEFULLSENSE");
			mnuSaveFullTheme.Text = lang.Get("IDM_SAVEFULLTHEME");
			mnuAbout.Text = lang.Get("IDM_ABOUT");


			// _RegistryK2 (HKCU\Software\VelriTro) serves most of the method. It is closed after
			// the version check, reopened at once, and closed again in the cleanup block. The
			// values written here flag the app as running and store the two translation credit
			// lines of the current language.
			string _registryKey2 = @"Software\VelriTro";
			RegistryKey _RegistryK2 = Registry.CurrentUser.CreateSubKey(_registryKey2);
			_RegistryK2.SetValue("TORREROSrunning", 1, RegistryValueKind.DWord);
			_RegistryK2.SetValue("zTranslationby", lang.Get("TRANSLATION_TEXT"));
			_RegistryK2.SetValue("zTranslationby2line", lang.Get("TRANSLATION_TEXT_SECONDLINE"));


			// Only the first argument is examined, with exact and case-sensitive comparisons. An
			// unknown argument, or any later ones, leave these flags at their prior values.
			// Example: "-switchmode:2" sets isSwitchModeArgument, isSwitchModeDirect = true and
			// dwSwitchModeDirect = 2.
			if (copyargs.Length > 0)
			{
				if (copyargs[0] == "-savelayout")
				{
					isSaveLayoutArgument = true;
				}
				// -saveonlysettings also raises isOnlyCHTESettings2Save. At the end of Load it is
				// routed to the same hidden layout item as -savelayout.
				if (copyargs[0] == "-saveonlysettings")
				{
					isSaveOnlySettingsArgument = true;
					isOnlyCHTESettings2Save = true;
				}
				// Plain -switchmode marks the switch as not direct and leaves dwSwitchModeDirect
				// at whatever value it already had.
				if (copyargs[0] == "-switchmode")
				{
					isSwitchModeArgument = true;
					isSwitchModeDirect = false;
				}
				if (copyargs[0] == "-switchmode:0")
				{
					isSwitchModeArgument = true;
					isSwitchModeDirect = true;
					dwSwitchModeDirect = 0;
				}
				if (copyargs[0] == "-switchmode:1")
				{
					isSwitchModeArgument = true;
					isSwitchModeDirect = true;
					dwSwitchModeDirect = 1;
				}
				if (copyargs[0] == "-switchmode:2")
				{
					isSwitchModeArgument = true;
					isSwitchModeDirect = true;
					dwSwitchModeDirect = 2;
				}
			}

			#region check currentMode and set it in registry if non-existing
			// A default of 99 serves as the "absent" marker. A missing CurrentMode reads as 99,
			// becomes 0 and is written back, so later starts find a value. The (int) cast expects
			// a DWORD; a value stored with another type would throw here, outside any try.
			if (_RegistryK2 != null)
			{
				currentMode = (int)_RegistryK2.GetValue("CurrentMode", 99);
				if (currentMode == 99)
				{
					currentMode = 0;
					_RegistryK2.SetValue("CurrentMode", currentMode);
				}
			}
			#endregion

			#region check currentProfile and set it in registry if non-existing
			// An empty or missing CurrentProfile is seeded with "SaveMyDay". currentProfile then
			// feeds the alias lookup and the profile icon paths below.
			if (_RegistryK2 != null)
			{
				currentProfile = (string)_RegistryK2.GetValue("CurrentProfile", "");
				if (currentProfile == "")
				{
					currentProfile = "SaveMyDay";
					_RegistryK2.SetValue("CurrentProfile", currentProfile, RegistryValueKind.String);
				}
			}
			#endregion

			#region check if timeout is activated with long term because this session it will always be false / not active
			// Tout.Active defaults to 0. A value of 1 makes the icon block further down skip its
			// writes. The same value is read again later to decide on the timeout prompt.
			if (_RegistryK2 != null)
			{
				dwTemporaryModeActive = 0;
				dwTemporaryModeActive = (int)_RegistryK2.GetValue("Tout.Active", 0);
			}
			#endregion

			#region check if MasterDebug is activated
			// MasterDebugActive follows the same 99-as-absent pattern and is seeded to 0 when
			// missing.
			if (_RegistryK2 != null)
			{
				MasterDebugActive = 0;
				MasterDebugActive = (int)_RegistryK2.GetValue("MasterDebugActive", 99);
				if (MasterDebugActive == 99)
				{
					MasterDebugActive = 0;
					_RegistryK2.SetValue("MasterDebugActive", MasterDebugActive);
				}
			}
			#endregion

			#region is2ShowProfileNameInFirstLine
			// The Settings subkey supplies display and behaviour flags. The first-line flag, the
			// removability check and extended messaging default to 1, and beta mode defaults to 0.
			// The key is closed right after these reads.
			RegistryKey _RegistryK5 = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\Settings");
			is2ShowProfileNameInFirstLine = (int)_RegistryK5.GetValue("OnOffSettingsShowProfileNameInFirstLine", 1);
			// The alias is looked up by appending the profile key to the value name, for example
			// "SettingsTextProfileNameSaveMyDay". A missing value yields the key itself, and any
			// alias shorter than 2 characters is also replaced by the key.
			currentProfileAlias = (string)_RegistryK5.GetValue("SettingsTextProfileName" + currentProfile, currentProfile);
			if (currentProfileAlias.Length < 2)
			{
				currentProfileAlias = currentProfile;
			}
			check4SDCardIsRemoveable = (int)_RegistryK5.GetValue("OnOffSettingsSDCardMustBeRemoveable", 1);
			is2ShowExtendedMessaging = (int)_RegistryK5.GetValue("OnOffSettingsExtendedMessaging", 1);
			dwBetaMode = (int)_RegistryK5.GetValue("OnOffSettingsBetaMode", 0);
			_RegistryK5.Close();
			#endregion

			#region check where SD card is
			// singleCard carries the storage root through the rest of the method, normally ending
			// with a backslash such as "\SD\". "_VelriTro" is appended to it once the root is
			// settled.
			string singleCard = "";
			bool isSinglecardExisting = false;
			bool isvirginTORREROSstartup = false;
			if (_RegistryK2 != null)
			{
				// The sentinel default stands for a missing SDCard value. A stored value shorter
				// than 5 characters counts as no card, so "\SD\" (4 characters) gives
				// isSinglecardExisting = false and the root scan runs.
				singleCard = (string)_RegistryK2.GetValue("SDCard", "thisisanewinstalledchts");
				if (singleCard.Length < 5)
				{
					isSinglecardExisting = false;
				}
				else
				{
					isSinglecardExisting = true;
				}
			}
			// When the sentinel came back, the start is treated as a first install. The path is
			// cleared, the first card test is skipped, and the root scan chooses a folder.
			if (singleCard == "thisisanewinstalledchts")
			{//then it's a virgin installation
				isvirginTORREROSstartup = true;
				isSinglecardExisting = false;
				singleCard = "";
			}

			try
			{
				if (System.IO.Directory.Exists("thisisanewinstalledchts") == true)
				{
					System.IO.Directory.Delete(@"\thisisanewinstalledchts", true);
				}
			}
			catch
			{
			}

			// HERE LETS DO AN EXISTING ... SD CARD CHECK ....

			int testresult = 1;
			// On a first install testresult stays 1, so neither the exit branch nor the reset
			// branch below runs.
			if (isvirginTORREROSstartup != true)
			{
				testresult = testeSDKarte(singleCard, true);
			}
			// A result of 0 from testeSDKarte ends startup. The exit flag is set, the key is
			// closed, and the form is closed with the list disposed. The nested catches fall back
			// first to OnClosed plus Application.Exit and then to a bare return, so every route
			// out of this branch returns from Load.
			if (testresult == 0)
			{
				globalExitZuMachen = true;
				try
				{
					isSinglecardExisting = false;
					try
					{
						_RegistryK2.Close();
					}
					catch
					{
					}
					try
					{
						globalExitZuMachen = true;
						this.Close();
						this.senseListCtrl.Dispose();
						return;
					}
					catch
					{
						try
						{
							base.OnClosed(null);
							this.senseListCtrl.Dispose();
							Application.Exit();
							return;

						}
						catch
						{
							globalExitZuMachen = true;
							return;
						}

					}
				}
				catch
				{
					try
					{
						globalExitZuMachen = true;
						this.senseListCtrl.Dispose();
						Application.Exit();
						return;

					}
					catch
					{
						return;
					}

				}
			}



			// A result of 2 discards the stored card path, so the root scan below searches again.
			if (testresult == 2)
			{
				isSinglecardExisting = false;
				singleCard = @"";
			}

			if (singleCard == "thisisanewinstalledchts")
			{
				isvirginTORREROSstartup = true;
				isSinglecardExisting = false;
				singleCard = "";
			}

			//if card removable SD card is not found
			// path should be =  "\\" --> System.IO.
			//check for dir named \_VelriTro if existing
			try
			{
				// The root scan takes the first entry of "\" that has the Temporary attribute,
				// whose full name does not contain "luetoo", and that holds more than three
				// subdirectories. Entries whose DirectoryInfo cannot be built, or whose folder
				// cannot be listed, are skipped through hasRead.
				if (isSinglecardExisting == false)
				{
					string tempstp = "";
					bool hasRead = false;
					System.IO.DirectoryInfo di1 = new System.IO.DirectoryInfo(@"\");
					System.IO.FileSystemInfo[] sysinfos = di1.GetFileSystemInfos();
					System.IO.DirectoryInfo di2 = null;
					System.IO.DirectoryInfo[] sysinfos2 = null;
					// hasRead is reset for each entry, so a failure on one entry does not exclude
					// the entries after it.
					for (int i = 0; i < sysinfos.Length; i++)
					{
						hasRead = false;
						// The attribute test masks out only Temporary, so entries that also carry
						// other attributes still qualify.
						if ((sysinfos[i].Attributes & System.IO.FileAttributes.Temporary) == System.IO.FileAttributes.Temporary)
						{
							if (sysinfos[i].FullName.Contains("luetoo") == false)
							{
								try
								{
									// If the DirectoryInfo cannot be built from the entry's name,
									// one of the four listed exceptions is caught and hasRead
									// marks the entry to be skipped.
									di2 = new System.IO.DirectoryInfo(sysinfos[i].FullName);
								}
								catch (System.ArgumentNullException)
								{
									hasRead = true;
								}
								catch (System.Security.SecurityException)
								{
									hasRead = true;
								}
								catch (System.ArgumentException)
								{
									hasRead = true;
								}
								catch (System.IO.PathTooLongException)
								{
									hasRead = true;
								}

								if (hasRead == false)
								{
									try
									{
										// Listing the subdirectories is what the more-than-three
										// rule needs. A DirectoryNotFoundException marks the entry
										// as skipped, while other exception types leave the loop
										// and reach the outer catch.
										sysinfos2 = di2.GetDirectories();
									}
									catch (System.IO.DirectoryNotFoundException)
									{
										hasRead = true;
									}
								}
								// sysinfos2 is read only when hasRead is still false, that is,
								// after GetDirectories succeeded for this same entry. An entry
								// with exactly three subfolders does not qualify.
								if (hasRead == false && sysinfos2.Length > 3)
								{
									try
									{
										tempstp = @sysinfos[i].FullName;

										// Setting i past the end stops the loop after the first
										// match, so the earliest qualifying entry in enumeration
										// order wins.
										i = sysinfos.Length + 1;
									}
									catch
									{
									}
								}
							}
						}
					}
					// With no match tempstp is empty and singleCard becomes "\". A match such as
					// "\Storage Card" becomes "\Storage Card\". The result is stored as SDCard for
					// later starts, and a failed write is ignored.
					singleCard = tempstp + @"\";
					try
					{
						_RegistryK2.SetValue("SDCard", singleCard);
					}
					catch
					{
					}
				}
			}

			catch
			{
				// Any failure in the scan that was not handled inside it leaves an empty path and
				// no card. The second test then runs with that empty path.
				singleCard = "";
				isSinglecardExisting = false;
			}



			// HERE WE HAVE THE SD CARD NOW ( "\\miniSD card\\" ) OR.... TRY "SDCard"...

			int testresult2 = testeSDKarte(singleCard, false);
			// The second test runs for every start that reaches this point, using the chosen root
			// and false as the second argument. Its result of 0 exits the same way as the first
			// test does.
			if (testresult2 == 0)
			{
				globalExitZuMachen = true;
				try
				{
					isSinglecardExisting = false;
					try
					{
						_RegistryK2.Close();
					}
					catch
					{
					}
					try
					{
						globalExitZuMachen = true;
						this.Close();
						this.senseListCtrl.Dispose();
						return;
					}
					catch
					{
						try
						{
							base.OnClosed(null);
							this.senseListCtrl.Dispose();
							Application.Exit();
							return;

						}
						catch
						{
							globalExitZuMachen = true;
							return;
						}

					}
				}
				catch
				{
					try
					{
						globalExitZuMachen = true;
						this.senseListCtrl.Dispose();
						Application.Exit();
						return;

					}
					catch
					{
						return;
					}

				}
			}
			// A result of 2 falls back to a local "\SD\" folder. The folder is created and stored
			// as SDCard, with errors ignored; singleCard stays "\SD\" whether or not the write
			// succeeds.
			if (testresult2 == 2)
			{
				isSinglecardExisting = false;
				singleCard = @"\SD\";
				try
				{
					System.IO.Directory.CreateDirectory(singleCard);
				}
				catch
				{
				}
				try
				{
					_RegistryK2.SetValue("SDCard", singleCard);
				}
				catch
				{
					singleCard = @"\SD\";
				}
			}




			// Existence is checked only for paths of 5 or more characters. Shorter ones such as
			// "\" or "\SD\" leave sdfolderexisting false, so the user is asked whether to proceed.
			bool sdfolderexisting = false;
			try
			{
				if (singleCard.Length >= 5)
				{
					if (System.IO.Directory.Exists(singleCard))
					{
						sdfolderexisting = true;
					}
					else
					{
						sdfolderexisting = false;
					}
				}
			}
			catch
			{
				sdfolderexisting = false;
			}

			if (sdfolderexisting == false)
			{
				string msg = "no sd. proceed?";
				try
				{
					// The built-in English text is kept if Get throws.
					msg = lang.Get("ICM_NOSDCARDPATHFOUNDPROCEEDANYWAY");
				}
				catch
				{
				}
				// Answering No sets the exit flag and closes the form with the list disposed, or
				// calls Application.Exit if Close throws, and then returns. Answering Yes
				// continues with the path as it is.
				if (SenseMessageBox.Show(msg, "CHTS", SenseMessageBoxButtons.YesNo) == DialogResult.No)
				{
					globalExitZuMachen = true;
					try
					{
						globalExitZuMachen = true;
						this.Close();
						this.senseListCtrl.Dispose();
					}
					catch
					{
						Application.Exit();
					}
					return;
				}
			}

			#endregion



			#region runmode init
			// _RegistryKRM (HKCU\Software\VelriTro\RunMode) holds the run-mode combo value and the
			// check-box flags. It stays open until the cleanup block.
			RegistryKey _RegistryKRM = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\RunMode");
			string tempRMvalue = "-";
			// On a first install the run mode is seeded before it is read. It is set to 5 when the
			// settings XML already exists under the SDCard root plus "_VelriTro\CHTSSettings.xml",
			// and to 1 otherwise. For example, SDCard "\SD\" checks
			// "\SD\_VelriTro\CHTSSettings.xml". If the lookup throws, the earlier 1 stays.
			if (isvirginTORREROSstartup == true)
			{
				dwRunModeComboSettingsCurrentRunMode = 1;
				try
				{
					String settingFile2 = (String)_RegistryK2.GetValue("SDCard", @"\Storage Card\") + @"_VelriTro\CHTSSettings.xml";

					if (File.Exists(settingFile2) == true)
					{
						dwRunModeComboSettingsCurrentRunMode = 5;
					}
					else
					{
						dwRunModeComboSettingsCurrentRunMode = 1;
					}
				}
				catch
				{
				}
				_RegistryKRM.SetValue("RunModeComboSettingsCurrentRunMode", dwRunModeComboSettingsCurrentRunMode);
			}
			// The value is read back on every start. After a first install this returns the value
			// just written, and a missing value gives 1.
			dwRunModeComboSettingsCurrentRunMode = (int)_RegistryKRM.GetValue("RunModeComboSettingsCurrentRunMode", 1);

			// Every check-box flag defaults to 1 when absent, and a nonzero value enables its
			// section. For example, RunModeCheckBoxSubProfiles, RunModeCheckBoxSpecialSubProfiles
			// and RunModeCheckBoxLocEvents gate list sections below.
			dwRunModeCheckBoxSubProfiles = (int)_RegistryKRM.GetValue("RunModeCheckBoxSubProfiles", 1);
			dwRunModeCheckBoxSpecialSubProfiles = (int)_RegistryKRM.GetValue("RunModeCheckBoxSpecialSubProfiles", 1);
			dwRunModeCheckBoxLocEvents = (int)_RegistryKRM.GetValue("RunModeCheckBoxLocEvents", 1);

			dwRunModeCheckBoxLayout = (int)_RegistryKRM.GetValue("RunModeCheckBoxLayout", 1);
			dwRunModeCheckBoxWalls = (int)_RegistryKRM.GetValue("RunModeCheckBoxWalls", 1);
			dwRunModeCheckBoxSense = (int)_RegistryKRM.GetValue("RunModeCheckBoxSense", 1);
			dwRunModeCheckBoxInitData = (int)_RegistryKRM.GetValue("RunModeCheckBoxInitData", 1);
			dwRunModeCheckBoxPermData = (int)_RegistryKRM.GetValue("RunModeCheckBoxPermData", 1);
			dwRunModeCheckBoxBacklightPower = (int)_RegistryKRM.GetValue("RunModeCheckBoxBacklightPower", 1);
			dwRunModeCheckBoxSystemWide = (int)_RegistryKRM.GetValue("RunModeCheckBoxSystemWide", 1);
			dwRunModeCheckBoxExecute = (int)_RegistryKRM.GetValue("RunModeCheckBoxExecute", 1);
			dwRunModeCheckBoxThirdParty = (int)_RegistryKRM.GetValue("RunModeCheckBoxThirdParty", 1);

			// Maps the run mode to the label shown in the profiles divider. Values 1, 2, 3 and 5
			// have their own names; 4 and any other value show the user-defined label.
			switch (dwRunModeComboSettingsCurrentRunMode)
			{
				case 1:
					tempRMvalue = lang.Get("IDS_LIGHT");
					break;
				case 2:
					tempRMvalue = lang.Get("IDS_AVERAGE");
					break;
				case 3:
					tempRMvalue = lang.Get("IDS_ADVANCED");
					break;
				case 5:
					tempRMvalue = lang.Get("IDS_FULL");
					break;
				default:
					tempRMvalue = lang.Get("IDS_USERDEFINED");
					break;
			}
			#endregion

			string tempTORREROSpath = "";
			string tempCHTSWallpaperpath = "";
			// InstallDir defaults to \program files\VelriTro and is the base for every launcher
			// path written below.
			globInstallDirCHTS = (string)_RegistryK2.GetValue("InstallDir", @"\program files\VelriTro");
			tempTORREROSpath = globInstallDirCHTS;
			// _RegistryK3a is a shared HKCU key. The launcher, icon and version values below are
			// written to it, and the wallpaper folder and a version value are read from it.
			RegistryKey _RegistryK3a = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");
			// WallpaperFolder is normalised. An existing folder that starts or ends with a
			// backslash is trimmed of backslashes and spaces at both ends, so "\My Documents\"
			// becomes "My Documents". A folder that does not exist, or any failure, falls back to
			// "My Documents".
			globCHTEDefaultWallDir = (string)_RegistryK3a.GetValue("WallpaperFolder", "My Documents");
			try
			{
				if (
					System.IO.Directory.Exists(globCHTEDefaultWallDir))
				{
					if (
						globCHTEDefaultWallDir.StartsWith(@"\")
						||
						globCHTEDefaultWallDir.EndsWith(@"\"))
					{
						char[] toTrim = {
							'\\',
							' '
						};
						globCHTEDefaultWallDir = globCHTEDefaultWallDir.Trim(toTrim);
					}
				}
				else
				{
					globCHTEDefaultWallDir = "My Documents";
				}

			}
			catch
			{
				globCHTEDefaultWallDir = "My Documents";
			}

			// Launcher path pattern: each value is read, null becomes empty, and anything shorter
			// than 4 characters is replaced by the install dir plus the executable name and
			// written back. With the default install dir this gives "\program
			// files\VelriTro\VelriTro.exe". Values of 4 or more characters are kept as they are.
			tempTORREROSpath = (string)_RegistryK3a.GetValue("CHTI.CHTS.callCHTS", "");
			if (tempTORREROSpath == null)
				tempTORREROSpath = "";

			if (tempTORREROSpath.Length < 4)
			{
				tempTORREROSpath = globInstallDirCHTS + "\\VelriTro.exe";
				_RegistryK3a.SetValue("CHTI.CHTS.callCHTS", tempTORREROSpath);
			}

			// callCHTSMode is seeded with the same executable path as callCHTS.
			tempTORREROSpath = (string)_RegistryK3a.GetValue("CHTI.CHTS.callCHTSMode", "");
			if (tempTORREROSpath == null)
				tempTORREROSpath = "";
			if (tempTORREROSpath.Length < 4)
			{
				tempTORREROSpath = globInstallDirCHTS + "\\VelriTro.exe"; ;
				_RegistryK3a.SetValue("CHTI.CHTS.callCHTSMode", tempTORREROSpath);
			}

			// The remaining launcher values use the same read, check and seed steps, each pointing
			// at its own executable in the install dir.
			tempTORREROSpath = (string)_RegistryK3a.GetValue("CHTI.CHTS.callTORREROSwitchGui", "");
			if (tempTORREROSpath == null)
				tempTORREROSpath = "";
			if (tempTORREROSpath.Length < 4)
			{
				tempTORREROSpath = globInstallDirCHTS + "\\TORREROSwitchGui.exe";
				_RegistryK3a.SetValue("CHTI.CHTS.callTORREROSwitchGui", tempTORREROSpath);
			}

			tempTORREROSpath = (string)_RegistryK3a.GetValue("CHTI.CHTS.callTORREROMaster", "");
			if (tempTORREROSpath == null)
				tempTORREROSpath = "";
			if (tempTORREROSpath.Length < 4)
			{
				tempTORREROSpath = globInstallDirCHTS + "\\TORREROMaster.exe";
				_RegistryK3a.SetValue("CHTI.CHTS.callTORREROMaster", tempTORREROSpath);
			}

			tempTORREROSpath = (string)_RegistryK3a.GetValue("CHTI.CHTS.callCHTSWallpaper", "");
			if (tempTORREROSpath == null)
				tempTORREROSpath = "";
			if (tempTORREROSpath.Length < 4)
			{
				tempTORREROSpath = globInstallDirCHTS + "\\CHTSWallpaper.exe";
				_RegistryK3a.SetValue("CHTI.CHTS.callCHTSWallpaper", tempTORREROSpath);
			}

			tempTORREROSpath = (string)_RegistryK3a.GetValue("CHTI.CHTS.callCHTSInvoker", "");
			if (tempTORREROSpath == null)
				tempTORREROSpath = "";
			if (tempTORREROSpath.Length < 4)
			{
				tempTORREROSpath = globInstallDirCHTS + "\\CHTSInvoker.exe";
				_RegistryK3a.SetValue("CHTI.CHTS.callCHTSInvoker", tempTORREROSpath);
			}

			tempTORREROSpath = (string)_RegistryK3a.GetValue("CHTI.CHTS.callCHTSGPRS", "");
			if (tempTORREROSpath == null)
				tempTORREROSpath = "";
			if (tempTORREROSpath.Length < 4)
			{
				tempTORREROSpath = globInstallDirCHTS + "\\CHTSGPRS.exe";
				_RegistryK3a.SetValue("CHTI.CHTS.callCHTSGPRS", tempTORREROSpath);
			}

			// Icon values are written only when Tout.Active was 0. ModeIcon is first seeded if it
			// is shorter than 4 characters, and is then overwritten from currentMode in any case.
			if (dwTemporaryModeActive == 0)
			{
				//HERE WE SET MODE ICON AS SAME AS PROFILE ICON BECAUSE OF "MANUALLY" MODE...
				tempTORREROSpath = (string)_RegistryK3a.GetValue("CHTI.CHTS.ModeIcon", "");
				if (tempTORREROSpath == null)
					tempTORREROSpath = "";
				if (tempTORREROSpath.Length < 4)
				{
					tempTORREROSpath = @"\windows\chtsmode_manually.png";
					_RegistryK3a.SetValue("CHTI.CHTS.ModeIcon", tempTORREROSpath);
				}

				//HERE WE SET INIT PROFILE ICON - Default
				tempTORREROSpath = @"\windows\chtsprofile_" + currentProfile + ".png";
				// The profile icon path embeds the profile key, so "SaveMyDay" gives
				// "\windows\chtsprofile_SaveMyDay.png". The quicklink icon is built the same way
				// with its own prefix.
				_RegistryK3a.SetValue("CHTI.CHTS.ProfileIcon", tempTORREROSpath);

				tempCHTSWallpaperpath = @"\windows\chtsprofilequicklink_" + currentProfile + ".png";
				_RegistryK3a.SetValue("CHTI.CHTS.ProfileQuicklinkIcon", tempCHTSWallpaperpath);

				//HERE WE SET MODE ICON - Default
				switch (currentMode)
				{
					// currentMode values 1 and 2 select the semi-automatic and automatic icons.
					// The value 0, and any value outside 1 and 2, falls to the manual icons.
					default:
						tempTORREROSpath = @"\windows\chtsmode_manually.png";
						tempCHTSWallpaperpath = @"\windows\chtsmodequicklink_manually.png";
						break;
					case 1:
						tempTORREROSpath = @"\windows\chtsmode_semiautomatic.png";
						tempCHTSWallpaperpath = @"\windows\chtsmodequicklink_semiautomatic.png";
						break;
					case 2:
						tempTORREROSpath = @"\windows\chtsmode_automatic.png";
						tempCHTSWallpaperpath = @"\windows\chtsmodequicklink_automatic.png";
						break;
				}
				_RegistryK3a.SetValue("CHTI.CHTS.ModeIcon", tempTORREROSpath);
				_RegistryK3a.SetValue("CHTI.CHTS.ModeQuicklinkIcon", tempCHTSWallpaperpath);

				//HERE WE SET QUICKLINK FALLBACK ICON
				tempCHTSWallpaperpath = @"\windows\chtsrefreshquicklinkicon_default.png";
				// The refresh and wallpaper quicklink icons are reset to their default files on
				// every start that reaches this block.
				_RegistryK3a.SetValue("CHTI.CHTS.RefreshQuicklinkIcon", tempCHTSWallpaperpath);

				//HERE WE SET WALL FALLBACK ICON
				tempCHTSWallpaperpath = @"\windows\chtswallpaperquicklinkicon_default.png";
				_RegistryK3a.SetValue("CHTI.CHTS.WallpaperQuicklinkIcon", tempCHTSWallpaperpath);
			}


			bool doWarning = false;

			// Version check: the current version value from _RegistryK3a is compared with
			// LastBaselinedTORRERO. On the first run the sentinel "firstchtsinstall" is replaced
			// by the current value and stored, so the two match and no warning follows.
			tempTORREROSpath = (string)_RegistryK3a.GetValue("TORRERO._Version", "firstchtsinstall");
			tempCHTSWallpaperpath = (string)_RegistryK2.GetValue("LastBaselinedTORRERO", "firstchtsinstall");
			if (tempCHTSWallpaperpath.Contains("firstchtsinstall"))
			{
				tempCHTSWallpaperpath = tempTORREROSpath;
				_RegistryK2.SetValue("LastBaselinedTORRERO", tempTORREROSpath);
			}

			// lastBaselinedAskAgain is read here but not used further in this method.
			int lastBaselinedAskAgain = (int)_RegistryK2.GetValue("LastBaselinedCHTaskagain", 0);

			// A mismatch raises doWarning and saves the old value in saveOldBaselineTo, unless the
			// app was started with a -switchmode variant or -savelayout. Example: stored "A" and
			// current "B" give doWarning = true and saveOldBaselineTo = "A".
			if (
				isSwitchModeArgument == false
				&&
				isSaveLayoutArgument == false
				&&
				tempCHTSWallpaperpath != tempTORREROSpath
			   )
			{
				doWarning = true;
				saveOldBaselineTo = tempCHTSWallpaperpath;
			}
			// Both keys are closed here. _RegistryK2 is reopened right away because
			// SDCardCHTSPath, the timeout prompt and the cleanup block still use it.
			_RegistryK3a.Close();
			_RegistryK2.Close();

			// The data folder is the storage root plus "_VelriTro", so "\SD\" becomes
			// "\SD\_VelriTro" and "\" becomes "\_VelriTro".
			singleCard = singleCard + "_VelriTro";

			_RegistryK2 = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
			if (_RegistryK2 != null)
			{
				_RegistryK2.SetValue("SDCardCHTSPath", singleCard);
			}

			RegistryKey _RegistryK4 = null;
			// Only an IOException from creating the folder is handled here. It shows a message
			// when extended messaging or the removability check is on, and it records the failing
			// path as LastError under the VelriTro key.
			if (System.IO.Directory.Exists(singleCard) == false)
			{
				try
				{
					System.IO.Directory.CreateDirectory(singleCard);
				}
				catch (System.IO.IOException)
				{
					if (is2ShowExtendedMessaging == 1 || check4SDCardIsRemoveable == 1)
					{
						SenseMessageBox.Show(lang.Get("ICM_COULDNOTCREATEDIR") + " " + singleCard + " " + lang.Get("ICM_PLZCHECKPATHSDCARD"), lang.Get("ICM_FILEIOERROR"), SenseMessageBoxButtons.OK);
					}
					_RegistryK4 = Registry.CurrentUser.CreateSubKey(_registryKey2);
					if (_RegistryK4 != null)
					{
						_RegistryK4.SetValue("LastError", "could not create Subdir" + singleCard);
						_RegistryK4.Close();
					}
				}
			}
			// The Logging folder and its CHTS_ProfileChanges subfolder are created under the data
			// folder. CreateDirectory accepts folders that already exist, and other errors are
			// ignored.
			try
			{
				System.IO.Directory.CreateDirectory(singleCard + @"\Logging");
			}
			catch
			{
			}
			try
			{
				System.IO.Directory.CreateDirectory(singleCard + @"\Logging\CHTS_ProfileChanges");
			}
			catch
			{
			}

			object instobject = null;
			// Settings are loaded after the data folder path has been stored as SDCardCHTSPath.
			// instobject is passed by reference and is not used again in this method.
			this.LoadCHTSSettingsMain(ref instobject);

			try
			{
				// A failure in CreateTempLocationAssignments is swallowed so startup continues.
				CreateTempLocationAssignments();
			}
			catch
			{
			}

			// The logging prompt appears only on a start without -savelayout or a -switchmode
			// variant. Yes turns both logging flags off in the registry, clears
			// dwCHTSLoggingActive and sets globalWarInEinemMoreItem; No or Cancel leave logging as
			// it is.
			if (isSaveLayoutArgument == false && isSwitchModeArgument == false)
			{
				try
				{
					RegistryKey _RegistryK5a = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\Settings");
					dwCHTSLoggingActive = (int)_RegistryK5a.GetValue("OnOffSettingsCHTSLogging", 0);
					int dwCHTSLayoutLoggingActive = (int)_RegistryK5a.GetValue("OnOffSettingsCHTSLayoutLogging", 0);
					if (dwCHTSLoggingActive == 1 || dwCHTSLayoutLoggingActive == 1)
					{
						string msg = lang.Get("IDC_LOGGING") + " " + lang.Get("IDS_ACTIVE") + ". " + lang.Get("IDC_SWITCHOFF") + @"?";
						if (SenseMessageBox.Show(msg, "CHTS", SenseMessageBoxButtons.YesNoCancel) == DialogResult.Yes)
						{
							dwCHTSLoggingActive = 0;
							globalWarInEinemMoreItem = true;
							try
							{
								_RegistryK5a.SetValue("OnOffSettingsCHTSLogging", 0);
								_RegistryK5a.SetValue("OnOffSettingsCHTSLayoutLogging", 0);
							}
							catch
							{
							}

						}
					}
					_RegistryK5a.Close();
				}
				catch
				{
				}
			}

			#region set profilenames in TORRERO object

			try
			{

				// The 22 profile keys: 13 named profiles followed by Special1 to Special9. The
				// catch below repeats the same list for its fallback.
				string[] arrayTORREROProfileBeforeNames = { 
					
                                              "SaveMyDay"
                                            , "GoodNite"
                                            , "SpareTime"
                                            , "Work4Me"
                                            , "WakeMeUp"
                                            , "GoodMorning"
                                            , "BonApetit"
                                            , "AfterNoon"
                                            , "GoodEvening"
                                            , "OnTheRoad"
                                            , "LetsGetLoud" 
                                            , "EnjoyTheSilence"
                                            , "NoData"
                                            , "Special1"
                                            , "Special2"
                                            , "Special3"
                                            , "Special4"
                                            , "Special5"
                                            , "Special6"
                                            , "Special7"
                                            , "Special8"
                                            , "Special9"

                };


				String tempString = "";
				String tempString2 = "";
				RegistryKey _RegistryK5b = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\Settings");
				RegistryKey _RegistryK9 = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");
				foreach (string eachProfile in arrayTORREROProfileBeforeNames)
				{
					// Name resolution per profile: a stored custom name wins. A stored value
					// shorter than 2 characters, or one still holding the untranslated prefix,
					// falls back to the translation, and an untranslated or too-short translation
					// falls back to the raw key. Example: no stored name for Work4Me and Get
					// returning "IDP_DEFAULT_1STLINE_WORK4ME" writes "Work4Me".
					tempString2 = lang.Get("IDP_DEFAULT_1STLINE_" + eachProfile.ToUpper());

					tempString = ((string)_RegistryK5b.GetValue("SettingsTextProfileName" + eachProfile, tempString2));
					if (tempString.Length < 2 || tempString.StartsWith("IDP_DEFAULT_1STLINE_") == true)
					{
						if (tempString2.StartsWith("IDP_DEFAULT_") || tempString2.Length < 2)
						{
							tempString = eachProfile;
						}
						else
						{
							tempString = tempString2;
						}
					}
					// Each result goes to CHTI.CHTS.ProfileName<key> in the shared key, for
					// example CHTI.CHTS.ProfileNameWork4Me.
					_RegistryK9.SetValue("CHTI.CHTS.ProfileName" + eachProfile, tempString);

				}

				_RegistryK9.Close();
				_RegistryK5b.Close();
			}
			catch
			{
				//fallback
				//set all at least to original default names
				string[] arrayTORREROProfileBeforeNames = { 
					
                                      "SaveMyDay"
                                    , "GoodNite"
                                    , "SpareTime"
                                    , "Work4Me"
                                    , "WakeMeUp"
                                    , "GoodMorning"
                                    , "BonApetit"
                                    , "AfterNoon"
                                    , "GoodEvening"
                                    , "OnTheRoad"
                                    , "LetsGetLoud" 
                                    , "EnjoyTheSilence"
                                    , "NoData"
                                    , "Special1"
                                    , "Special2"
                                    , "Special3"
                                    , "Special4"
                                    , "Special5"
                                    , "Special6"
                                    , "Special7"
                                    , "Special8"
                                    , "Special9"
                };
				// If anything in the loop above throws, every profile gets its raw key as its
				// name. Each write has its own try, so one failed write does not stop the rest.
				RegistryKey _RegistryK9 = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");
				foreach (string eachProfile in arrayTORREROProfileBeforeNames)
				{
					try
					{
						_RegistryK9.SetValue("CHTI.CHTS.ProfileName" + eachProfile, eachProfile);
					}
					catch
					{
					}
				}
				_RegistryK9.Close();

			}
			#endregion


			#region set labels QLs for language

			// Every label here follows one pattern: look up the translation, and if the result
			// starts with its key prefix or is shorter than 2 characters, use the built-in English
			// text instead. The block shares a single try, so a failure at one write skips the
			// remaining labels and the Close.
			try
			{
				string tempString = "";
				RegistryKey _RegistryK9 = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");

				//HeaderItems

				tempString = lang.Get("IDS_CHTLINKSWALL1");
				// Example: if Get("IDS_CHTLINKSWALL1") returns the key unchanged, "CHTS 1st Wall
				// Links" is written to CHTI.CHTS.TORREROLinksWall1.
				if (tempString.StartsWith("IDS_") || tempString.Length < 2)
				{
					tempString = "CHTS 1st Wall Links";
				}
				_RegistryK9.SetValue("CHTI.CHTS.TORREROLinksWall1", tempString);

				tempString = lang.Get("IDS_CHTLINKSWALL2");
				if (tempString.StartsWith("IDS_") || tempString.Length < 2)
				{
					tempString = "CHTS 2nd Wall Links";
				}
				_RegistryK9.SetValue("CHTI.CHTS.TORREROLinksWall2", tempString);

				tempString = lang.Get("IDS_CHTLINKSBASIC");
				if (tempString.StartsWith("IDS_") || tempString.Length < 2)
				{
					tempString = "CHTS Basic Links";
				}
				_RegistryK9.SetValue("CHTI.CHTS.TORREROLinksBasic", tempString);

				tempString = lang.Get("IDS_CHTLINKSJUMP");
				if (tempString.StartsWith("IDS_") || tempString.Length < 2)
				{
					tempString = "CHTS Profile Jumps";
				}
				_RegistryK9.SetValue("CHTI.CHTS.TORREROLinksJump", tempString);

				tempString = lang.Get("IDS_CHTLINKSJUMPSPECIAL");
				if (tempString.StartsWith("IDS_") || tempString.Length < 2)
				{
					tempString = "CHTS Special Profile Jumps";
				}
				_RegistryK9.SetValue("CHTI.CHTS.TORREROLinksJumpSpecial", tempString);

				tempString = lang.Get("IDS_CHTLINKSTOGGLES");
				if (tempString.StartsWith("IDS_") || tempString.Length < 2)
				{
					tempString = "CHTS Toggles";
				}
				_RegistryK9.SetValue("CHTI.CHTS.TORREROLinksToggles", tempString);

				tempString = lang.Get("IDS_CHTLINKSADDITIONAL");
				if (tempString.StartsWith("IDS_") || tempString.Length < 2)
				{
					tempString = "CHTS Additional Links";
				}
				_RegistryK9.SetValue("CHTI.CHTS.TORREROLinksAdditional", tempString);


				//Forelayer Quicklink


				tempString = lang.Get("IDQ_FORELAYERVISIBILITY");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Forelayer visibility";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_FORELAYERVISIBILITY", tempString);

				// For joined labels the prefix test sees only the start of the combined text, so
				// the English fallback is chosen when the first key is untranslated. For example,
				// "IDQ_NEW IDQ_NEWFORELAYER" becomes "New Forelayer".
				tempString = lang.Get("IDQ_NEW") + " " + lang.Get("IDQ_NEWFORELAYER");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Forelayer";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFORELAYER", tempString);

				tempString = lang.Get("IDQ_NEW") + " " + lang.Get("IDQ_NEWHOMETABWALL");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Home Wall";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWHOMETABWALL", tempString);

				tempString = lang.Get("IDQ_NEW") + " " + lang.Get("IDQ_NEWLOCKSCREENWALL");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Lock Wall";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLOCKSCREENWALL", tempString);

				tempString = lang.Get("IDQ_NEW") + " " + lang.Get("IDQ_NEWTODAYWALL");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Today Wall";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWTODAYWALL", tempString);





				// The step labels join a target key with a step key. The same layout repeats for
				// P1, M1, RANDOM, P10, M10, P100 and M100 across forelayer, home, lock, today and
				// all walls.
				tempString = lang.Get("IDQ_NEWFORELAYER") + " " + lang.Get("IDQ_P1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Forelayer +1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFORELAYER_P1", tempString);

				tempString = lang.Get("IDQ_NEWHOMETABWALL") + " " + lang.Get("IDQ_P1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Home Wall +1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWHOMETABWALL_P1", tempString);

				tempString = lang.Get("IDQ_NEWLOCKSCREENWALL") + " " + lang.Get("IDQ_P1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Lock Wall +1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLOCKSCREENWALL_P1", tempString);

				tempString = lang.Get("IDQ_NEWTODAYWALL") + " " + lang.Get("IDQ_P1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Today Wall +1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWTODAYWALL_P1", tempString);

				tempString = lang.Get("IDQ_NEWWALL") + " " + lang.Get("IDQ_P1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Walls +1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWWALL_P1", tempString);


				tempString = lang.Get("IDQ_NEWFORELAYER") + " " + lang.Get("IDQ_M1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Forelayer -1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFORELAYER_M1", tempString);

				tempString = lang.Get("IDQ_NEWHOMETABWALL") + " " + lang.Get("IDQ_M1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Home Wall -1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWHOMETABWALL_M1", tempString);

				tempString = lang.Get("IDQ_NEWLOCKSCREENWALL") + " " + lang.Get("IDQ_M1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Lock Wall -1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLOCKSCREENWALL_M1", tempString);

				tempString = lang.Get("IDQ_NEWTODAYWALL") + " " + lang.Get("IDQ_M1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Today Wall -1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWTODAYWALL_M1", tempString);

				tempString = lang.Get("IDQ_NEWWALL") + " " + lang.Get("IDQ_M1");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Walls -1";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWWALL_M1", tempString);


				tempString = lang.Get("IDQ_NEWFORELAYER") + " " + lang.Get("IDQ_RANDOM");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Forelayer random";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFORELAYER_RANDOM", tempString);

				tempString = lang.Get("IDQ_NEWHOMETABWALL") + " " + lang.Get("IDQ_RANDOM");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Home Wall random";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWHOMETABWALL_RANDOM", tempString);

				tempString = lang.Get("IDQ_NEWLOCKSCREENWALL") + " " + lang.Get("IDQ_RANDOM");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Lock Wall random";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLOCKSCREENWALL_RANDOM", tempString);

				tempString = lang.Get("IDQ_NEWTODAYWALL") + " " + lang.Get("IDQ_RANDOM");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Today Wall random";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWTODAYWALL_RANDOM", tempString);

				tempString = lang.Get("IDQ_NEWWALL") + " " + lang.Get("IDQ_RANDOM");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Walls random";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWWALL_RANDOM", tempString);



				// First and last wall labels use single keys and are stored under the
				// QL_NEWFIRSTWALL and QL_NEWLASTWALL names.
				tempString = lang.Get("IDQ_FIRSTWALL");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "First Walls";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFIRSTWALL", tempString);

				tempString = lang.Get("IDQ_LASTWALL");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Last Walls";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLASTWALL", tempString);


				tempString = lang.Get("IDQ_NEWFORELAYER") + " " + lang.Get("IDQ_P10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Forelayer +10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFORELAYER_P10", tempString);

				tempString = lang.Get("IDQ_NEWHOMETABWALL") + " " + lang.Get("IDQ_P10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Home Wall +10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWHOMETABWALL_P10", tempString);

				tempString = lang.Get("IDQ_NEWLOCKSCREENWALL") + " " + lang.Get("IDQ_P10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Lock Wall +10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLOCKSCREENWALL_P10", tempString);

				tempString = lang.Get("IDQ_NEWTODAYWALL") + " " + lang.Get("IDQ_P10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Today Wall +10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWTODAYWALL_P10", tempString);

				tempString = lang.Get("IDQ_NEWWALL") + " " + lang.Get("IDQ_P10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Walls +10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWWALL_P10", tempString);


				tempString = lang.Get("IDQ_NEWFORELAYER") + " " + lang.Get("IDQ_M10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Forelayer -10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFORELAYER_M10", tempString);

				tempString = lang.Get("IDQ_NEWHOMETABWALL") + " " + lang.Get("IDQ_M10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Home Wall -10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWHOMETABWALL_M10", tempString);

				tempString = lang.Get("IDQ_NEWLOCKSCREENWALL") + " " + lang.Get("IDQ_M10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Lock Wall -10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLOCKSCREENWALL_M10", tempString);

				tempString = lang.Get("IDQ_NEWTODAYWALL") + " " + lang.Get("IDQ_M10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Today Wall -10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWTODAYWALL_M10", tempString);

				tempString = lang.Get("IDQ_NEWWALL") + " " + lang.Get("IDQ_M10");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Walls -10";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWWALL_M10", tempString);


				tempString = lang.Get("IDQ_NEWFORELAYER") + " " + lang.Get("IDQ_P100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Forelayer +100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFORELAYER_P100", tempString);

				tempString = lang.Get("IDQ_NEWHOMETABWALL") + " " + lang.Get("IDQ_P100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Home Wall +100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWHOMETABWALL_P100", tempString);

				tempString = lang.Get("IDQ_NEWLOCKSCREENWALL") + " " + lang.Get("IDQ_P100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Lock Wall +100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLOCKSCREENWALL_P100", tempString);

				tempString = lang.Get("IDQ_NEWTODAYWALL") + " " + lang.Get("IDQ_P100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Today Wall +100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWTODAYWALL_P100", tempString);

				tempString = lang.Get("IDQ_NEWWALL") + " " + lang.Get("IDQ_P100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Walls +100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWWALL_P100", tempString);


				tempString = lang.Get("IDQ_NEWFORELAYER") + " " + lang.Get("IDQ_M100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Forelayer -100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWFORELAYER_M100", tempString);

				tempString = lang.Get("IDQ_NEWHOMETABWALL") + " " + lang.Get("IDQ_M100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Home Wall -100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWHOMETABWALL_M100", tempString);

				tempString = lang.Get("IDQ_NEWLOCKSCREENWALL") + " " + lang.Get("IDQ_M100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Lock Wall -100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWLOCKSCREENWALL_M100", tempString);

				tempString = lang.Get("IDQ_NEWTODAYWALL") + " " + lang.Get("IDQ_M100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Today Wall -100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWTODAYWALL_M100", tempString);

				tempString = lang.Get("IDQ_NEWWALL") + " " + lang.Get("IDQ_M100");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "New Walls -100";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NEWWALL_M100", tempString);




				// The backlight, mode, network, logging, layout and settings labels that follow
				// all use single keys with the same fallback rule.
				tempString = lang.Get("IDQ_AUTOBACKLIGHTON");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Auto Backlight";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_AUTOBACKLIGHTON", tempString);

				tempString = lang.Get("IDQ_BACKLIGHTLOWER");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Backlight -";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_BACKLIGHTLOWER", tempString);

				tempString = lang.Get("IDQ_BACKLIGHTHIGHER");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Backlight +";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_BACKLIGHTHIGHER", tempString);

				tempString = lang.Get("IDQ_BACKLIGHTLOW");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Backlight low";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_BACKLIGHTLOW", tempString);

				tempString = lang.Get("IDQ_BACKLIGHTMEDIUM");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Backlight medium";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_BACKLIGHTMEDIUM", tempString);

				tempString = lang.Get("IDQ_BACKLIGHTHIGH");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Backlight high";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_BACKLIGHTHIGH", tempString);


				tempString = lang.Get("IDQ_MANUALLYMODE");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Manually Mode";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_MANUALLYMODE", tempString);
				tempString = lang.Get("IDQ_SEMIAUTOMODE");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Semi-Auto Mode";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SEMIAUTOMODE", tempString);
				tempString = lang.Get("IDQ_AUTOMATICALLYMODE");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Automatically Mode";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_AUTOMATICALLYMODE", tempString);



				tempString = lang.Get("IDQ_SWITCH3GAUTOON");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "3G-auto switch";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SWITCH3GAUTOON", tempString);

				tempString = lang.Get("IDQ_SWITCH3GONLYON");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "3G-only switch";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SWITCH3GONLYON", tempString);

				tempString = lang.Get("IDQ_SWITCH2GON");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "2G switch";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SWITCH2GON", tempString);

				tempString = lang.Get("IDQ_SWITCHPROFILE");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Switch Profile";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SWITCHPROFILE", tempString);

				tempString = lang.Get("IDQ_SWITCHMODE");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Switch Mode";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SWITCHMODE", tempString);

				tempString = lang.Get("IDQ_REFRESHPROFILE");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Refresh Profile";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_REFRESHPROFILE", tempString);

				tempString = lang.Get("IDQ_SWITCHWALLS");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Switch Wallpapers";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SWITCHWALLS", tempString);

				tempString = lang.Get("IDQ_TOGGLE2G3G");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Toggle 2G/3G";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_TOGGLE2G3G", tempString);

				tempString = lang.Get("IDQ_WIFIONSTANDBY");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Wifi on standby";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_WIFIONSTANDBY", tempString);

				tempString = lang.Get("IDQ_NETWORK");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Network";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NETWORK", tempString);

				tempString = lang.Get("IDQ_NODATA");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "No Data";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_NODATA", tempString);

				tempString = lang.Get("IDQ_AUTOLIGHT");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Automatic Backlight";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_AUTOLIGHT", tempString);


				tempString = lang.Get("IDQ_PROXIMITYONLOCK");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "Proximity on Lock";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_PROXIMITYONLOCK", tempString);


				tempString = lang.Get("IDQ_CHTSTATELOG");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "chtstate logging";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_CHTSTATELOG", tempString);

				tempString = lang.Get("IDQ_WALLCHANGEACTIVE");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "wall change active";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_WALLCHANGEACTIVE", tempString);


				tempString = lang.Get("IDQ_SAVELAYOUT");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "save layout";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SAVELAYOUT", tempString);

				tempString = lang.Get("IDQ_RESTORELAYOUT");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "restore layout";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_RESTORELAYOUT", tempString);


				tempString = lang.Get("IDQ_SAVESETTINGS");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "save settings";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_SAVESETTINGS", tempString);

				tempString = lang.Get("IDQ_RESTORESETTINGS");
				if (tempString.StartsWith("IDQ_") || tempString.Length < 2)
				{
					tempString = "restore settings";
				}
				_RegistryK9.SetValue("CHTI.CHTS.QL_RESTORESETTINGS", tempString);

				// Reached only when every label write above succeeded.
				_RegistryK9.Close();
			}
			catch
			{
			}
			#endregion

			//collect the available emailaccount names to select them within corresponding profiles - all email accounts except "ActiveSync"
			try
			{
				// Collects the names of the Pocket Outlook e-mail accounts into
				// arrlistEmailAccounts, skipping the account named ActiveSync (compared
				// case-insensitively). Names are appended to whatever the list already holds. A
				// failure keeps the names added so far and skips Dispose.
				OutlookSession session = new OutlookSession();
				EmailAccountCollection coll = session.EmailAccounts;
				foreach (EmailAccount oMail in coll)
				{
					if (string.Compare(oMail.Name, "ActiveSync", true) != 0)
					{
						arrlistEmailAccounts.Add(oMail.Name);
					}
				}

				session.Dispose();
			}
			catch
			{ }

			#region Baseline check / init
			baselineFilesFound = false;
			string registryKey2 = @"Software\HTC\Manila";
			// RegistryK2, without the underscore, is a LocalMachine key and is separate from
			// _RegistryK2. Its Version value names the baseline folder, and a value shorter than 3
			// characters becomes "NoVersion".
			RegistryKey RegistryK2 = Registry.LocalMachine.CreateSubKey(registryKey2);
			string version = (string)RegistryK2.GetValue("Version", "00");
			if (version.Length < 3)
				version = "NoVersion";
			try
			{

				// Example: data folder "\SD\_VelriTro" with version "NoVersion" gives
				// "\SD\_VelriTro\Baseline.NoVersion". Splitting path + "\*" with GetDirectoryName
				// and GetFileName yields that folder and the pattern "*", so the baseline counts
				// as found only when the folder exists and holds more than 2 files.
				String settingFile2 = singleCard + @"\Baseline." + version;
				if (Directory.Exists(settingFile2) == true &&
				System.IO.Directory.GetFiles(Path.GetDirectoryName(settingFile2 + @"\*"), Path.GetFileName(settingFile2 + @"\*")).Length > 2)
				{
					baselineFilesFound = true;
					// isBaselineSaved is only ever raised in this method, never cleared.
					isBaselineSaved = true;

				}
			}
			catch
			{
			}
			#endregion

			try
			{
				// Leftover null_velritro folders are deleted together with their contents, and
				// errors are ignored.
				if (System.IO.Directory.Exists(@"\null_velritro") == true)
				{
					System.IO.Directory.Delete(@"\null_velritro", true);
				}
				if (System.IO.Directory.Exists(singleCard + @"null_velritro") == true)
				{
					System.IO.Directory.Delete(singleCard + @"null_velritro", true);
				}
			}
			catch
			{
			}

			// These three locals are the arguments reused for every initit call below. tempText2
			// is passed by ref and read back to choose between the normal and the _off thumbnail.
			string tempText2 = "0", tempText5 = "Main";
			int tempInt1 = 0;


			// Three hidden items of height 0 are added first. They stay hidden here and serve as
			// targets that the end of the method focuses before ShowChildren, so a sub-page opens
			// directly.
			itmMainInvisibleRunMode = new SensePanelMoreItem("MainRunMode");
			itmMainInvisibleRunMode.ButtonAnimation = _buttonAnimation;
			itmMainInvisibleRunMode.ProcessEntireButton = _processEntireButton;
			itmMainInvisibleRunMode.PrimaryText = @"INVISIBLE";
			itmMainInvisibleRunMode.Height = 0;
			itmMainInvisibleRunMode.Visible = false;
			itmMainInvisibleRunMode.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
			this.senseListCtrl.AddItem(itmMainInvisibleRunMode);

			itmMainInvisibleLayout = new SensePanelMoreItem("MainInvisibleLayout");
			itmMainInvisibleLayout.ButtonAnimation = _buttonAnimation;
			itmMainInvisibleLayout.ProcessEntireButton = _processEntireButton;
			itmMainInvisibleLayout.PrimaryText = @"INVISIBLE";
			itmMainInvisibleLayout.Height = 0;
			itmMainInvisibleLayout.Visible = false;
			itmMainInvisibleLayout.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
			this.senseListCtrl.AddItem(itmMainInvisibleLayout);

			itmMainInvisibleStoreRestoreSettings = new SensePanelMoreItem("MainInvisibleStoreRestoreSettings");
			itmMainInvisibleStoreRestoreSettings.ButtonAnimation = _buttonAnimation;
			itmMainInvisibleStoreRestoreSettings.ProcessEntireButton = _processEntireButton;
			itmMainInvisibleStoreRestoreSettings.PrimaryText = @"INVISIBLE";
			itmMainInvisibleStoreRestoreSettings.Height = 0;
			itmMainInvisibleStoreRestoreSettings.Visible = false;
			itmMainInvisibleStoreRestoreSettings.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
			this.senseListCtrl.AddItem(itmMainInvisibleStoreRestoreSettings);

			#region Main heading; States
			// Divider names take a running counter formatted "0#", so 0 gives "DividerItem00" and
			// 12 gives "DividerItem12". _itmCounter is post-incremented, so each divider gets the
			// next number.
			this.senseListCtrl.AddItem(new SensePanelDividerItem(
					("DividerItem" + (_itmCounter++).ToString("0#")),
					lang.Get("IDS_SCHEDULEMODE") + " " + currentProfileAlias + ")"));

			#region moreitem
			// SPMI_TIME shows the current mode. currentMode 2 and 1 select automatic and
			// semi-automatic, and 0 or any other value shows manual. The item is kept in a local
			// so that -switchmode can focus it at the end of the method.
			SensePanelMoreItem SPMI_TIME = new SensePanelMoreItem("MainMode");
			SPMI_TIME.ButtonAnimation = _buttonAnimation;
			SPMI_TIME.ProcessEntireButton = _processEntireButton;
			SPMI_TIME.PrimaryText = lang.Get("IDS_CURRENT_MODE");
			switch (currentMode)
			{
				case 2:
					temp_img = GetCHTSAppImage("automatic");
					SPMI_TIME.Thumbnail = temp_img;
					SPMI_TIME.SecondaryText = lang.Get("IDS_AUTOMATICALLY");
					break;
				case 1:
					temp_img = GetCHTSAppImage("semiautomatic");
					SPMI_TIME.Thumbnail = temp_img;
					SPMI_TIME.SecondaryText = lang.Get("IDS_SEMIAUTO");
					break;
				default:
					temp_img = GetCHTSAppImage("manually");
					SPMI_TIME.Thumbnail = temp_img;
					SPMI_TIME.SecondaryText = lang.Get("IDS_MANUALLY");
					break;
			}
			SPMI_TIME.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
			this.senseListCtrl.AddItem(SPMI_TIME);
			#endregion
			#region MainLocationEvents
			//moreitem
			if (dwRunModeCheckBoxLocEvents != 0)
			{
				// Added only when the location-events run-mode flag is nonzero. The secondary text
				// is the location-switch string when OnOffLocationAwarenessGenerally is 1 or the
				// key cannot be read, and the off text otherwise.
				itmMainLocationEvents = new SensePanelMoreItem("MainLocationEvents");
				itmMainLocationEvents.ButtonAnimation = _buttonAnimation;
				itmMainLocationEvents.ProcessEntireButton = _processEntireButton;
				itmMainLocationEvents.PrimaryText = lang.Get("IDS_MAINLOCATIONEVENTS");
				try
				{
					RegistryKey _RegistryK4temp = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\LocationEvents");
					int OnOffLocationAwarenessGenerally = (int)_RegistryK4temp.GetValue("OnOffLocationAwarenessGenerally", 0);
					if (OnOffLocationAwarenessGenerally == 1)
					{
						itmMainLocationEvents.SecondaryText = lang.Get("IDS_PROFILESWITCHBECAUSEOFLOCATION");
					}
					else
					{
						itmMainLocationEvents.SecondaryText = lang.Get("IDC_OFF");
					}
					_RegistryK4temp.Close();
				}
				catch
				{
					itmMainLocationEvents.SecondaryText = lang.Get("IDS_PROFILESWITCHBECAUSEOFLOCATION");
				}
				temp_img = GetCHTSAppImage("locationevent");

				itmMainLocationEvents.Thumbnail = temp_img;
				itmMainLocationEvents.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				this.senseListCtrl.AddItem(itmMainLocationEvents);
			}
			#endregion
			#region settings
			//moreitem
			SensePanelMoreItem itmMainSettings = new SensePanelMoreItem("MainSettings");
			// The settings entry is added on every start, independent of the run-mode flags.
			itmMainSettings.ButtonAnimation = _buttonAnimation;
			itmMainSettings.ProcessEntireButton = _processEntireButton;
			itmMainSettings.PrimaryText = lang.Get("IDS_MAINSETTINGS");
			itmMainSettings.SecondaryText = lang.Get("IDS_GLOBALSETTINGS");
			temp_img = GetCHTSAppImage("settings");

			itmMainSettings.Thumbnail = temp_img;
			itmMainSettings.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
			this.senseListCtrl.AddItem(itmMainSettings);

			#endregion
			#endregion

			#region Main profiles
			// _RegistryK20 (the Settings subkey) supplies the custom texts and visibility flags
			// for every profile item below.
			RegistryKey _RegistryK20 = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro\Settings");
			// The profiles divider embeds the run-mode label chosen by the switch above, in
			// parentheses.
			this.senseListCtrl.AddItem(new SensePanelDividerItem(
							("DividerItem" + (_itmCounter++).ToString("0#")),
								lang.Get("IDS_MAINPROFILES") + " (" + lang.Get("IDS_RUNMODE") + ": " + tempRMvalue + ")"));


			// The itm* profile fields are not created here, only configured and added, so they
			// must already be non-null. With is2ShowProfileNameInFirstLine = 1 the custom name is
			// followed by "(key)" on the first line. A stored "0" means use the default: a first
			// line "0" gives "0 (SaveMyDay)", which is then replaced by the translated default
			// plus " (SaveMyDay)".
			itmMainSAVEMYDAY.ButtonAnimation = _buttonAnimation;
			itmMainSAVEMYDAY.ProcessEntireButton = _processEntireButton;
			if (is2ShowProfileNameInFirstLine == 1)
			{
				itmMainSAVEMYDAY.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSaveMyDay", lang.Get("IDP_DEFAULT_1STLINE_SAVEMYDAY"))) + " (SaveMyDay)";
				itmMainSAVEMYDAY.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSaveMyDay2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SAVEMYDAY")));
				if (itmMainSAVEMYDAY.PrimaryText == "0 (SaveMyDay)")
				{
					itmMainSAVEMYDAY.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SAVEMYDAY") + " (SaveMyDay)";
				}
				if (itmMainSAVEMYDAY.SecondaryText == "0")
				{
					itmMainSAVEMYDAY.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SAVEMYDAY");
				}
			}
			else
			{
				itmMainSAVEMYDAY.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSaveMyDay", lang.Get("IDP_DEFAULT_1STLINE_SAVEMYDAY")));
				itmMainSAVEMYDAY.SecondaryText = "(SaveMyDay) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSaveMyDay2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SAVEMYDAY")));
				// In second-line mode the key goes at the front of the second line, so a stored
				// second line "0" shows as "(SaveMyDay) 0" and is replaced by "(SaveMyDay) " plus
				// the translated default.
				if (itmMainSAVEMYDAY.PrimaryText == "0")
				{
					itmMainSAVEMYDAY.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SAVEMYDAY");
				}
				if (itmMainSAVEMYDAY.SecondaryText == "(SaveMyDay) 0")
				{
					itmMainSAVEMYDAY.SecondaryText = "(SaveMyDay) " + lang.Get("IDP_DEFAULT_2NDLINE_SAVEMYDAY");
				}
			}
			// SaveMyDay uses its normal thumbnail on every start; no initit call is made for it.
			temp_img = GetCHTSAppImage("savemyday");
			itmMainSAVEMYDAY.Thumbnail = temp_img;
			itmMainSAVEMYDAY.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
			this.senseListCtrl.AddItem(itmMainSAVEMYDAY);

			// mainmoreitem_height takes SaveMyDay's height as it stands after AddItem.
			mainmoreitem_height = itmMainSAVEMYDAY.Height;

			// GoodNite belongs to the main section, so it is added regardless of the run-mode
			// flags and has no visibility setting.
			itmMainGOODNITE.ButtonAnimation = _buttonAnimation;
			itmMainGOODNITE.ProcessEntireButton = _processEntireButton;
			if (is2ShowProfileNameInFirstLine == 1)
			{
				itmMainGOODNITE.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodNite", lang.Get("IDP_DEFAULT_1STLINE_GOODNITE"))) + " (GoodNite)";
				itmMainGOODNITE.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodNite2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_GOODNITE")));
				if (itmMainGOODNITE.PrimaryText == "0 (GoodNite)")
				{
					itmMainGOODNITE.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_GOODNITE") + " (GoodNite)";
				}
				if (itmMainGOODNITE.SecondaryText == "0")
				{
					itmMainGOODNITE.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_GOODNITE");
				}
			}
			else
			{
				itmMainGOODNITE.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodNite", lang.Get("IDP_DEFAULT_1STLINE_GOODNITE")));
				itmMainGOODNITE.SecondaryText = "(GoodNite) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodNite2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_GOODNITE")));
				if (itmMainGOODNITE.PrimaryText == "0")
				{
					itmMainGOODNITE.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_GOODNITE");
				}
				if (itmMainGOODNITE.SecondaryText == "(GoodNite) 0")
				{
					itmMainGOODNITE.SecondaryText = "(GoodNite) " + lang.Get("IDP_DEFAULT_2NDLINE_GOODNITE");
				}
			}
			// initit receives "Main", 1 and tempText2 by ref. A result of "1" selects the normal
			// thumbnail and anything else the _off one. GoodNite starts with "1", so it keeps the
			// normal image unless initit changes the value; the profiles below start with "0".
			tempText5 = "Main";;
			tempInt1 = 1;
			tempText2 = "1";
			initit(itmMainGOODNITE, tempText5, tempInt1, ref tempText2);

			switch (tempText2)
			{
				case "1":
					temp_img = GetCHTSAppImage("goodnite");
					break;
				default:
					temp_img = GetCHTSAppImage("goodnite_off");
					break;
			}
			itmMainGOODNITE.Thumbnail = temp_img;
			itmMainGOODNITE.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
			this.senseListCtrl.AddItem(itmMainGOODNITE);


			// The sub-profile section is built only when RunModeCheckBoxSubProfiles is nonzero. An
			// item is hidden (Height 0, Visible false) when its SettingsCheckVisibleProfile<KEY>
			// value is 0, and a missing value counts as 1. atLeastOneSubVisible records whether
			// any item stayed visible.
			SensePanelDividerItem itmSPDI_SUBPROFILES = null;
			bool atLeastOneSubVisible = false;
			if (dwRunModeCheckBoxSubProfiles != 0)
			{
				// The divider is kept in itmSPDI_SUBPROFILES so it can be hidden later if every
				// item in the section turns out hidden.
				this.senseListCtrl.AddItem(itmSPDI_SUBPROFILES = new SensePanelDividerItem(
					("DividerItem" + (_itmCounter++).ToString("0#")), lang.Get("IDS_SUBPROFILES")));

				itmSPARETIME.ButtonAnimation = _buttonAnimation;
				itmSPARETIME.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPARETIME.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpareTime", lang.Get("IDP_DEFAULT_1STLINE_SPARETIME"))) + " (SpareTime)";
					itmSPARETIME.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpareTime2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPARETIME")));
					if (itmSPARETIME.PrimaryText == "0 (SpareTime)")
					{
						itmSPARETIME.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPARETIME") + " (SpareTime)";
					}
					if (itmSPARETIME.SecondaryText == "0")
					{
						itmSPARETIME.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPARETIME");
					}
				}
				else
				{
					itmSPARETIME.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpareTime", lang.Get("IDP_DEFAULT_1STLINE_SPARETIME")));
					itmSPARETIME.SecondaryText = "(SpareTime) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpareTime2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPARETIME")));
					if (itmSPARETIME.PrimaryText == "0")
					{
						itmSPARETIME.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPARETIME");
					}
					if (itmSPARETIME.SecondaryText == "(SpareTime) 0")
					{
						itmSPARETIME.SecondaryText = "(SpareTime) " + lang.Get("IDP_DEFAULT_2NDLINE_SPARETIME");
					}
				}
				tempText5 = "Main";;
				tempInt1 = 1;
				tempText2 = "0";
				// As with GoodNite, tempText2 after initit picks the thumbnail, but here it starts
				// at "0", so the _off image is used unless initit returns "1".
				initit(itmSPARETIME, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("sparetime");
						break;
					default:
						temp_img = GetCHTSAppImage("sparetime_off");
						break;
				}
				itmSPARETIME.Thumbnail = temp_img;
				itmSPARETIME.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				// Hidden items are still added to the list, so the section keeps its full set of
				// entries; only their height and visibility differ.
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPARETIME", 1) == 0)
				{
					itmSPARETIME.Height = 0;
					itmSPARETIME.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmSPARETIME);


				itmWORK4ME.ButtonAnimation = _buttonAnimation;
				itmWORK4ME.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmWORK4ME.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameWork4Me", lang.Get("IDP_DEFAULT_1STLINE_WORK4ME"))) + " (Work4Me)";
					itmWORK4ME.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameWork4Me2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_WORK4ME")));
					if (itmWORK4ME.PrimaryText == "0 (Work4Me)")
					{
						itmWORK4ME.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_WORK4ME") + " (Work4Me)";
					}
					if (itmWORK4ME.SecondaryText == "0")
					{
						itmWORK4ME.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_WORK4ME");
					}

				}
				else
				{
					itmWORK4ME.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameWork4Me", lang.Get("IDP_DEFAULT_1STLINE_WORK4ME")));
					itmWORK4ME.SecondaryText = "(Work4Me) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameWork4Me2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_WORK4ME")));
					if (itmWORK4ME.PrimaryText == "0")
					{
						itmWORK4ME.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_WORK4ME");
					}
					if (itmWORK4ME.SecondaryText == "(Work4Me) 0")
					{
						itmWORK4ME.SecondaryText = "(Work4Me) " + lang.Get("IDP_DEFAULT_2NDLINE_WORK4ME");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				// Work4Me repeats the SpareTime steps with its own keys. For example, second-line
				// mode with no stored texts shows the translated first line and "(Work4Me) " plus
				// the translated second line.
				initit(itmWORK4ME, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("work4me");
						break;
					default:
						temp_img = GetCHTSAppImage("work4me_off");
						break;
				}
				itmWORK4ME.Thumbnail = temp_img;
				itmWORK4ME.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileWORK4ME", 1) == 0)
				{
					itmWORK4ME.Height = 0;
					itmWORK4ME.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmWORK4ME);


				itmWAKEMEUP.ButtonAnimation = _buttonAnimation;
				itmWAKEMEUP.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmWAKEMEUP.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameWakeMeUp", lang.Get("IDP_DEFAULT_1STLINE_WAKEMEUP"))) + " (WakeMeUp)";
					itmWAKEMEUP.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameWakeMeUp2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_WAKEMEUP")));
					if (itmWAKEMEUP.PrimaryText == "0 (WakeMeUp)")
					{
						itmWAKEMEUP.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_WAKEMEUP") + " (WakeMeUp)";
					}
					if (itmWAKEMEUP.SecondaryText == "0")
					{
						itmWAKEMEUP.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_WAKEMEUP");
					}

				}
				else
				{
					itmWAKEMEUP.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameWakeMeUp", lang.Get("IDP_DEFAULT_1STLINE_WAKEMEUP")));
					itmWAKEMEUP.SecondaryText = "(WakeMeUp) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameWakeMeUp2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_WAKEMEUP")));
					if (itmWAKEMEUP.PrimaryText == "0")
					{
						itmWAKEMEUP.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_WAKEMEUP");
					}
					if (itmWAKEMEUP.SecondaryText == "(WakeMeUp) 0")
					{
						itmWAKEMEUP.SecondaryText = "(WakeMeUp) " + lang.Get("IDP_DEFAULT_2NDLINE_WAKEMEUP");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmWAKEMEUP, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("wakemeup");
						break;
					default:
						temp_img = GetCHTSAppImage("wakemeup_off");
						break;
				}
				itmWAKEMEUP.Thumbnail = temp_img;
				itmWAKEMEUP.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				// The visibility key uses the upper-case profile key, for example
				// SettingsCheckVisibleProfileWAKEMEUP, while the text keys use the mixed-case key
				// such as SettingsTextProfileNameWakeMeUp.
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileWAKEMEUP", 1) == 0)
				{
					itmWAKEMEUP.Height = 0;
					itmWAKEMEUP.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmWAKEMEUP);


				itmGOODMORNING.ButtonAnimation = _buttonAnimation;
				itmGOODMORNING.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmGOODMORNING.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodMorning", lang.Get("IDP_DEFAULT_1STLINE_GOODMORNING"))) + " (GoodMorning)";
					itmGOODMORNING.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodMorning2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_GOODMORNING")));
					if (itmGOODMORNING.PrimaryText == "0 (GoodMorning)")
					{
						itmGOODMORNING.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_GOODMORNING") + " (GoodMorning)";
					}
					if (itmGOODMORNING.SecondaryText == "0")
					{
						itmGOODMORNING.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_GOODMORNING");
					}
				}
				else
				{
					itmGOODMORNING.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodMorning", lang.Get("IDP_DEFAULT_1STLINE_GOODMORNING")));
					itmGOODMORNING.SecondaryText = "(GoodMorning) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodMorning2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_GOODMORNING")));
					if (itmGOODMORNING.PrimaryText == "0")
					{
						itmGOODMORNING.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_GOODMORNING");
					}
					if (itmGOODMORNING.SecondaryText == "(GoodMorning) 0")
					{
						itmGOODMORNING.SecondaryText = "(GoodMorning) " + lang.Get("IDP_DEFAULT_2NDLINE_GOODMORNING");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmGOODMORNING, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("goodmorning");
						break;
					default:
						temp_img = GetCHTSAppImage("goodmorning_off");
						break;
				}
				itmGOODMORNING.Thumbnail = temp_img;
				itmGOODMORNING.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				// A stored 0 hides GoodMorning; any other stored value, or none at all, keeps it
				// visible and marks the section as having a visible item.
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileGOODMORNING", 1) == 0)
				{
					itmGOODMORNING.Height = 0;
					itmGOODMORNING.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmGOODMORNING);


				itmBONAPETIT.ButtonAnimation = _buttonAnimation;
				itmBONAPETIT.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmBONAPETIT.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameBonApetit", lang.Get("IDP_DEFAULT_1STLINE_BONAPETIT"))) + " (BonApetit)";
					itmBONAPETIT.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameBonApetit2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_BONAPETIT")));
					if (itmBONAPETIT.PrimaryText == "0 (BonApetit)")
					{
						itmBONAPETIT.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_BONAPETIT") + " (BonApetit)";
					}
					if (itmBONAPETIT.SecondaryText == "0")
					{
						itmBONAPETIT.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_BONAPETIT");
					}
				}
				else
				{
					itmBONAPETIT.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameBonApetit", lang.Get("IDP_DEFAULT_1STLINE_BONAPETIT")));
					itmBONAPETIT.SecondaryText = "(BonApetit) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameBonApetit2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_BONAPETIT")));
					if (itmBONAPETIT.PrimaryText == "0")
					{
						itmBONAPETIT.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_BONAPETIT");
					}
					if (itmBONAPETIT.SecondaryText == "(BonApetit) 0")
					{
						itmBONAPETIT.SecondaryText = "(BonApetit) " + lang.Get("IDP_DEFAULT_2NDLINE_BONAPETIT");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmBONAPETIT, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("bonapetit");
						break;
					default:
						temp_img = GetCHTSAppImage("bonapetit_off");
						break;
				}
				itmBONAPETIT.Thumbnail = temp_img;
				itmBONAPETIT.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileBONAPETIT", 1) == 0)
				{
					itmBONAPETIT.Height = 0;
					itmBONAPETIT.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmBONAPETIT);


				itmAFTERNOON.ButtonAnimation = _buttonAnimation;
				itmAFTERNOON.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmAFTERNOON.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameAfterNoon", lang.Get("IDP_DEFAULT_1STLINE_AFTERNOON"))) + " (AfterNoon)";
					itmAFTERNOON.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameAfterNoon2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_AFTERNOON")));
					if (itmAFTERNOON.PrimaryText == "0 (AfterNoon)")
					{
						itmAFTERNOON.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_AFTERNOON") + " (AfterNoon)";
					}
					if (itmAFTERNOON.SecondaryText == "0")
					{
						itmAFTERNOON.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_AFTERNOON");
					}
				}
				else
				{
					itmAFTERNOON.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameAfterNoon", lang.Get("IDP_DEFAULT_1STLINE_AFTERNOON")));
					itmAFTERNOON.SecondaryText = "(AfterNoon) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameAfterNoon2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_AFTERNOON")));
					if (itmAFTERNOON.PrimaryText == "0")
					{
						itmAFTERNOON.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_AFTERNOON");
					}
					if (itmAFTERNOON.SecondaryText == "(AfterNoon) 0")
					{
						itmAFTERNOON.SecondaryText = "(AfterNoon) " + lang.Get("IDP_DEFAULT_2NDLINE_AFTERNOON");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmAFTERNOON, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("afternoon");
						break;
					default:
						temp_img = GetCHTSAppImage("afternoon_off");
						break;
				}
				itmAFTERNOON.Thumbnail = temp_img;
				itmAFTERNOON.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileAFTERNOON", 1) == 0)
				{
					itmAFTERNOON.Height = 0;
					itmAFTERNOON.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmAFTERNOON);


				itmGOODEVENING.ButtonAnimation = _buttonAnimation;
				itmGOODEVENING.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmGOODEVENING.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodEvening", lang.Get("IDP_DEFAULT_1STLINE_GOODEVENING"))) + " (GoodEvening)";
					itmGOODEVENING.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodEvening2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_GOODEVENING")));
					if (itmGOODEVENING.PrimaryText == "0 (GoodEvening)")
					{
						itmGOODEVENING.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_GOODEVENING") + " (GoodEvening)";
					}
					if (itmGOODEVENING.SecondaryText == "0")
					{
						itmGOODEVENING.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_GOODEVENING");
					}
				}
				else
				{
					itmGOODEVENING.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodEvening", lang.Get("IDP_DEFAULT_1STLINE_GOODEVENING")));
					itmGOODEVENING.SecondaryText = "(GoodEvening) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameGoodEvening2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_GOODEVENING")));
					if (itmGOODEVENING.PrimaryText == "0")
					{
						itmGOODEVENING.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_GOODEVENING");
					}
					if (itmGOODEVENING.SecondaryText == "(GoodEvening) 0")
					{
						itmGOODEVENING.SecondaryText = "(GoodEvening) " + lang.Get("IDP_DEFAULT_2NDLINE_GOODEVENING");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmGOODEVENING, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("goodevening");
						break;
					default:
						temp_img = GetCHTSAppImage("goodevening_off");
						break;
				}
				itmGOODEVENING.Thumbnail = temp_img;
				itmGOODEVENING.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileGOODEVENING", 1) == 0)
				{
					itmGOODEVENING.Height = 0;
					itmGOODEVENING.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmGOODEVENING);


				itmONTHEROAD.ButtonAnimation = _buttonAnimation;
				itmONTHEROAD.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmONTHEROAD.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameOnTheRoad", lang.Get("IDP_DEFAULT_1STLINE_ONTHEROAD"))) + " (OnTheRoad)";
					itmONTHEROAD.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameOnTheRoad2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_ONTHEROAD")));
					if (itmONTHEROAD.PrimaryText == "0 (OnTheRoad)")
					{
						itmONTHEROAD.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_ONTHEROAD") + " (OnTheRoad)";
					}
					if (itmONTHEROAD.SecondaryText == "0")
					{
						itmONTHEROAD.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_ONTHEROAD");
					}
				}
				else
				{
					itmONTHEROAD.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameOnTheRoad", lang.Get("IDP_DEFAULT_1STLINE_ONTHEROAD")));
					itmONTHEROAD.SecondaryText = "(OnTheRoad) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameOnTheRoad2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_ONTHEROAD")));
					if (itmONTHEROAD.PrimaryText == "0")
					{
						itmONTHEROAD.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_ONTHEROAD");
					}
					if (itmONTHEROAD.SecondaryText == "(OnTheRoad) 0")
					{
						itmONTHEROAD.SecondaryText = "(OnTheRoad) " + lang.Get("IDP_DEFAULT_2NDLINE_ONTHEROAD");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmONTHEROAD, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("ontheroad");
						break;
					default:
						temp_img = GetCHTSAppImage("ontheroad_off");
						break;
				}
				itmONTHEROAD.Thumbnail = temp_img;
				itmONTHEROAD.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileONTHEROAD", 1) == 0)
				{
					itmONTHEROAD.Height = 0;
					itmONTHEROAD.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmONTHEROAD);


				// LetsGetLoud and EnjoyTheSilence follow the same pattern. Their texts, thumbnails
				// and visibility come only from their own keys, so changing one item does not
				// affect its neighbours.
				itmLETSGETLOUD.ButtonAnimation = _buttonAnimation;
				itmLETSGETLOUD.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmLETSGETLOUD.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameLetsGetLoud", lang.Get("IDP_DEFAULT_1STLINE_LETSGETLOUD"))) + " (LetsGetLoud)";
					itmLETSGETLOUD.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameLetsGetLoud2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_LETSGETLOUD")));
					if (itmLETSGETLOUD.PrimaryText == "0 (LetsGetLoud)")
					{
						itmLETSGETLOUD.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_LETSGETLOUD") + " (LetsGetLoud)";
					}
					if (itmLETSGETLOUD.SecondaryText == "0")
					{
						itmLETSGETLOUD.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_LETSGETLOUD");
					}
				}
				else
				{
					itmLETSGETLOUD.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameLetsGetLoud", lang.Get("IDP_DEFAULT_1STLINE_LETSGETLOUD")));
					itmLETSGETLOUD.SecondaryText = "(LetsGetLoud) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameLetsGetLoud2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_LETSGETLOUD")));
					if (itmLETSGETLOUD.PrimaryText == "0")
					{
						itmLETSGETLOUD.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_LETSGETLOUD");
					}
					if (itmLETSGETLOUD.SecondaryText == "(LetsGetLoud) 0")
					{
						itmLETSGETLOUD.SecondaryText = "(LetsGetLoud) " + lang.Get("IDP_DEFAULT_2NDLINE_LETSGETLOUD");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmLETSGETLOUD, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("letsgetloud");
						break;
					default:
						temp_img = GetCHTSAppImage("letsgetloud_off");
						break;
				}
				itmLETSGETLOUD.Thumbnail = temp_img;
				itmLETSGETLOUD.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileLETSGETLOUD", 1) == 0)
				{
					itmLETSGETLOUD.Height = 0;
					itmLETSGETLOUD.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmLETSGETLOUD);


				itmENJOYTHESILENCE.ButtonAnimation = _buttonAnimation;
				itmENJOYTHESILENCE.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmENJOYTHESILENCE.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameEnjoyTheSilence", lang.Get("IDP_DEFAULT_1STLINE_ENJOYTHESILENCE"))) + " (EnjoyTheSilence)";
					itmENJOYTHESILENCE.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameEnjoyTheSilence2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_ENJOYTHESILENCE")));
					if (itmENJOYTHESILENCE.PrimaryText == "0 (EnjoyTheSilence)")
					{
						itmENJOYTHESILENCE.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_ENJOYTHESILENCE") + " (EnjoyTheSilence)";
					}
					if (itmENJOYTHESILENCE.SecondaryText == "0")
					{
						itmENJOYTHESILENCE.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_ENJOYTHESILENCE");
					}
				}
				else
				{
					itmENJOYTHESILENCE.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameEnjoyTheSilence", lang.Get("IDP_DEFAULT_1STLINE_ENJOYTHESILENCE")));
					itmENJOYTHESILENCE.SecondaryText = "(EnjoyTheSilence) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameEnjoyTheSilence2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_ENJOYTHESILENCE")));
					if (itmENJOYTHESILENCE.PrimaryText == "0")
					{
						itmENJOYTHESILENCE.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_ENJOYTHESILENCE");
					}
					if (itmENJOYTHESILENCE.SecondaryText == "(EnjoyTheSilence) 0")
					{
						itmENJOYTHESILENCE.SecondaryText = "(EnjoyTheSilence) " + lang.Get("IDP_DEFAULT_2NDLINE_ENJOYTHESILENCE");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmENJOYTHESILENCE, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("enjoythesilence");
						break;
					default:
						temp_img = GetCHTSAppImage("enjoythesilence_off");
						break;
				}
				itmENJOYTHESILENCE.Thumbnail = temp_img;
				itmENJOYTHESILENCE.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileENJOYTHESILENCE", 1) == 0)
				{
					itmENJOYTHESILENCE.Height = 0;
					itmENJOYTHESILENCE.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmENJOYTHESILENCE);


				itmNODATA.ButtonAnimation = _buttonAnimation;
				itmNODATA.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmNODATA.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameNoData", lang.Get("IDP_DEFAULT_1STLINE_NODATA"))) + " (NoData)";
					itmNODATA.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameNoData2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_NODATA")));
					if (itmNODATA.PrimaryText == "0 (NoData)")
					{
						itmNODATA.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_NODATA") + " (NoData)";
					}
					if (itmNODATA.SecondaryText == "0")
					{
						itmNODATA.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_NODATA");
					}
				}
				else
				{
					itmNODATA.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameNoData", lang.Get("IDP_DEFAULT_1STLINE_NODATA")));
					itmNODATA.SecondaryText = "(NoData) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameNoData2ndLine", lang.Get("IDP_DEFAULT_2NDLINE_NODATA")));
					if (itmNODATA.PrimaryText == "0")
					{
						itmNODATA.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_NODATA");
					}
					if (itmNODATA.SecondaryText == "(NoData) 0")
					{
						itmNODATA.SecondaryText = "(NoData) " + lang.Get("IDP_DEFAULT_2NDLINE_NODATA");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmNODATA, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("nodata");
						break;
					default:
						temp_img = GetCHTSAppImage("nodata_off");
						break;
				}
				itmNODATA.Thumbnail = temp_img;
				itmNODATA.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileNODATA", 1) == 0)
				{
					itmNODATA.Height = 0;
					itmNODATA.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmNODATA);
				// If all eleven sub-profiles are hidden, the divider is hidden too.
				// itmSPDI_SUBPROFILES is non-null here because it was assigned when this section's
				// divider was added.
				if (atLeastOneSubVisible == false)
				{
					itmSPDI_SUBPROFILES.Visible = false;
					itmSPDI_SUBPROFILES.Height = 0;
				}
			}

			// Special section: atLeastOneSubVisible is reset, and itmSPDI_SUBPROFILES is reused
			// for this section's divider once the first divider's visibility has been settled.
			if (dwRunModeCheckBoxSpecialSubProfiles != 0)
			{
				atLeastOneSubVisible = false;
				this.senseListCtrl.AddItem(itmSPDI_SUBPROFILES = new SensePanelDividerItem(
					("DividerItem" + (_itmCounter++).ToString("0#")),
					lang.Get("IDS_SPECIALSUBPROFILES") + " (" + lang.Get("IDS_MAINLYFORMANUAL") + ")"));

				itmSPECIAL1.ButtonAnimation = _buttonAnimation;
				itmSPECIAL1.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL1.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial1", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL1"))) + " (Special1)";
					itmSPECIAL1.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial12ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL1")));
					if (itmSPECIAL1.PrimaryText == "0 (Special1)")
					{
						itmSPECIAL1.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL1") + " (Special1)";
					}
					if (itmSPECIAL1.SecondaryText == "0")
					{
						itmSPECIAL1.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL1");
					}
				}
				else
				{
					itmSPECIAL1.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial1", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL1")));
					itmSPECIAL1.SecondaryText = "(Special1) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial12ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL1")));
					if (itmSPECIAL1.PrimaryText == "0")
					{
						itmSPECIAL1.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL1");
					}
					if (itmSPECIAL1.SecondaryText == "(Special1) 0")
					{
						itmSPECIAL1.SecondaryText = "(Special1) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL1");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL1, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special1");
						break;
					default:
						temp_img = GetCHTSAppImage("special1_off");
						break;
				}
				itmSPECIAL1.Thumbnail = temp_img;
				itmSPECIAL1.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL1", 1) == 0)
				{
					itmSPECIAL1.Height = 0;
					itmSPECIAL1.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmSPECIAL1);


				itmSPECIAL2.ButtonAnimation = _buttonAnimation;
				itmSPECIAL2.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL2.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial2", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL2"))) + " (Special2)";
					itmSPECIAL2.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial22ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL2")));
					if (itmSPECIAL2.PrimaryText == "0 (Special2)")
					{
						itmSPECIAL2.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL2") + " (Special2)";
					}
					if (itmSPECIAL2.SecondaryText == "0")
					{
						itmSPECIAL2.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL2");
					}
				}
				else
				{
					itmSPECIAL2.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial2", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL2")));
					itmSPECIAL2.SecondaryText = "(Special2) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial22ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL2")));
					if (itmSPECIAL2.PrimaryText == "0")
					{
						itmSPECIAL2.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL2");
					}
					if (itmSPECIAL2.SecondaryText == "(Special2) 0")
					{
						itmSPECIAL2.SecondaryText = "(Special2) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL2");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL2, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special2");
						break;
					default:
						temp_img = GetCHTSAppImage("special2_off");
						break;
				}
				itmSPECIAL2.Thumbnail = temp_img;
				itmSPECIAL2.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL2", 1) == 0)
				{
					itmSPECIAL2.Height = 0;
					itmSPECIAL2.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmSPECIAL2);


				itmSPECIAL3.ButtonAnimation = _buttonAnimation;
				itmSPECIAL3.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL3.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial3", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL3"))) + " (Special3)";
					itmSPECIAL3.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial32ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL3")));
					if (itmSPECIAL3.PrimaryText == "0 (Special3)")
					{
						itmSPECIAL3.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL3") + " (Special3)";
					}
					if (itmSPECIAL3.SecondaryText == "0")
					{
						itmSPECIAL3.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL3");
					}
				}
				else
				{
					itmSPECIAL3.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial3", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL3")));
					itmSPECIAL3.SecondaryText = "(Special3) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial32ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL3")));
					if (itmSPECIAL3.PrimaryText == "0")
					{
						itmSPECIAL3.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL3");
					}
					if (itmSPECIAL3.SecondaryText == "(Special3) 0")
					{
						itmSPECIAL3.SecondaryText = "(Special3) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL3");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL3, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special3");
						break;
					default:
						temp_img = GetCHTSAppImage("special3_off");
						break;
				}
				itmSPECIAL3.Thumbnail = temp_img;
				itmSPECIAL3.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL3", 1) == 0)
				{
					itmSPECIAL3.Height = 0;
					itmSPECIAL3.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				this.senseListCtrl.AddItem(itmSPECIAL3);


				itmSPECIAL4.ButtonAnimation = _buttonAnimation;
				itmSPECIAL4.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL4.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial4", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL4"))) + " (Special4)";
					itmSPECIAL4.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial42ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL4")));
					if (itmSPECIAL4.PrimaryText == "0 (Special4)")
					{
						itmSPECIAL4.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL4") + " (Special4)";
					}
					if (itmSPECIAL4.SecondaryText == "0")
					{
						itmSPECIAL4.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL4");
					}
				}
				else
				{
					itmSPECIAL4.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial4", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL4")));
					itmSPECIAL4.SecondaryText = "(Special4) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial42ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL4")));
					if (itmSPECIAL4.PrimaryText == "0")
					{
						itmSPECIAL4.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL4");
					}
					if (itmSPECIAL4.SecondaryText == "(Special4) 0")
					{
						itmSPECIAL4.SecondaryText = "(Special4) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL4");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL4, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special4");
						break;
					default:
						temp_img = GetCHTSAppImage("special4_off");
						break;
				}
				itmSPECIAL4.Thumbnail = temp_img;
				// From Special4 onward, a missing visibility value defaults to 0. Special4 to
				// Special9 therefore stay hidden until their SettingsCheckVisibleProfileSPECIALn
				// value is nonzero, while Special1 to Special3 default to visible.
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL4", 0) == 0)
				{
					itmSPECIAL4.Height = 0;
					itmSPECIAL4.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				itmSPECIAL4.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				this.senseListCtrl.AddItem(itmSPECIAL4);


				itmSPECIAL5.ButtonAnimation = _buttonAnimation;
				itmSPECIAL5.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL5.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial5", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL5"))) + " (Special5)";
					itmSPECIAL5.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial52ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL5")));
					if (itmSPECIAL5.PrimaryText == "0 (Special5)")
					{
						itmSPECIAL5.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL5") + " (Special5)";
					}
					if (itmSPECIAL5.SecondaryText == "0")
					{
						itmSPECIAL5.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL5");
					}
				}
				else
				{
					itmSPECIAL5.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial5", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL5")));
					itmSPECIAL5.SecondaryText = "(Special5) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial52ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL5")));
					if (itmSPECIAL5.PrimaryText == "0")
					{
						itmSPECIAL5.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL5");
					}
					if (itmSPECIAL5.SecondaryText == "(Special5) 0")
					{
						itmSPECIAL5.SecondaryText = "(Special5) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL5");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL5, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special5");
						break;
					default:
						temp_img = GetCHTSAppImage("special5_off");
						break;
				}
				itmSPECIAL5.Thumbnail = temp_img;
				// Special5 is hidden by default in the same way. Its click handler is attached
				// after the visibility check, which does not change the outcome.
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL5", 0) == 0)
				{
					itmSPECIAL5.Height = 0;
					itmSPECIAL5.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				itmSPECIAL5.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				this.senseListCtrl.AddItem(itmSPECIAL5);


				itmSPECIAL6.ButtonAnimation = _buttonAnimation;
				itmSPECIAL6.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL6.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial6", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL6"))) + " (Special6)";
					itmSPECIAL6.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial62ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL6")));
					if (itmSPECIAL6.PrimaryText == "0 (Special6)")
					{
						itmSPECIAL6.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL6") + " (Special6)";
					}
					if (itmSPECIAL6.SecondaryText == "0")
					{
						itmSPECIAL6.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL6");
					}
				}
				else
				{
					itmSPECIAL6.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial6", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL6")));
					itmSPECIAL6.SecondaryText = "(Special6) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial62ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL6")));
					if (itmSPECIAL6.PrimaryText == "0")
					{
						itmSPECIAL6.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL6");
					}
					if (itmSPECIAL6.SecondaryText == "(Special6) 0")
					{
						itmSPECIAL6.SecondaryText = "(Special6) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL6");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL6, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special6");
						break;
					default:
						temp_img = GetCHTSAppImage("special6_off");
						break;
				}
				itmSPECIAL6.Thumbnail = temp_img;
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL6", 0) == 0)
				{
					itmSPECIAL6.Height = 0;
					itmSPECIAL6.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				itmSPECIAL6.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				this.senseListCtrl.AddItem(itmSPECIAL6);


				itmSPECIAL7.ButtonAnimation = _buttonAnimation;
				itmSPECIAL7.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL7.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial7", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL7"))) + " (Special7)";
					itmSPECIAL7.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial72ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL7")));
					if (itmSPECIAL7.PrimaryText == "0 (Special7)")
					{
						itmSPECIAL7.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL7") + " (Special7)";
					}
					if (itmSPECIAL7.SecondaryText == "0")
					{
						itmSPECIAL7.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL7");
					}
				}
				else
				{
					itmSPECIAL7.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial7", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL7")));
					itmSPECIAL7.SecondaryText = "(Special7) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial72ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL7")));
					if (itmSPECIAL7.PrimaryText == "0")
					{
						itmSPECIAL7.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL7");
					}
					if (itmSPECIAL7.SecondaryText == "(Special7) 0")
					{
						itmSPECIAL7.SecondaryText = "(Special7) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL7");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL7, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special7");
						break;
					default:
						temp_img = GetCHTSAppImage("special7_off");
						break;
				}
				itmSPECIAL7.Thumbnail = temp_img;
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL7", 0) == 0)
				{
					itmSPECIAL7.Height = 0;
					itmSPECIAL7.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				itmSPECIAL7.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				this.senseListCtrl.AddItem(itmSPECIAL7);


				itmSPECIAL8.ButtonAnimation = _buttonAnimation;
				itmSPECIAL8.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL8.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial8", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL8"))) + " (Special8)";
					itmSPECIAL8.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial82ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL8")));
					if (itmSPECIAL8.PrimaryText == "0 (Special8)")
					{
						itmSPECIAL8.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL8") + " (Special8)";
					}
					if (itmSPECIAL8.SecondaryText == "0")
					{
						itmSPECIAL8.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL8");
					}
				}
				else
				{
					itmSPECIAL8.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial8", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL8")));
					itmSPECIAL8.SecondaryText = "(Special8) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial82ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL8")));
					if (itmSPECIAL8.PrimaryText == "0")
					{
						itmSPECIAL8.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL8");
					}
					if (itmSPECIAL8.SecondaryText == "(Special8) 0")
					{
						itmSPECIAL8.SecondaryText = "(Special8) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL8");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL8, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special8");
						break;
					default:
						temp_img = GetCHTSAppImage("special8_off");
						break;
				}
				itmSPECIAL8.Thumbnail = temp_img;
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL8", 0) == 0)
				{
					itmSPECIAL8.Height = 0;
					itmSPECIAL8.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				itmSPECIAL8.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				this.senseListCtrl.AddItem(itmSPECIAL8);



				itmSPECIAL9.ButtonAnimation = _buttonAnimation;
				itmSPECIAL9.ProcessEntireButton = _processEntireButton;
				if (is2ShowProfileNameInFirstLine == 1)
				{
					itmSPECIAL9.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial9", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL9"))) + " (Special9)";
					itmSPECIAL9.SecondaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial92ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL9")));
					if (itmSPECIAL9.PrimaryText == "0 (Special9)")
					{
						itmSPECIAL9.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL9") + " (Special9)";
					}
					if (itmSPECIAL9.SecondaryText == "0")
					{
						itmSPECIAL9.SecondaryText = lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL9");
					}
				}
				else
				{
					itmSPECIAL9.PrimaryText = ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial9", lang.Get("IDP_DEFAULT_1STLINE_SPECIAL9")));
					itmSPECIAL9.SecondaryText = "(Special9) " + ((string)_RegistryK20.GetValue("SettingsTextProfileNameSpecial92ndLine", lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL9")));
					if (itmSPECIAL9.PrimaryText == "0")
					{
						itmSPECIAL9.PrimaryText = lang.Get("IDP_DEFAULT_1STLINE_SPECIAL9");
					}
					if (itmSPECIAL9.SecondaryText == "(Special9) 0")
					{
						itmSPECIAL9.SecondaryText = "(Special9) " + lang.Get("IDP_DEFAULT_2NDLINE_SPECIAL9");
					}
				}
				tempText5 = "Main";
				tempInt1 = 1;
				tempText2 = "0";
				initit(itmSPECIAL9, tempText5, tempInt1, ref tempText2);

				switch (tempText2)
				{
					case "1":
						temp_img = GetCHTSAppImage("special9");
						break;
					default:
						temp_img = GetCHTSAppImage("special9_off");
						break;
				}
				itmSPECIAL9.Thumbnail = temp_img;
				if ((int)_RegistryK20.GetValue("SettingsCheckVisibleProfileSPECIAL9", 0) == 0)
				{
					itmSPECIAL9.Height = 0;
					itmSPECIAL9.Visible = false;
				}
				else
				{
					atLeastOneSubVisible = true;
				}
				itmSPECIAL9.OnClick += new SensePanelMoreItem.ClickEventHandler(this.OnClickShowKind);
				this.senseListCtrl.AddItem(itmSPECIAL9);

				// The special divider is hidden when none of Special1 to Special9 is visible. With
				// no visibility values stored, Special1 to Special3 keep it shown.
				if (atLeastOneSubVisible == false)
				{
					itmSPDI_SUBPROFILES.Visible = false;
					itmSPDI_SUBPROFILES.Height = 0;
				}
			}
			int tempi2 = 0;
			// Tout.Active is read again from the reopened _RegistryK2. When it is 1 the user
			// chooses: No exits the application, while Yes or Cancel clear the timeout state and
			// restart the form.
			tempi2 = (int)_RegistryK2.GetValue("Tout.Active", 0);
			if (tempi2 == 1)
			{
				string msg = lang.Get("ICM_PROFILETIMEOUTEDDISABLE");
				if (SenseMessageBox.Show(msg, "CHTS" + lang.Get("ICM_TIMEOUTEDSWITCH"), SenseMessageBoxButtons.YesNoCancel) == DialogResult.No)
				{
					// Both keys are closed and the list is disposed before Application.Exit, and
					// Load returns at once.
					globalExitZuMachen = true;
					_RegistryK2.Close();
					RegistryK2.Close();

					this.senseListCtrl.Dispose();
					Application.Exit();
					return;
				}
				// Yes or Cancel write 0 to the listed Tout values and to CurrentMode, and the
				// literal "nixnix" to Tout.BackToProfile.
				tempi2 = 0;
				_RegistryK2.SetValue("Tout.Active", tempi2);
				_RegistryK2.SetValue("Tout.Hours", tempi2);
				_RegistryK2.SetValue("Tout.Minutes", tempi2);
				_RegistryK2.SetValue("Tout.BackToAuto", tempi2);
				_RegistryK2.SetValue("Tout.FTlow", tempi2);
				_RegistryK2.SetValue("Tout.FThigh", tempi2);
				_RegistryK2.SetValue("Tout.BackToProfile", "nixnix");
				_RegistryK2.SetValue("Tout.ToUpdate", tempi2);
				_RegistryK2.SetValue("CurrentMode", tempi2);
				tempTORREROSpath = @"\windows\chtsmode_manually.png";
				// These mode icon and next-switch values go to the LocalMachine key RegistryK2,
				// not to the HKCU key used for the icons earlier.
				RegistryK2.SetValue("CHTI.CHTS.ModeIcon", tempTORREROSpath);
				tempTORREROSpath = @"\windows\chtsmodequicklink_manually.png";
				RegistryK2.SetValue("CHTI.CHTS.ModeQuicklinkIcon", tempTORREROSpath);
				tempTORREROSpath = @"--:--";
				RegistryK2.SetValue("CHTI.CHTS.NextProfileSwitchTime", tempTORREROSpath);

				// A new form with the same arguments is shown modally, and when it closes the
				// application exits and Load returns. If Application.Exit throws, Load goes on
				// with doWarning cleared, so the reminder below is skipped.
				this.senseListCtrl.Dispose();
				new frmListDemo(copyargs).ShowDialog();
				doWarning = false;
				try
				{
					globalExitZuMachen = true;
					Application.Exit();
					return;
				}
				catch
				{
				}
			}
			string reminderText = "";
			string reminderCaption = "";
			// The reminder appears only when no baseline folder was found and the version check
			// raised doWarning, and it then uses the no-baseline texts. Answering No writes
			// LastBaselinedCHTaskagain = 0 through a freshly opened _RegistryK2, which the cleanup
			// below closes.
			if (baselineFilesFound == false)
			{
				if (doWarning == true)
				{
					if (baselineFilesFound == false)
					{
						reminderText = lang.Get("ICM_NOBASELINEFOUNDUSELEFTMENUTOSAVEREMIND");
						reminderCaption = lang.Get("ICM_CHTSFRESHINSTALLED");
					}
					else if (doWarning == true)
					{
						reminderText = lang.Get("ICM_YRBASELASTCHTRECUPDREMINDAGAIN");
						reminderCaption = lang.Get("ICM_NEWCHTVERSIONDETECTED");
					}
					if (SenseMessageBox.Show(reminderText, reminderCaption, SenseMessageBoxButtons.YesNoCancel) == DialogResult.No)
					{
						_RegistryK2 = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro");
						_RegistryK2.SetValue("LastBaselinedCHTaskagain", 0);
					}
				}
			}

			// Cleanup closes the three keys still held in these variables. A failing Close skips
			// the ones after it, and the error is ignored.
			try
			{
				if (_RegistryK2 != null)
				{
					_RegistryK2.Close();
				}
				if (RegistryK2 != null)
				{
					RegistryK2.Close();
				}
				if (_RegistryKRM != null)
				{
					_RegistryKRM.Close();
				}
			}
			catch
			{
			}
			#endregion

			try
			{
				// Matches the BeginUpdate at the start of the method, and any failure is ignored.
				// The early-return paths above leave before this point.
				this.senseListCtrl.EndUpdate();
			}
			catch
			{
			}

			#region SIP Init
			try
			{
				// Calls SIP.Enable with the list's window handle and binds sip_EnabledChanged to
				// sip.EnabledChanged. Any failure is ignored, and the form runs on without that
				// handler.
				SIP.Enable(this.senseListCtrl.Handle);
				this.sip.EnabledChanged += new EventHandler(sip_EnabledChanged);
			}
			catch
			{
			}
			#endregion


			try
			{
				// Argument-driven navigation: a -switchmode variant focuses the mode item and
				// opens its children. -savelayout or -saveonlysettings set the save flags to the
				// layout-only combination and open the hidden layout item's children.
				if (isSwitchModeArgument == true)
				{
					this.senseListCtrl.FocusedItem = SPMI_TIME;
					this.senseListCtrl.ShowChildren();
				}
				else if (isSaveLayoutArgument == true || isSaveOnlySettingsArgument == true)
				{
					saveLayoutLikeBaselineNow = true;
					saveBaselineNow = false;
					isFullSense2Save = false;
					isFullTheme2Save = false;
					this.senseListCtrl.FocusedItem = itmMainInvisibleLayout;
					this.senseListCtrl.ShowChildren();
				}
			}
			catch
			{ }
			try
			{
				// On a first install the hidden run-mode item is opened. This runs after the
				// argument block, so when both apply it is the last ShowChildren call made.
				if (isvirginTORREROSstartup == true)
				{
					this.senseListCtrl.FocusedItem = itmMainInvisibleRunMode;
					this.senseListCtrl.ShowChildren();

				}
			}
			catch
			{
			}
			#endregion
		}

		#endregion
	}
}
