/*
 * Handles clicks on the settings panels of the form's list control. Each handler finds its sibling
 * controls by name among the children of the focused SensePanelMoreItem. It then reads or writes
 * values under HKCU Software\VelriTro, starts an external program, copies settings files on the
 * storage card or deletes old log files. Most handlers wrap their work in
 * senseListCtrl.BeginUpdate/EndUpdate. The handlers that change core settings set
 * globalExitZuMachen, dispose the list control and call Application.Exit once the user confirms.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;

using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;
using Microsoft.WindowsCE;
using Ionic.Zip;


namespace VelriTro
{
	public partial class frmListDemo : Form
	{
		#region Settings   
		/// <summary>
		/// Works out from the clicked button's name which connection to switch and in which
		/// direction, finds the three controls that belong to it, and starts the program chosen in
		/// its combo. EndUpdate is called on every exit path.
		/// </summary>
		private void OnClickButtonSettingsWayOnOff(object Sender)
		{
			StedySoft.SenseSDK.SensePanelButtonItem buttonp = Sender as StedySoft.SenseSDK.SensePanelButtonItem;
			string buttonName = buttonp.Name;
			Boolean wayBTHidden = false;
			Boolean wayBT0 = false;
			Boolean wayDataGPRS = false;
			Boolean wayWifi = false;
			Boolean onOff = true;
			// Any "Off" anywhere in the name means switching off; every other name means switching
			// on.
			if (buttonName.Contains("Off"))
			{
				onOff = false;
			}
			// Start exe with parameters
			// all 4 connections
			if (buttonName.Contains("WayBTHidden"))
			{
				wayBTHidden = true;
			}
			else
			{
				if (buttonName.Contains("WayBTO"))
				{
					wayBT0 = true;
				}
				else
				{
					if (buttonName.Contains("WayGPRS"))
					{
						wayDataGPRS = true;
					}
					else
					{
						if (buttonName.Contains("WayWifi"))
						{
							wayWifi = true;
						}
					}
				}
			}
			// Example: "ButtonWayWifiOn" gives combo "ComboWayWifi", exe textbox "TextWayWifiExe"
			// and on/off textbox "TextWayWifiOn". The on/off textbox keeps the "On"/"Off" part,
			// the exe textbox gets "Exe" in its place and the combo drops it. Replace swaps every
			// occurrence, not just the last.
			string textboxcomboname = buttonName.Replace("Button", "Combo");
			string textboxexenamename = buttonName.Replace("Button", "Text");
			string textboxonoffname = buttonName.Replace("Button", "Text");
			if (onOff)
			{
				textboxexenamename = textboxexenamename.Replace("On", "Exe");
				textboxcomboname = textboxcomboname.Replace("On", "");
			}
			else
			{
				textboxexenamename = textboxexenamename.Replace("Off", "Exe");
				textboxcomboname = textboxcomboname.Replace("Off", "");
			}
			StedySoft.SenseSDK.SensePanelComboItem textboxcombo = null;
			StedySoft.SenseSDK.SensePanelTextboxItem textboxexename = null;
			StedySoft.SenseSDK.SensePanelTextboxItem textboxonoff = null;
			// The controls must be children of the focused more-item. Single throws if no child,
			// or more than one, has the name. The "as" casts yield null for a child of another
			// type.
			StedySoft.SenseSDK.SensePanelMoreItem parent = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;

			textboxexename = parent.Children.Single(i => i.Name == textboxexenamename) as StedySoft.SenseSDK.SensePanelTextboxItem;

			textboxonoff = parent.Children.Single(i => i.Name == textboxonoffname) as StedySoft.SenseSDK.SensePanelTextboxItem;

			textboxcombo = parent.Children.Single(i => i.Name == textboxcomboname) as StedySoft.SenseSDK.SensePanelComboItem;
			// If SelectedValue is not a string, "as" gives null and the switch falls to default.
			string selectedCombo = textboxcombo.SelectedValue as string;

			string ausfuehrung = "";
			string parameter = "";
			// "0" runs the exe path and arguments typed into the two textboxes. "1" and "2" run
			// fixed programs in globInstallDirCHTS, with the argument mapped from the flag and
			// direction. Any other value, null included, ends without starting anything.
			switch (selectedCombo)
			{
				case "0":
					ausfuehrung = textboxexename.Text;
					parameter = textboxonoff.Text;
					break;
				case "1":
					ausfuehrung = globInstallDirCHTS + "\\jmlcomm2.exe";
					// jmlcomm2.exe -bt:on jmlcomm2.exe  -bt:off
					if (onOff)
					{
						if (wayBTHidden)
						{
							parameter = "-bt:on";
						}
						if (wayBT0)
						{
							parameter = "-bt:discoverable";
						}
						if (wayDataGPRS)
						{
							parameter = "-data:on";
						}
						if (wayWifi)
						{
							parameter = "-wifi:on";
						}
					}
					else
					{
						if (wayBTHidden)
						{
							parameter = "-bt:off";
						}
						if (wayBT0)
						{
							parameter = "-bt:off";
						}
						if (wayDataGPRS)
						{
							parameter = "-data:off";
						}
						if (wayWifi)
						{
							parameter = "-wifi:off";
						}
					}
					break;
				case "2":
					ausfuehrung = globInstallDirCHTS + "\\VJVolubilis.exe";
					// VJVolubilis.exe -blueon|-blueoff, -gprson|-gprsoff, -wifion|-wifioff
					if (onOff)
					{
						if (wayBTHidden)
						{
							parameter = "-blueon";
						}
						if (wayBT0)
						{
							parameter = "-bluediscoveron";
						}
						if (wayDataGPRS)
						{
							parameter = "-gprson";
						}
						if (wayWifi)
						{
							parameter = "-wifion";
						}
					}
					else
					{
						if (wayBTHidden)
						{
							parameter = "-blueoff";
						}
						if (wayBT0)
						{
							parameter = "-bluediscoveroff";
						}
						if (wayDataGPRS)
						{
							parameter = "-gprsoff";
						}
						if (wayWifi)
						{
							parameter = "-wifioff";
						}
					}
					break;
				default:
					{
						senseListCtrl.EndUpdate();
						return;
					}
			}
			// A missing program is reported with its full path and nothing is started.
			if (!System.IO.File.Exists(ausfuehrung))
			{
				string msg = lang.Get("ICM_FILENOTFOUND") + ": " + ausfuehrung;
				StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
				senseListCtrl.EndUpdate();
				return;
			}
			// The process is started without waiting for it. A start failure is reported with the
			// full command line.
			System.Diagnostics.Process pProcess = new System.Diagnostics.Process();
			System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(ausfuehrung, parameter);
			pProcess.StartInfo = startInfo;
			try
			{
				pProcess.Start();
			}
			catch
			{
				string msg = lang.Get("ICM_ERROR") + " \"" + ausfuehrung + " " + parameter + "\"";
				StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
			}
			senseListCtrl.EndUpdate();
		}
		#endregion
		#region Tab Setting
		#region Tab Setting NextSchedules
		/// <summary>
		/// Starts TORREROMaster.exe with -CreateScheduleText so it writes scheduleText.txt. Then it
		/// shows the file's first lines in the panel items PanelNextSchedules1 to
		/// PanelNextSchedules7. Any exception inside the outer try skips the rest, and only the
		/// reader and the profile key are closed.
		/// </summary>
		private void OnClickShowNextSchedules(object Sender)
		{
			// CreateSubKey opens the key, or creates it if it is absent.
			RegistryKey regAktuelleWerte = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
			string ausfuehrung = string.Empty;
			StreamReader SR = null;
			RegistryKey userprofile = null;
			// Now show next Scheudles locations:
			// start master to have an uptodate scheduleText.txt
			senseListCtrl.BeginUpdate();
			try
			{
				// If InstallDir is absent, GetValue gives null and the path becomes just
				// "\\TORREROMaster.exe".
				ausfuehrung = (String)regAktuelleWerte.GetValue("InstallDir");
				ausfuehrung += "\\TORREROMaster.exe";
				if (!System.IO.File.Exists(ausfuehrung))
				{
					regAktuelleWerte.Close();
					senseListCtrl.EndUpdate();
					return;
				}
				System.Diagnostics.Process pProcess = new System.Diagnostics.Process();
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(ausfuehrung, "-CreateScheduleText");
				pProcess.StartInfo = startInfo;
				try
				{
					// The master only runs when MasterDebugActive is 0 or 2 and
					// wasSwitchedFromAutoToManually is false. Otherwise the text file is read as
					// it already is.
					if (MasterDebugActive == 0 || MasterDebugActive == 2)
					{
						// no debug
						if (!wasSwitchedFromAutoToManually)
						{
							pProcess.Start();
							// The loop polls every 500 ms. After more than five waits, about three
							// seconds, it calls Kill on each further pass until HasExited turns
							// true. Exceptions from Start or Kill go to the empty catch, and
							// reading continues.
							int maxWaits = 5;
							int waits = 0;
							while (!pProcess.HasExited)
							{
								System.Threading.Thread.Sleep(500);
								waits++;
								if (waits > maxWaits)
								{
									pProcess.Kill();
									System.Threading.Thread.Sleep(500);
								}
							}
						}
					}
				}
				catch
				{
				}
				// get next Scheudles locations:
				const string panelItemName = "PanelNextSchedules";
				// The schedule text lives in the folder stored as SDCardCHTSPath.
				string sdpos = (String)regAktuelleWerte.GetValue("SDCardCHTSPath");
				sdpos += "\\scheduleText.txt";
				if (regAktuelleWerte != null)
					regAktuelleWerte.Close();
				if (!System.IO.File.Exists(sdpos))
				{

					senseListCtrl.EndUpdate();
					return;
				}
				SR = new StreamReader(sdpos, System.Text.Encoding.Default);
				int max;
				max = 8;
				int counter = 1;
				string environment = "";
				string profilepath = "";
				string pathround = "";
				userprofile = Registry.CurrentUser.OpenSubKey("Software\\VelriTro\\Settings");
				// With counter running from 1 while below 8, at most seven lines are read, fewer
				// if the file ends first.
				while ((counter < max) && (SR.EndOfStream == false))
				{
					string line = SR.ReadLine();

					// Text before the first '/' becomes the primary text, and the rest becomes the
					// secondary text with '\' shown as '>'. Example: "3 Home/Work\\Desk" gives "3
					// Home" and "Work>Desk". A line without '/', or starting with it, is shown
					// whole with a single space as secondary text.
					int leftestChar = line.IndexOf('/');
					if (leftestChar > 0)
					{
						pathround = line.Substring(0, leftestChar);
						environment = line.Substring(leftestChar + 1);
						environment = environment.Replace('\\', '>');
					}
					else
					{
						pathround = line;
						environment = " ";
					}
					// The first space-separated token is looked up as "SettingsTextProfileName"
					// plus the token under Settings, falling back to the token itself. Example: "3
					// Home" with "Office" stored under SettingsTextProfileName3 becomes "Office
					// Home". Replace swaps every occurrence of the token.
					leftestChar = pathround.IndexOf(' ');
					if (leftestChar > 0)
					{
						profilepath = pathround.Substring(0, leftestChar);
						string derprofilename = "SettingsTextProfileName" + profilepath;
						string derStartwert = profilepath;
						derStartwert = (String)userprofile.GetValue(derprofilename, derStartwert);
						pathround = pathround.Replace(profilepath, derStartwert);
					}
					// Each item name must exist exactly once among the focused item's children, or
					// Single throws into the outer catch.
					string derZaehlName = panelItemName + Convert.ToString(counter);
					var mainPanel = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;
					// find by name/title
					var panelItem0 = mainPanel.Children.Single(i => i.Name == derZaehlName) as StedySoft.SenseSDK.SensePanelItem;
					panelItem0.PrimaryText = pathround;
					panelItem0.SecondaryText = environment;
					// Only the items filled from lines are made visible; items past the last line
					// keep their previous state.
					panelItem0.Visible = true;
					counter++;
				}
				SR.Close();
				userprofile.Close();
			}
			catch
			{
				if (SR != null) SR.Close();
				if (userprofile != null) userprofile.Close();
			};
			senseListCtrl.EndUpdate();
		}
		#endregion

		#region Tab Setting CoreSettings
		/// <summary>
		/// Asks for confirmation, then turns the text of TextSDCardName into a folder path, stores
		/// it as SDCard and closes the application. Declining returns without storing anything.
		/// </summary>
		private void OnClickApplyStorageCard(object Sender)
		{
			StedySoft.SenseSDK.SensePanelTextboxItem comboSDCardName = null;
			Microsoft.Win32.RegistryKey regAktuelleWerte;
			string path = "";
			senseListCtrl.BeginUpdate();
			String machWeiter = lang.Get("ICM_CHTSAUTOCLOSERESTARTPLZPROCEED");
			if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(machWeiter, lang.Get("ICM_H_CLOSEHINT"), StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.No)
			{
				senseListCtrl.EndUpdate();
				return;
			}
			StedySoft.SenseSDK.SensePanelMoreItem parent = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;

			comboSDCardName = parent.Children.Single(i => i.Name == "TextSDCardName") as StedySoft.SenseSDK.SensePanelTextboxItem;
			path = comboSDCardName.Text;
			// Example: "Storage Card" becomes "\\Storage Card" and then "\\Storage Card\\". "SD"
			// becomes "\\SD", which is shorter than four characters and is replaced by "\\storage
			// card\\". An empty text becomes "\\" and gets the same default.
			if (path.StartsWith("\\") == false)
				path = "\\" + path;
			if (path.Length < 4)
				path = "\\storage card\\";
			// If the last backslash is not the final character, one is appended, so the stored
			// path always ends in a backslash.
			if (path.LastIndexOf("\\") != (path.Length - 1))
				path += "\\";
			regAktuelleWerte = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
			if (regAktuelleWerte != null)
			{
				regAktuelleWerte.SetValue("SDCard", path);
			}
			senseListCtrl.EndUpdate();
			// The flag is set before the list control is disposed and the application exits.
			globalExitZuMachen = true;
			senseListCtrl.Dispose();
			Application.Exit();
		}
		/// <summary>
		/// Like the storage card handler, but stores the display text (SelectedText) of
		/// ComboCHTSLanguage, not its value, as "Language" before exiting.
		/// </summary>
		private void OnClickApplyLanguage(object Sender)
		{
			StedySoft.SenseSDK.SensePanelComboItem comboLanguage = null;
			Microsoft.Win32.RegistryKey regAktuelleWerte;
			string path = "";
			senseListCtrl.BeginUpdate();
			String machWeiter = lang.Get("ICM_CHTSAUTOCLOSERESTARTPLZPROCEED");
			if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(machWeiter, lang.Get("ICM_H_CLOSEHINT"), StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.No)
			{
				senseListCtrl.EndUpdate();
				return;
			}
			StedySoft.SenseSDK.SensePanelMoreItem parent = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;
			comboLanguage = parent.Children.Single(i => i.Name == "ComboCHTSLanguage") as StedySoft.SenseSDK.SensePanelComboItem;
			path = comboLanguage.SelectedText;
			regAktuelleWerte = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
			if (regAktuelleWerte != null)
			{
				regAktuelleWerte.SetValue("Language", path);
			}
			senseListCtrl.EndUpdate();
			globalExitZuMachen = true;
			senseListCtrl.Dispose();
			Application.Exit();
		}
		/// <summary>
		/// After confirmation, this handler returns to the parent panel and sets three flags. It
		/// then saves, reloads the settings and builds the temporary location assignments before
		/// exiting. Each step sits in its own try with an empty catch, so a failing step never
		/// stops the ones after it or the exit.
		/// </summary>
		private void OnClickApplyRunMode(object Sender)
		{
			try
			{
				senseListCtrl.BeginUpdate();
			}
			catch { }
			String machWeiter = lang.Get("ICM_CHTSAUTOCLOSERESTARTPLZPROCEED");
			if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(machWeiter, lang.Get("ICM_H_CLOSEHINT"), StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.No)
			{
				senseListCtrl.EndUpdate();
				return;
			}
			globalExitZuMachen = true;
			isRunModeImmediately = true;
			try
			{
				senseListCtrl.ShowParent();
			}
			catch { }

			object derSender = null;
			// IAlreadySaidYes is set just before SaveCHTSSettings is called, after the user has
			// confirmed above.
			IAlreadySaidYes = true;
			try
			{
				// The save runs before the reload and before CreateTempLocationAssignments. The
				// reload only runs if LoadCHTSSettingsMain does not throw first.
				SaveCHTSSettings(ref derSender);
			}
			catch { }
			try
			{
				object loadSender = null;
				LoadCHTSSettingsMain(ref loadSender);

				try
				{
					CreateTempLocationAssignments();
				}
				catch { }

			}
			catch { }

			try
			{
				senseListCtrl.EndUpdate();
			}
			catch { }
			globalExitZuMachen = true;
			try
			{
				senseListCtrl.Dispose();
			}
			catch { }
			Application.Exit();

		}

		/// <summary>
		/// Copies the current CHTSSettings.xml to a .chts file named from
		/// TextInvisibleSettingsFilename. Example: with SDCard "\\Storage Card\\" and text "Trip",
		/// the copy goes to "\\Storage Card\\_VelriTro\\Trip.chts". fehlerAbschnitt records the
		/// last step reached. It is shown only when is2ShowExtendedMessaging is 1; otherwise a
		/// failure passes silently.
		/// </summary>
		private void OnClickStoreSettings(object Sender)
		{
			int fehlerAbschnitt = 1;
			try
			{
				StedySoft.SenseSDK.SensePanelTextboxItem comboFiles = null;
				Microsoft.Win32.RegistryKey regWerte;
				string path = "";
				regWerte = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
				fehlerAbschnitt = 2;
				string pathInput = "";
				string pathOutput = "";
				senseListCtrl.BeginUpdate();
				path = (String)regWerte.GetValue("SDCard");
				regWerte.Close();
				pathInput = path + "_VelriTro\\CHTSSettings.xml";
				fehlerAbschnitt = 3;
				StedySoft.SenseSDK.SensePanelMoreItem parent = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;
				comboFiles = parent.Children.Single(i => i.Name == "TextInvisibleSettingsFilename") as StedySoft.SenseSDK.SensePanelTextboxItem;
				fehlerAbschnitt = 5;
				pathOutput = path + "_VelriTro\\";
				// A name shorter than two characters, empty included, saves to
				// CHTSSettingsSaveGeneric.chts instead.
				if (comboFiles.Text.Length < 2)
				{
					pathOutput += "CHTSSettingsSaveGeneric";
				}
				else
				{
					pathOutput += comboFiles.Text;
				}
				pathOutput += ".chts";
				fehlerAbschnitt = 7;
				// Failing to delete an existing target is ignored, because the copy below
				// overwrites anyway.
				try
				{
					if (System.IO.File.Exists(pathOutput))
						System.IO.File.Delete(pathOutput);
				}
				catch
				{
				}
				fehlerAbschnitt = 10;
				System.IO.File.Copy(pathInput, pathOutput, true);
				String msg = lang.Get("ICM_SETTINGSSAVEDTO") + " " + comboFiles.Text;
				StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
				fehlerAbschnitt = 14;
				// Only named saves are added to ComboStoredFilesCHTS and selected there; the
				// generic file is not listed.
				if (comboFiles.Text.Length > 1)
				{
					StedySoft.SenseSDK.SensePanelComboItem comboRests = parent.Children.Single(i => i.Name == "ComboStoredFilesCHTS") as StedySoft.SenseSDK.SensePanelComboItem;
					fehlerAbschnitt = 15;
					comboRests.Items.Add(new StedySoft.SenseSDK.SensePanelComboItem.Item(comboFiles.Text, "a"));
					fehlerAbschnitt = 16;
					comboRests.SelectedText = comboFiles.Text;
				}
			}
			catch
			{
				if (is2ShowExtendedMessaging == 1)
				{
					String msg = lang.Get("ICM_SAVEOFSETTINGSFAILEDERRORNR") + " " + fehlerAbschnitt.ToString();
					StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
				}
			}
			// Both success and failure end by closing the update and showing the parent panel.
			senseListCtrl.EndUpdate();
			senseListCtrl.ShowParent();
		}
		/// <summary>
		/// Replaces CHTSSettings.xml with the stored file selected in ComboStoredFilesCHTS, keeping
		/// a backup to roll back to. fehlerAbschnitt values of 100 or more mark a failed restore:
		/// 105 (stored file missing), 100 (copy failed), 104 (rollback copy also failed), 120
		/// (reload failed), 124 (reload after rollback failed), 126 (rollback copy failed). Once
		/// the user confirms, the application exits on every path.
		/// </summary>
		private void OnClickRestoreStoredSettings(object Sender)
		{
			int fehlerAbschnitt = 1;
			try
			{
				String msg = lang.Get("ICM_DOYOUREALLYWANTTOOVERRIDECURRENTSETTINGS");
				// Declining returns to the parent panel. BeginUpdate has not been called at this
				// point.
				if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, lang.Get("CHTS"), StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.No)
				{
					senseListCtrl.ShowParent();
					return;
				}
				fehlerAbschnitt = 4;
				StedySoft.SenseSDK.SensePanelComboItem comboFiles = null;
				Microsoft.Win32.RegistryKey regWerte;
				string path = "";
				regWerte = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
				fehlerAbschnitt = 5;
				string pathInput = "";
				string pathOutput = "";
				senseListCtrl.BeginUpdate();
				path = (String)regWerte.GetValue("SDCard");
				regWerte.Close();
				fehlerAbschnitt = 6;
				StedySoft.SenseSDK.SensePanelMoreItem parent = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;
				comboFiles = parent.Children.Single(i => i.Name == "ComboStoredFilesCHTS") as StedySoft.SenseSDK.SensePanelComboItem;
				fehlerAbschnitt = 7;
				pathOutput = path + "_VelriTro\\CHTSSettings.xml";
				fehlerAbschnitt = 8;
				try
				{
					if (System.IO.File.Exists(pathOutput))
					{
						// give it first a backup in case Restore fails
						try
						{
							// The backup is the xml path plus ".beforerestore.chts". A failed
							// backup only sets 9, which stays below 100, so the restore goes on.
							System.IO.File.Copy(pathOutput, pathOutput + ".beforerestore.chts", true);
							System.IO.File.Delete(pathOutput);
						}
						catch
						{
							fehlerAbschnitt = 9;
						}
					}
				}
				catch
				{
				}
				fehlerAbschnitt = 10;
				// The stored file is the combo's SelectedText plus ".chts" in the _VelriTro
				// folder.
				pathInput = path + "_VelriTro\\" + comboFiles.SelectedText + ".chts";
				try
				{
					if (System.IO.File.Exists(pathInput))
					{
						System.IO.File.Copy(pathInput, pathOutput, true);
						fehlerAbschnitt = 12;
					}
					else
					{
						// A missing stored file sets 105 and restores the backup if there is one,
						// so the failure message follows below.
						fehlerAbschnitt = 105;
						if (System.IO.File.Exists(pathOutput + ".beforerestore.chts"))
							System.IO.File.Copy(pathOutput + ".beforerestore.chts", pathOutput, true);
					}
				}
				catch
				{
					fehlerAbschnitt = 100;
					try
					{
						System.IO.File.Copy(pathOutput + ".beforerestore.chts", pathOutput, true);
					}
					catch
					{
						fehlerAbschnitt = 104;
					}
				}
				// Codes of 100 and above mean the restore failed, so the reload below is skipped.
				if (fehlerAbschnitt >= 100)
				{
					msg = lang.Get("ICM_RESTOREFAILEDCHTSWILLCLOSEPLEASERESTART") + " " + fehlerAbschnitt.ToString();
					StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
				}
				else
				{
					try
					{
						// The reload gets the list control as its sender, passed by ref.
						object dS = senseListCtrl;
						LoadCHTSSettingsMain(ref dS);
						try
						{
							CreateTempLocationAssignments();
						}
						catch { }
						msg = lang.Get("ICM_SUCCESSFULLRESTOREDPLEASERRESTART");
						StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
					}
					catch
					{
						// If the reload throws, the backup is copied back and the reload is
						// retried. Codes 124 or 126 replace 120 if those steps fail too.
						fehlerAbschnitt = 120;
						try
						{
							System.IO.File.Copy(pathOutput + ".beforerestore.chts", pathOutput, true);
							try
							{
								object dS = senseListCtrl;
								LoadCHTSSettingsMain(ref dS);
								try
								{
									CreateTempLocationAssignments();
								}
								catch { }
							}
							catch
							{
								fehlerAbschnitt = 124;
							}
						}
						catch
						{
							fehlerAbschnitt = 126;
						}
						msg = lang.Get("ICM_RESTOREFAILEDCHTSWILLCLOSEPLEASERESTART") + " " + fehlerAbschnitt.ToString();
						StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
					}
				}
			}
			catch
			{
				String msg = lang.Get("ICM_RESTOREFAILEDCHTSWILLCLOSEPLEASERESTART") + " " + fehlerAbschnitt.ToString();
				StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
			}
			// Any path that got past the confirmation ends here, including a successful restore.
			senseListCtrl.EndUpdate();
			try
			{
				globalExitZuMachen = true;
				senseListCtrl.Dispose();
			}
			catch { }
			Application.Exit();
		}
		#endregion


		#region Miscellaneous Settings
		/// <summary>
		/// After confirmation, deletes .txt files from the CHTS_WallpaperChanges and
		/// CHTS_ProfileChanges logging folders, then reports how many it removed. A file goes when
		/// its creation time is more than six whole days old. Example: 6 days 23 hours gives Days 6
		/// and the file is kept; 7 days gives Days 7 and it is deleted. Every error is swallowed
		/// per file or per folder.
		/// </summary>
		private void OnClickDeleteAllOlderLogFiles(object Sender)
		{
			try
			{
				RegistryKey regWerte = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
				// If SDCard is not set, "\\Storage Card\\" is used.
				String path = (String)regWerte.GetValue("SDCard", "\\Storage Card\\");
				regWerte.Close();
				String pfad = "";
				DateTime now = DateTime.Now;
				TimeSpan timeBefoure;
				int counteri = 0;
				String msg;
				try
				{
					msg = lang.Get("IDC_DELLOGFILES") + "." + lang.Get("IDC_PROCEED") + "?";
					if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, lang.Get("CHTS"), StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.No)
					{
						return;
					}
					// If this folder is missing, GetFiles throws and only the first folder is
					// skipped; the second is still processed.
					pfad = path + "_VelriTro\\Logging\\CHTS_WallpaperChanges";
					String[] newFiles = System.IO.Directory.GetFiles(pfad, "*.txt");
					foreach (String en in newFiles)
					{
						try
						{
							FileInfo tempFile = new FileInfo(en);
							DateTime dateInfo = tempFile.CreationTime;
							try
							{
								timeBefoure = now - dateInfo;
								// bis 6 Tage aufheben
								if (timeBefoure.Days > 6)
								{
									try
									{
										tempFile.Delete();
										counteri++;
									}
									catch
									{ }
								}

							}
							catch
							{
							}
						}
						catch
						{ }
					}
				}
				catch
				{ }
				try
				{
					// The count covers both folders. It is shown only if listing this second
					// folder succeeds.
					pfad = path + "_VelriTro\\Logging\\CHTS_ProfileChanges";
					String[] newFiles = System.IO.Directory.GetFiles(pfad, "*.txt");
					foreach (String en in newFiles)
					{
						try
						{
							FileInfo tempFile = new FileInfo(en);
							DateTime dateInfo = tempFile.CreationTime;
							try
							{
								timeBefoure = now - dateInfo;
								// bis 6 Tage aufheben
								if (timeBefoure.Days > 6)
								{
									try
									{
										tempFile.Delete();
										counteri++;
									}
									catch
									{ }
								}

							}
							catch
							{
							}
						}
						catch
						{ }
					}

					try
					{
						msg = counteri.ToString() + " " + lang.Get("IDC_FILESWEREDELETED") + " (CHTS + " + lang.Get("IDS_WALLPAPERS") + ")";
						StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
					}
					catch
					{ }
				}
				catch
				{ }
			}
			catch
			{ }
		}
		/// <summary>
		/// Same procedure for the single CHTS_RestoreSense folder, with a shorter limit: Days &gt;
		/// 1, so a file must be at least two whole days old. Example: 1 day 20 hours gives Days 1
		/// and the file is kept.
		/// </summary>
		private void OnClickDeleteAllOlderLogSwitchFiles(object Sender)
		{
			try
			{
				RegistryKey regWerte = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
				String path = (String)regWerte.GetValue("SDCard", "\\Storage Card\\");
				regWerte.Close();
				String pfad = "";
				DateTime now = DateTime.Now;
				TimeSpan timeBefoure;
				int counteri = 0;
				try
				{
					// Declining returns before any file is touched.
					String msg = lang.Get("IDC_DELLOGSWITCHFILES") + "." + lang.Get("IDC_PROCEED") + "?";
					if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, lang.Get("CHTS"), StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.No)
					{
						return;
					}
					pfad = path + "_VelriTro\\Logging\\CHTS_RestoreSense";
					String[] newFiles = System.IO.Directory.GetFiles(pfad, "*.txt");
					foreach (String en in newFiles)
					{
						try
						{
							FileInfo tempFile = new FileInfo(en);
							DateTime dateInfo = tempFile.CreationTime;
							try
							{
								timeBefoure = now - dateInfo;
								// bis 1 Tag aufheben
								if (timeBefoure.Days > 1)
								{
									try
									{
										tempFile.Delete();
										counteri++;
									}
									catch
									{ }
								}
							}
							catch
							{
							}
						}
						catch
						{ }
					}

					try
					{
						msg = counteri.ToString() + " " + lang.Get("IDC_FILESWEREDELETED") + " (CHTS + " + lang.Get("IDS_WALLPAPERS") + ")";
						StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS", StedySoft.SenseSDK.SenseMessageBoxButtons.OK);
					}
					catch
					{ }
				}
				catch
				{ }
			}
			catch
			{ }
		}
		#endregion
		#endregion

		/// <summary>
		/// Detaches this handler from the clicked item's OnClick event and does nothing else. The
		/// type checks are independent, so a sender that passes several of them, such as a subclass
		/// of SensePanelItem, goes through a removal for each type it matches.
		/// </summary>
		private void OnClickGeneric(object Sender)
		{
			if (Sender is StedySoft.SenseSDK.SensePanelCheckboxItem)
			{
				(Sender as StedySoft.SenseSDK.SensePanelCheckboxItem).OnClick -= OnClickGeneric;
			}
			if (Sender is StedySoft.SenseSDK.SensePanelItem)
			{
				(Sender as StedySoft.SenseSDK.SensePanelItem).OnClick -= OnClickGeneric;
			}
			if (Sender is StedySoft.SenseSDK.SensePanelMoreItem)
			{
				(Sender as StedySoft.SenseSDK.SensePanelMoreItem).OnClick -= OnClickGeneric;
			}
			if (Sender is StedySoft.SenseSDK.SensePanelNumericItem)
			{
				(Sender as StedySoft.SenseSDK.SensePanelNumericItem).OnClick -= OnClickGeneric;
			}
			if (Sender is StedySoft.SenseSDK.SensePanelOnOffItem)
			{
				(Sender as StedySoft.SenseSDK.SensePanelOnOffItem).OnClick -= OnClickGeneric;
			}
			if (Sender is StedySoft.SenseSDK.SensePanelRadioItem)
			{
				(Sender as StedySoft.SenseSDK.SensePanelRadioItem).OnClick -= OnClickGeneric;
			}
			if (Sender is StedySoft.SenseSDK.SensePanelTrackbarItem)
			{
				(Sender as StedySoft.SenseSDK.SensePanelTrackbarItem).OnClick -= OnClickGeneric;
			}
		}
	}
}
