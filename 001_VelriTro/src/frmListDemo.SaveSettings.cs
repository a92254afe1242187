/*
 * Stores and reads per-profile settings for this form under HKCU\Software\VelriTro\<profile>, and
 * starts or closes the app around them. initit either returns a control's stored value or seeds it
 * from the incoming default, and keeps companion "_2nd" path strings in the shared fields
 * wallpapersecondarytext and executesecondarytext. fillProcessCombo runs TORREROMaster.exe with
 * -CreateProcessText and fills a combo from the processText.txt it leaves on the card path.
 * checkInRegistryIfActiveAtAll reports whether a settings section is switched on for a profile.
 * SaveCHTSSettings saves and reloads through the Main methods, works out currentMode from the
 * Child key, may launch the master and then exits the application.
 */
using System;
using System.Text;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;

namespace VelriTro
{
	public partial class frmListDemo : Form
	{
		/// <summary>
		/// sdktyp picks the control type sender is cast to and whether its value is a DWord
		/// (doRestore true) or a string (cases 4, 5, 9, 99); state carries the default in and the
		/// stored value out, and an unknown sdktyp leaves s as "nix", which is then used as the
		/// value name.
		/// </summary>
		private void initit(object sender, string profilkey, int sdktyp, ref string state)
		{
		// Each profile gets its own subkey, so the same control name can hold a different value
		// per profile.
		string keyname = "Software\\VelriTro\\" + profilkey;
		string existinginfo = "";
		int iresult;
		string s = "nix";
		bool doRestore = false;
		bool istDat1 = false;
		bool istDat2 = false;
		bool istDat3 = false;
		bool istDat4 = false;
		bool istDat5 = false;
		bool istWall = false;
		bool istWall1 = false;
		bool istWall2 = false;
		bool istWall3 = false;
		bool istWall4 = false;
		bool istWall5 = false;
		bool is33oo = false;
		int oo;

			switch (sdktyp)
			{
				case 1:
					s = ((SensePanelMoreItem)sender).Name;
					doRestore = true;
					break;
				case 2:
					s = ((SensePanelRadioItem)sender).Name;
					doRestore = true;
					break;
				case 3:
					s = ((SensePanelOnOffItem)sender).Name;
					doRestore = true;
					// These name checks set flags that decide which default folder is written to
					// the "_2nd" companion value next to the control's own value.
					if (s.Contains("OnOffWallpaper"))
					{
						istWall = true;
					}
					if (s.Contains("OnOffSettingsAudio"))//could be more options
					{
						if (s.Contains("OnOffSettingsAudioFolder1")) istDat1 = true;
						if (s.Contains("OnOffSettingsAudioFolder2")) istDat2 = true;
						if (s.Contains("OnOffSettingsAudioFolder3")) istDat3 = true;
					}
					if (s.Contains("OnOffSettingsWallFolder"))//could be more options
					{
						if (s.Contains("OnOffSettingsWallFolderPortrait")) istWall1 = true;
						if (s.Contains("OnOffSettingsWallFolderWidePortrait")) istWall2 = true;
						if (s.Contains("OnOffSettingsWallFolderVeryWidePortrait")) istWall3 = true;
						if (s.Contains("OnOffSettingsWallFolderLandscape")) istWall4 = true;//on fourth plate there's also forelayer, so no elseif
						if (s.Contains("OnOffSettingsWallFolderForelayer")) istWall5 = true;
					}
					break;
				case 4:
					s = ((SensePanelTimeItem)sender).Name;
					doRestore = false;
					break;
				case 5:
					s = ((SensePanelTextboxItem)sender).Name;
					doRestore = false;
					break;
				case 6:
					s = ((SensePanelComboItem)sender).Name;
					doRestore = true;
					break;
				case 7:
					s = ((SensePanelNumericItem)sender).Name;
					doRestore = true;
					break;
				case 8:
					s = ((SensePanelTrackbarItem)sender).Name;
					doRestore = true;
					break;
				case 9:
					s = ((SensePanelComboItem)sender).Name;
					doRestore = false;
					break;
				case 10:
					s = ((SensePanelCheckboxItem)sender).Name;
					doRestore = true;
					if (s.Contains("CheckItemTORREROQuicklinks"))
					{
						istDat4 = true;
					}
					break;
				case 33:
					s = ((SensePanelOnOffItem)sender).Name;
					doRestore = true;
					is33oo = true;
					break;
				case 66:
					s = ((SensePanelComboItem)sender).Name;
					doRestore = true;
					break;
				case 99:
					s = ((SensePanelComboItem)sender).Name;
					doRestore = false;
					break;
			}

			// CreateSubKey opens the key or creates it empty, so on first run every lookup below
			// misses and the default gets seeded.
			RegistryKey WOMeineKey = Registry.CurrentUser.CreateSubKey(keyname);

			if (doRestore == true)//NumericUpDown, CombiBox, Ist and Soll, 1st, 2nd or 3rd task, Black- White or LayoutList
			{
				// 32767 marks a missing value, so a stored 32767 is also treated as absent; the
				// (int) cast expects the value to be a DWord.
				iresult = (int)WOMeineKey.GetValue(s, 32767);
				if (iresult == 32767)
				{
					existinginfo = "";
					iresult = 0;
				}
				else
				{
					existinginfo = Convert.ToString(iresult);
				}

			}
			else
			{
				// A missing string value comes back as null, which the check below treats like an
				// empty one.
				existinginfo = (string)WOMeineKey.GetValue(s);
			}

			if (existinginfo == null || existinginfo == "")//aber wenn wert noch nicht vorhanden -> und dann noch exist=0 -> habe gerade hier incoming default wert gesetzt
			{

				if (doRestore == true)
				{
					// The incoming default must be numeric text; a null state converts to 0, and
					// non-numeric text makes Convert.ToInt32 throw.
					iresult = (Convert.ToInt32(state));
					WOMeineKey.SetValue(s, iresult, RegistryValueKind.DWord);

					// The reset means "_2nd" is only written when a flag matches, and because the
					// checks run in order, the last matching flag decides the path.
					wallpapersecondarytext = "";
					
					if (istWall == true)
					{
						wallpapersecondarytext = globCHTEDefaultWallDir;
					}
					// The quicklinks flag only sets executesecondarytext, so seeding writes no
					// "_2nd" for it; that is written the next time the value is found in the read
					// branch.
					if (istDat4 == true)
					{
						executesecondarytext = "<nothing defined>";
					}
					if (istDat1 == true)
					{
						wallpapersecondarytext = @"\windows\rings";
					}
					if (istDat2 == true)
					{
						wallpapersecondarytext = @"\windows";
					}
					if (istDat3 == true)
					{
						wallpapersecondarytext = @"\My Documents";
					}
					if (istWall1 == true)
					{
						wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
					}
					if (istWall2 == true)
					{
						wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
					}
					if (istWall3 == true)
					{
						wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
					}
					if (istWall4 == true)
					{
						wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
					}
					if (istWall5 == true)
					{
						wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
					}   
					if (wallpapersecondarytext != "")
					{
						WOMeineKey.SetValue(s + "_2nd", wallpapersecondarytext, RegistryValueKind.String);
					}
				}
				else//normal
				{
					// String controls store state as is and leave it unchanged, since it already
					// equals the stored value.
					WOMeineKey.SetValue(s, state);
				}               
			}

			else
			{
				// For DWord controls the stored number comes back as decimal text, for example 3
				// becomes "3".
				state = existinginfo;

				if (istDat1 == true || istDat2 == true || istDat3 == true)
				{
					// For a control whose main value exists but has no "_2nd" yet, the folder
					// default is written now, so the shared field is set on every read.
					existinginfo = (string)WOMeineKey.GetValue(s + "_2nd");
					if (existinginfo == null)
					{
						if (istDat1 == true)
						{
							wallpapersecondarytext = @"\windows\rings";
						}
						if (istDat2 == true)
						{
							wallpapersecondarytext = @"\windows";
						}
						if (istDat3 == true)
						{
							wallpapersecondarytext = @"\My Documents";
						}
						WOMeineKey.SetValue(s + "_2nd", wallpapersecondarytext, RegistryValueKind.String);
					}
					else
					{
						wallpapersecondarytext = existinginfo;
					}
				}

				if (istWall1 == true || istWall2 == true || istWall3 == true || istWall4 == true || istWall5 == true)
				{
					existinginfo = (string)WOMeineKey.GetValue(s + "_2nd");
					if (existinginfo == null)
					{
						if (istWall1 == true)
						{
							wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
						}
						if (istWall2 == true)
						{
							wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
						}
						if (istWall3 == true)
						{
							wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
						}
						if (istWall4 == true)
						{
							wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
						}
						if (istWall5 == true)
						{
							wallpapersecondarytext = @"\" + globCHTEDefaultWallDir;
						}
						WOMeineKey.SetValue(s + "_2nd", wallpapersecondarytext, RegistryValueKind.String);
					}
					else
					{
						wallpapersecondarytext = existinginfo;
					}
				}

				if (istWall == true)
				{
					existinginfo = (string)WOMeineKey.GetValue(s + "_2nd");
					if (existinginfo == null)
					{
						wallpapersecondarytext = globCHTEDefaultWallDir;
						WOMeineKey.SetValue(s + "_2nd", wallpapersecondarytext, RegistryValueKind.String);
					}
					else
					{
						wallpapersecondarytext = existinginfo;
					}
				}

				if (istDat4 == true)
				{
					existinginfo = (string)WOMeineKey.GetValue(s + "_2nd");
					if (existinginfo == null)
					{
						executesecondarytext = "<nothing defined>";
						WOMeineKey.SetValue(s + "_2nd", executesecondarytext, RegistryValueKind.String);
					}
					else
					{
						executesecondarytext = existinginfo;
					}
				}


				if (is33oo == true)
				{
					oo = 0;
					// A missing value defaults to 2, which counts as not set: it is stored as 0
					// and state33oo becomes 0. Only a stored 1 gives state33oo 1; this runs only
					// when the main value already existed.
					oo = (int)WOMeineKey.GetValue(s + "_33oo", 2);					if (oo > 1)
					{
						state33oo = 0;
						WOMeineKey.SetValue(s + "_33oo", state33oo, RegistryValueKind.DWord);                       
					}
					else if (oo == 1)
					{
						state33oo = 1;
					}
					else
					{
						state33oo = 0;
					}
				}
			}

			WOMeineKey.Close();
		}



		/// <summary>
		/// Stops early and leaves the combo unchanged when testeSDKarte returns 0 for the stored
		/// SDCard path or the lookup throws.
		/// </summary>
		void fillProcessCombo(SensePanelComboItem combi)
		{
			RegistryKey WOMeineKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
			string memcard;
			int iiresult;

			try
			{
				memcard = (string)WOMeineKey.GetValue("SDCard");
				iiresult = testeSDKarte(memcard, false);
				if (iiresult == 0)
				{
					WOMeineKey.Close();
					return;
				}
			}
			catch
			{
				WOMeineKey.Close();
				return;
			}

			//-----------------

			senseListCtrl.BeginUpdate();
			//
			string Startpath = (string)WOMeineKey.GetValue("InstallDir");
			// InstallDir is expected without a trailing backslash, since one is added here.
			Startpath += "\\TORREROMaster.exe";
			if (System.IO.File.Exists(Startpath) == false)
			{
				WOMeineKey.Close();
				// Every exit after BeginUpdate calls EndUpdate so the list control is not left
				// suspended.
				senseListCtrl.EndUpdate();
				return;
			}

			// The master program is only run when MasterDebugActive is 0 or 2 and the mode was not
			// switched to manual; otherwise an existing processText.txt is read as it is.
			System.Diagnostics.Process masterProcess = new System.Diagnostics.Process();
			masterProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(Startpath, "-CreateProcessText");

			try
			{
				if (MasterDebugActive == 0 || MasterDebugActive == 2)
				{
					if (wasSwitchedFromAutoToManually == false)
					{
						masterProcess.Start();
						int maxWaits = 5;
						int waits = 0;
						// Polls every 500 ms; after more than 5 polls (about 3 seconds) it calls
						// Kill on each pass until HasExited turns true, and any exception from
						// starting or killing is ignored.
						while (masterProcess.HasExited == false)
						{
							System.Threading.Thread.Sleep(500);
							waits++;
							if (waits > maxWaits)
							{
								masterProcess.Kill();
								System.Threading.Thread.Sleep(500);
							}
						}
					}
				}
			}
			catch
			{

			}

			// The master's output is read from SDCardCHTSPath, a different value than the SDCard
			// path checked at the top.
			memcard = (string)WOMeineKey.GetValue("SDCardCHTSPath");
			memcard += "\\processText.txt";

			if (WOMeineKey != null)
				WOMeineKey.Close();

			if (System.IO.File.Exists(memcard) == false)
			{
				senseListCtrl.EndUpdate();
				return;
			}

			System.IO.StreamReader myFileToReadFrom = new System.IO.StreamReader(memcard, Encoding.Default);
			combi.Items.Clear();//// will cause automatic scrolling to the top, FillInModesViewItemsFromStList will not execute, so manually do
			int i;
			// i runs from 1 to 31, so at most 31 lines are read; lines containing TORREROMaster
			// are skipped but still use up one of those passes.
			int q = 32;//max 32 processes
			for (i = 1; i < q; ++i)
			{
				if (myFileToReadFrom.EndOfStream == true)
				{
					break;
				}
				string v = myFileToReadFrom.ReadLine();
				if (v.Contains("TORREROMaster") == false)
				{
					combi.Items.Add(new SensePanelComboItem.Item(v, "cm"));
				}
			}
			myFileToReadFrom.Close();

			senseListCtrl.EndUpdate();
		}

		/// <summary>
		/// The profile is lowercased and used both in the key path and as the prefix of each value
		/// name; an unknown section name, whitelist, blacklist or any exception gives false.
		/// </summary>
		bool checkInRegistryIfActiveAtAll(string profile, string partOfMoreItems)//for whitelist, blacklist, exec, sense stuff attention!!! 
		{
			bool aresult = false;
			string stringResult = "";
			int intResult;

			profile = profile.ToLower();

			try
			{
				RegistryKey WOMeineKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\" + profile);

				switch (partOfMoreItems)
				{
					//normal view moreitems
					case "whitelist":
						aresult = false;
						break;
					case "blacklist":
						aresult = false;
						break;
					case "layout":
						// The default " " has length 1, so a missing value gives false; a value
						// starting with "<" or shorter than 4 characters also gives false, while
						// for example "home" gives true.
						stringResult = (string)WOMeineKey.GetValue(profile + "ComboExistingSaves", " ");
						if (stringResult.StartsWith("<") == true || stringResult.Length < 4)
						{
							aresult = false;
						}
						else
						{
							aresult = true;
						}
						break;
					case "wallpaper":
						{
							intResult = (int)WOMeineKey.GetValue(profile + "CheckWallpaperNoChange", 0);
							if (intResult == 1)
							{
								aresult = false;
							}
							else
							{
								aresult = true;
								//but check if all is off as well -> delete NoChange flag
								bool istat1 = false;
								bool istat2 = false;
								bool istat3 = false;

								// Even with NoChange off, wallpaper only counts as active when at
								// least one of Initial, Scheduled or Weather is non-zero.
								intResult = (int)WOMeineKey.GetValue(profile + "CheckWallpaperInitial", 0);
								if (intResult == 0)
								{
									istat1 = false;
								}
								else
								{
									istat1 = true;
								}

								intResult = (int)WOMeineKey.GetValue(profile + "CheckWallpaperScheduled", 0);
								if (intResult == 0)
								{
									istat2 = false;
								}
								else
								{
									istat2 = true;
								}

								intResult = (int)WOMeineKey.GetValue(profile + "CheckWallpaperWeather", 0);
								if (intResult == 0)
								{
									istat3 = false;
								}
								else
								{
									istat3 = true;
								}

								//but check if all is off as well -> delete NoChange flag
								if (istat1 == false && istat2 == false && istat3 == false)
								{
									aresult = false;
								}


							}
							if (aresult == true)
							{

							}
							else
							{
								// Reading has a side effect here: an inactive result is written
								// back as NoChange 1 with all three flags cleared, so later calls
								// return false straight from the NoChange check.
								WOMeineKey.SetValue(profile + "CheckWallpaperNoChange", 1);//is off, so delete all other onoff flags
								WOMeineKey.SetValue(profile + "CheckWallpaperInitial", 0);
								WOMeineKey.SetValue(profile + "CheckWallpaperScheduled", 0);
								WOMeineKey.SetValue(profile + "CheckWallpaperWeather", 0);
							}
						}
						break;
					case "sense":
						{
							intResult = (int)WOMeineKey.GetValue(profile + "SenseOnOffAtAll", 0);
							if (intResult == 0)
							{
								aresult = false;
							}
							else
							{
								aresult = true;
							}
						}
						break;
					case "data":
						{
							intResult = (int)WOMeineKey.GetValue(profile + "DataOnOffAtAll", 0);
							if (intResult == 0)
							{
								aresult = false;
							}
							else
							{
								aresult = true;
							}
						}
						break;
					case "data_part2":
						{
							intResult = (int)WOMeineKey.GetValue(profile + "DataPermanentOnOffAtAll", 0);
							if (intResult == 0)
							{
								aresult = false;
							}
							else
							{
								aresult = true;
							}
						}
						break;
					case "power":
						{
							intResult = (int)WOMeineKey.GetValue(profile + "PowerOnOffAtAll", 0);
							if (intResult == 0)
							{
								aresult = false;
							}
							else
							{
								aresult = true;
							}
						}
						break;
					case "system":
						{
							intResult = (int)WOMeineKey.GetValue(profile + "SystemOnOffAtAll", 0);
							if (intResult == 0)
							{
								aresult = false;
							}
							else
							{
								aresult = true;
							}
						}
						break;
					case "execute":
						aresult = false;
						// Execute is active if any of the three quicklink checkboxes is stored as
						// 1.
						intResult = (int)WOMeineKey.GetValue(profile + "CheckItemTORREROQuicklinks1", 0);
						if (intResult == 1)
						{
							aresult = true;
						}
						intResult = (int)WOMeineKey.GetValue(profile + "CheckItemTORREROQuicklinks2", 0);
						if (intResult == 1)
						{
							aresult = true;
						}
						intResult = (int)WOMeineKey.GetValue(profile + "CheckItemTORREROQuicklinks3", 0);
						if (intResult == 1)
						{
							aresult = true;
						}
						break;
					case "thirdparty":
						{
							intResult = (int)WOMeineKey.GetValue(profile + "ThirdPartyOnOffAtAll", 0);
							if (intResult == 0)
							{
								aresult = false;
							}
							else
							{
								aresult = true;
							}

						}
						break;

					default:
						aresult = false;
						break;
				}

				WOMeineKey.Close();
			}
			catch
			{
				aresult = false;
			}

			return aresult;
		}

		/// <summary>
		/// Asks whether to save unless that was already answered or a switch-mode argument is
		/// given; after a yes it saves, stores the mode and exits the application, while a no
		/// returns and leaves the form open.
		/// </summary>
		private void SaveCHTSSettings(ref object sender)
		{
			int iResult = 0;

			// On this path the app exits at once without saving or asking.
			if (isSwitchModeArgument == true && globalGeradeExitgeklickt == true)//this is for the second popup com the handle profile timeer, after exit autom ode was chosen manually
			{
				globalExitZuMachen = true;
				senseListCtrl.Dispose();
				Application.Exit();
				return;
			}

			DialogResult uresult = System.Windows.Forms.DialogResult.No;
			string szResult = lang.Get("ICM_SAVEAPPLYNEWSETTINGS");
			if (IAlreadySaidYes == true)
			{
				uresult = System.Windows.Forms.DialogResult.Yes;
			}

			if (isSwitchModeArgument == true)
			{
				uresult = System.Windows.Forms.DialogResult.Yes;
			}

			if (uresult != System.Windows.Forms.DialogResult.Yes)
			{
				uresult = SenseAPIs.SenseMessageBox.Show(szResult, this.Text, SenseMessageBoxButtons.YesNo);
			}


			if (uresult == DialogResult.Yes)
			{
				// The code treats 0 as a clean save, 1 to 999 as saved with settings to check that
				// can still be applied, and 1000 or more as not applicable: then no reload, no
				// location assignments and no master launch follow.
				iResult = SaveCHTSSettingsMain(ref sender);

				if (iResult < 1000)
				{
					// Reloads the just-saved settings before building the location assignments,
					// whose errors are ignored.
					LoadCHTSSettingsMain(ref sender);

					try
					{
						CreateTempLocationAssignments();
					}

					catch
					{

					}
				}

				//now the mode has been found:
				RegistryKey oRegKey;
				int toperate;

				// Flags are checked in the order Manual, HalfAutomatic, Automatic and the first
				// one set to 1 wins; for example ManualMode 0, HalfAutomaticMode 1 and
				// AutomaticMode 1 give 1, and no flag set gives 0.
				oRegKey = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\Child");
				try
				{
					if (oRegKey != null)
					{
						toperate = (int)(oRegKey.GetValue("ManualMode", 0));
						if (toperate == 1)
						{
							currentMode = 0;
						}
						else
						{
							toperate = (int)(oRegKey.GetValue("HalfAutomaticMode", 0));
							if (toperate == 1)
							{
								currentMode = 1;
							}
							else
							{
								toperate = (int)(oRegKey.GetValue("AutomaticMode", 0));
								if (toperate == 1)
								{
									currentMode = 2;
								}
								else
								{
									currentMode = 0;
								}
							}
						}
					}
					oRegKey.Close();
				}
				catch
				{
					currentMode = 0;
				}

				RegistryKey reg = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
				if (reg != null)
				{
					// CurrentMode goes under the root key, not the Child key it was read from.
					reg.SetValue("CurrentMode", currentMode);
					reg.Close();
				}


				//-----------------
				if (isRunModeImmediately == false)
				{
					if (iResult == 0)
					{
						szResult = lang.Get("ICM_SETTSAVEDDOYOUWANTTOAPPLYSETTINGS");
					}
					else
					{
						if (iResult < 1000)
						{
							szResult = lang.Get("ICM_PLZCHECKSETTINGSTRYAPPLYANYWAY");
						}
						else
						{
							szResult = lang.Get("ICM_PLZCHECKSETTINGS");
						}
					}

					bool bShowWi = true;
					// With a switch-mode argument the question is skipped and bShowWi stays true,
					// so the master is launched whenever the result is below 1000.
					if (isSwitchModeArgument == false)
					{
						if (SenseAPIs.SenseMessageBox.Show(szResult, "VelriTro", SenseMessageBoxButtons.YesNo) == DialogResult.No)
						{
							bShowWi = false;
						}
					}

					if (iResult < 1000)//only if someone checked apply button
					{
						if (bShowWi == true)
						{
							CallTORREROMaster();
						}
					}
				}

				// Once saving was confirmed the application exits whatever the save result and the
				// answer to the apply question.
				globalExitZuMachen = true;
				senseListCtrl.Dispose();
				Application.Exit();
			}
		}
	}
}
