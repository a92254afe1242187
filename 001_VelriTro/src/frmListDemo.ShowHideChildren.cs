/*
 * Event handlers for a SenseSDK list on the form react to expanding and collapsing list items and
 * to edits of combo, on/off, time and radio items inside an expanded "more" item. Most handlers
 * find sibling controls by exact name with Single among the children of
 * senseListCtrl.ParentFocusedItem, which must be a SensePanelMoreItem. They wrap their changes in
 * BeginUpdate/EndUpdate on the list. The show and hide handlers share form state (tiefe,
 * globalWarInEinemMoreItem, isCurrentModeMoreItemShown and the switch-mode flags). They set the
 * menu captions and the header text, reading an optional custom profile name from the
 * application's Settings key in the current user's registry.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Linq;
using Microsoft.Win32;
using Ionic.Zip;

namespace VelriTro
{
	public partial class frmListDemo : Form
	{
		#region Main

		#region Change combo box entries

		/// <summary>
		/// Relabels the assign button from the two combo values. When the profile combo shows
		/// "&lt;nothing&gt;" and the location combo does not (for example "Home" and
		/// "&lt;nothing&gt;"), the button offers to remove the assignment. Every other pair,
		/// including both "&lt;nothing&gt;", offers to assign.
		/// </summary>
		private void OnComboLocationOrProfileNameSelectedIndexChanged(object Sender, int Index)
		{
			senseListCtrl.BeginUpdate();

			StedySoft.SenseSDK.SensePanelButtonItem spbi_assign = null;

			StedySoft.SenseSDK.SensePanelComboItem spci_location = null;
			StedySoft.SenseSDK.SensePanelComboItem spci_profile = null;


			// If the focused parent is not a SensePanelMoreItem, spmi_parentFocused is null and
			// the next line throws. Single also throws when zero or several children carry the
			// name.
			StedySoft.SenseSDK.SensePanelMoreItem spmi_parentFocused = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;

			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_assign = spmi_parentFocused.Children.Single(i => i.Name == "ButtonAssignLocationToProfile");
			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_location = spmi_parentFocused.Children.Single(i => i.Name == "ComboLocoLocations");
			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_profile = spmi_parentFocused.Children.Single(i => i.Name == "ComboLocoProfileNames");

			spbi_assign = sli_assign as StedySoft.SenseSDK.SensePanelButtonItem;

			spci_location = sli_location as StedySoft.SenseSDK.SensePanelComboItem;
			spci_profile = sli_profile as StedySoft.SenseSDK.SensePanelComboItem;

			// A non-string SelectedValue makes these casts throw InvalidCastException.
			string selectedLocation = (string)spci_location.SelectedValue;
			string selectedProfile = (string)spci_profile.SelectedValue;

			if (selectedProfile == "<nothing>" && selectedLocation != "<nothing>")
			{
				spbi_assign.Text = lang.Get("IDS_REMOVEASSIGNMENT");
			}
			else
			{
				spbi_assign.Text = lang.Get("IDS_ASSIGNLOCATIONTOPROFILE");
			}
			// This EndUpdate closes the BeginUpdate at the top of the method. The Suspend/Resume
			// and Begin/End pairs that follow are balanced, so the update nesting ends where it
			// stood after this call. Each call swallows its own exception.
			try
			{
				senseListCtrl.EndUpdate();
				senseListCtrl.Update();
			}
			catch { }

			try
			{
				senseListCtrl.SuspendLayout();
			}
			catch { }
			try
			{
				senseListCtrl.ResumeLayout();
			}
			catch { }
			try
			{
				senseListCtrl.BeginUpdate();
			}
			catch { }
			try
			{
				senseListCtrl.EndUpdate();
			}
			catch { }
		}

		/// <summary>
		/// Copies the clicked on/off item's PrimaryText (the location) and SecondaryText (the
		/// profile name) into the selected text of the two combo boxes in the same expanded item.
		/// </summary>
		private void OnOnOffLocationClickEvent(object Sender)
		{
			senseListCtrl.BeginUpdate();

			StedySoft.SenseSDK.SensePanelComboItem spci_location = null;
			StedySoft.SenseSDK.SensePanelComboItem spci_profile = null;

			StedySoft.SenseSDK.SensePanelOnOffItem spoi = Sender as StedySoft.SenseSDK.SensePanelOnOffItem;
			StedySoft.SenseSDK.SensePanelMoreItem spmi_parentFocused = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;

			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_location = spmi_parentFocused.Children.Single(i => i.Name == "ComboLocoLocations");
			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_profile = spmi_parentFocused.Children.Single(i => i.Name == "ComboLocoProfileNames");

			spci_location = sli_location as StedySoft.SenseSDK.SensePanelComboItem;
			spci_profile = sli_profile as StedySoft.SenseSDK.SensePanelComboItem;

			string location = spoi.PrimaryText;
			string profileName = spoi.SecondaryText;

			// An exception from setting either combo is swallowed. If the location assignment
			// fails, the profile combo is left unchanged.
			try
			{
				spci_location.SelectedText = location;
				spci_profile.SelectedText = profileName;
			}
			catch { }

			try
			{
				senseListCtrl.EndUpdate();
			}
			catch { }
		}

		/// <summary>
		/// Pairs a start and an end time item by name and labels the end item with the weekday it
		/// falls on. When the end time is earlier than the start time, it moves that weekday to the
		/// next day.
		/// </summary>
		private void OnTimeChangedScheduler(object Sender, StedySoft.SenseSDK.Time Time)
		{
			string startname;
			string endname;
			string wochenname = "nix";
			int wochenzahl;
			bool ampms24h = false;

			senseListCtrl.BeginUpdate();

			StedySoft.SenseSDK.SensePanelTimeItem spti_start;
			StedySoft.SenseSDK.SensePanelTimeItem spti_end;

			StedySoft.SenseSDK.Time timeStart;
			StedySoft.SenseSDK.Time timeEnd;

			StedySoft.SenseSDK.SensePanelTimeItem spti = Sender as StedySoft.SenseSDK.SensePanelTimeItem;
			// Replace changes every occurrence, so the partner name is the sender's name with all
			// "Start" turned into "End", or all "End" turned into "Start".
			if (spti.Name.Contains("Start"))
			{
				startname = spti.Name;
				endname = startname.Replace("Start", "End");
			}
			else
			{
				endname = spti.Name;
				startname = endname.Replace("End", "Start");
			}

			StedySoft.SenseSDK.SensePanelMoreItem spmi_parentFocused = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;
			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_start = spmi_parentFocused.Children.Single(i => i.Name == startname);
			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_end = spmi_parentFocused.Children.Single(i => i.Name == endname);


			spti_start = sli_start as StedySoft.SenseSDK.SensePanelTimeItem;
			spti_end = sli_end as StedySoft.SenseSDK.SensePanelTimeItem;

			try
			{
				// Only the last character of the end item's name is read as the day number. A
				// non-digit throws FormatException and yields 0. A name ending in "10" gives 0,
				// not 10.
				wochenzahl = Convert.ToInt32(endname.Substring(endname.Length - 1, 1));
			}
			catch
			{
				wochenzahl = 0;
			}

			timeStart = spti_start.Time;
			timeEnd = spti_end.Time;

			// Only the start time's format is checked, but both times are converted. This lets the
			// hour comparison below work across AM/PM. The flag makes both times convert back to
			// 12-hour format afterwards.
			if (!timeStart.Is24HrFormat)
			{
				ampms24h = true;
				try
				{
					timeStart.ConvertTo24HrFormat();
					timeEnd.ConvertTo24HrFormat();
				}
				catch { }
			}

			// The end counts as overnight only when it is strictly earlier than the start. Equal
			// times stay on the same day.
			if (timeEnd.Hour < timeStart.Hour ||
				timeEnd.Hour == timeStart.Hour && timeEnd.Minute < timeStart.Minute)
			{

				// Example: "TimeEnd3" with start 22:00 and end 06:00 gives (3+1)%8 = 4. Day 7
				// gives 8%8 = 0, which wraps to 1. An unparsed 0 becomes 1.
				wochenzahl = (wochenzahl + 1) % 8;
				if (wochenzahl == 0) { wochenzahl = 1; }
				gibmirWochenname(wochenzahl, ref wochenname);

			}
			else
			{
				gibmirWochenname(wochenzahl, ref wochenname);
			}

			spti_end.PrimaryText = lang.Get("IDSM_END") + " " + wochenname;

			if (ampms24h)
			{
				ampms24h = true;
				timeStart.ConvertTo12HrFormat();
				timeEnd.ConvertTo12HrFormat();
			}

			senseListCtrl.EndUpdate();
		}

		#endregion

		#region Main functions
		/// <summary>
		/// Runs when an item is expanded. It disables the left menu, turns Exit into Back and marks
		/// that a more item is open.
		/// </summary>
		private void OnShowItemChildren(StedySoft.SenseSDK.SenseListControl.ISenseListItem Sender)
		{
			#region Let's do magic and prevent editing while editing here
			mnuMenu.Enabled = false;
			mnuMenu.Text = "";
			mnuExit.Text = lang.Get("IDM_BACK");
			#endregion
			globalWarInEinemMoreItem = true;

			string nameto;
			// The first matching substring wins, so the order of these checks matters. A name
			// containing both "GOODNITE" and "MainMode" maps to "GOODNITE". A name matching none
			// of them maps to "CHTS".
			if (Sender.Name.Contains("SAVEMYDAY")) { nameto = "SAVEMYDAY"; }
			else if (Sender.Name.Contains("GOODNITE")) { nameto = "GOODNITE"; }
			else if (Sender.Name.Contains("SPARETIME")) { nameto = "SPARETIME"; }
			else if (Sender.Name.Contains("WORK4ME")) { nameto = "WORK4ME"; }
			else if (Sender.Name.Contains("WAKEMEUP")) { nameto = "WAKEMEUP"; }
			else if (Sender.Name.Contains("GOODMORNING")) { nameto = "GOODMORNING"; }
			else if (Sender.Name.Contains("BONAPETIT")) { nameto = "BONAPETIT"; }
			else if (Sender.Name.Contains("AFTERNOON")) { nameto = "AFTERNOON"; }
			else if (Sender.Name.Contains("GOODEVENING")) { nameto = "GOODEVENING"; }
			else if (Sender.Name.Contains("ONTHEROAD")) { nameto = "ONTHEROAD"; }
			else if (Sender.Name.Contains("LETSGETLOUD")) { nameto = "LETSGETLOUD"; }
			else if (Sender.Name.Contains("ENJOYTHESILENCE")) { nameto = "ENJOYTHESILENCE"; }
			else if (Sender.Name.Contains("NODATA")) { nameto = "NODATA"; }
			else if (Sender.Name.Contains("SPECIAL1")) { nameto = "SPECIAL1"; }
			else if (Sender.Name.Contains("SPECIAL2")) { nameto = "SPECIAL2"; }
			else if (Sender.Name.Contains("SPECIAL3")) { nameto = "SPECIAL3"; }
			else if (Sender.Name.Contains("SPECIAL4")) { nameto = "SPECIAL4"; }
			else if (Sender.Name.Contains("SPECIAL5")) { nameto = "SPECIAL5"; }
			else if (Sender.Name.Contains("SPECIAL6")) { nameto = "SPECIAL6"; }
			else if (Sender.Name.Contains("SPECIAL7")) { nameto = "SPECIAL7"; }
			else if (Sender.Name.Contains("SPECIAL8")) { nameto = "SPECIAL8"; }
			else if (Sender.Name.Contains("SPECIAL9")) { nameto = "SPECIAL9"; }
			else if (Sender.Name.Contains("MainMode")) { nameto = "MainMode"; }
			else { nameto = "CHTS"; }
			if (nameto == "MainMode") { isCurrentModeMoreItemShown = true; }

			string changedSubName = "";
			string myName = "SettingsTextProfileName" + nameto;
			try
			{
				RegistryKey regK = Registry.CurrentUser.OpenSubKey("Software\\VelriTro\\Settings");
				// Finds the value name by a case-insensitive scan of GetValueNames and falls back
				// to myName itself. GetValue returns "" when the value is absent. A missing key
				// leaves regK null, and the catch then yields "".
				changedSubName = (string)regK.GetValue(regK.GetValueNames().FirstOrDefault(n => n.Equals(myName, StringComparison.CurrentCultureIgnoreCase)) ?? myName, "");
				regK.Close();
			}
			catch
			{
				changedSubName = "";
			}
			// An empty or "0" stored name means no custom name was set. The header then shows the
			// localized main-mode title or the raw key.
			if (changedSubName == "" || changedSubName == "0")
			{
				if (nameto == "MainMode")
				{
					this.senseHeaderCtrl.Text = lang.Get("IDS_MAINMODE");
				}
				else
				{
					this.senseHeaderCtrl.Text = nameto;
				}
			}
			else
			{
				this.senseHeaderCtrl.Text = changedSubName;
			}

			// When the form was started with a switch-mode argument and the next-schedules button
			// exists, this step acts at once. It either applies the chosen mode directly or shows
			// the next schedules. It then hides that button and restores Exit.
			if (isSwitchModeArgument && globalButtonShowNextSchedules != null)
			{
				if (isSwitchModeDirect)
				{
					OnButtonApplyMode(globalButtonApplyChosenMode);
				}
				else
				{
					OnClickShowNextSchedules(globalButtonShowNextSchedules);
				}
				globalButtonShowNextSchedules.Visible = false;
				mnuExit.Text = lang.Get("IDM_EXIT");
				globalGeradeExitgeklickt = false;
			}
		}

		/// <summary>
		/// Runs when an item is collapsed. It decides whether the user is still inside a nested
		/// level or back at the top list, and sets the menus and header to match.
		/// </summary>
		private void OnHideItemChildren(StedySoft.SenseSDK.SenseListControl.ISenseListItem Sender)
		{
			string name = Sender.Name;

			#region Remove the items that were inserted once you switch tabs
			try
			{
				// Children of MainInvisibleLayout are discarded on collapse unless
				// prepare4ShareLoaded is set. They must be inserted again before the next expand
				// shows them.
				if (name == "MainInvisibleLayout" && !prepare4ShareLoaded)
				{
					StedySoft.SenseSDK.SensePanelMoreItem spmi = senseListCtrl["MainInvisibleLayout"] as StedySoft.SenseSDK.SensePanelMoreItem;
					spmi.Children.Clear();
				}
			}
			catch { }
			#endregion

			#region Let's do magic and allow editing while editing again here
			// A collapse from depth 2, or from an item whose name contains "Child" or starts with
			// "Settings" or "LocationEvents", returns to the enclosing more item rather than to
			// the main list.
			if (tiefe == 2 || name.Contains("Child") || name.StartsWith("Settings") || name.StartsWith("LocationEvents"))
			{
				mnuMenu.Enabled = false;
				mnuMenu.Text = "";
				mnuExit.Text = lang.Get("IDM_BACK");
				// Records that the user is now one level deep.
				tiefe = 1;

				string nameze;
				// Unlike the show handler, the special keys map to "Special1" through "Special9".
				// The default here is "VelriTro". The registry match ignores case, but the
				// fallback header shows these spellings.
				if (Sender.Name.Contains("SAVEMYDAY")) { nameze = "SAVEMYDAY"; }
				else if (Sender.Name.Contains("GOODNITE")) { nameze = "GOODNITE"; }
				else if (Sender.Name.Contains("SPARETIME")) { nameze = "SPARETIME"; }
				else if (Sender.Name.Contains("WORK4ME")) { nameze = "WORK4ME"; }
				else if (Sender.Name.Contains("WAKEMEUP")) { nameze = "WAKEMEUP"; }
				else if (Sender.Name.Contains("GOODMORNING")) { nameze = "GOODMORNING"; }
				else if (Sender.Name.Contains("BONAPETIT")) { nameze = "BONAPETIT"; }
				else if (Sender.Name.Contains("AFTERNOON")) { nameze = "AFTERNOON"; }
				else if (Sender.Name.Contains("GOODEVENING")) { nameze = "GOODEVENING"; }
				else if (Sender.Name.Contains("ONTHEROAD")) { nameze = "ONTHEROAD"; }
				else if (Sender.Name.Contains("LETSGETLOUD")) { nameze = "LETSGETLOUD"; }
				else if (Sender.Name.Contains("ENJOYTHESILENCE")) { nameze = "ENJOYTHESILENCE"; }
				else if (Sender.Name.Contains("NODATA")) { nameze = "NODATA"; }
				else if (Sender.Name.Contains("SPECIAL1")) { nameze = "Special1"; }
				else if (Sender.Name.Contains("SPECIAL2")) { nameze = "Special2"; }
				else if (Sender.Name.Contains("SPECIAL3")) { nameze = "Special3"; }
				else if (Sender.Name.Contains("SPECIAL4")) { nameze = "Special4"; }
				else if (Sender.Name.Contains("SPECIAL5")) { nameze = "Special5"; }
				else if (Sender.Name.Contains("SPECIAL6")) { nameze = "Special6"; }
				else if (Sender.Name.Contains("SPECIAL7")) { nameze = "Special7"; }
				else if (Sender.Name.Contains("SPECIAL8")) { nameze = "Special8"; }
				else if (Sender.Name.Contains("SPECIAL9")) { nameze = "Special9"; }
				else { nameze = "VelriTro"; }

				string changedName = "";
				string myName = "SettingsTextProfileName" + nameze;
				try
				{
					RegistryKey regK = Registry.CurrentUser.OpenSubKey("Software\\VelriTro\\Settings");
					changedName = (string)regK.GetValue(regK.GetValueNames().FirstOrDefault(n => n.Equals(myName, StringComparison.CurrentCultureIgnoreCase)) ?? myName, "");
					regK.Close();
				}
				catch
				{
					changedName = "";
				}
				if (changedName == "" || changedName == "0")
				{
					this.senseHeaderCtrl.Text = nameze;
				}
				else
				{
					this.senseHeaderCtrl.Text = changedName;
				}
			}
			else
			{
				// Back at the top list: the menu is enabled again, Exit is restored and the
				// main-menu header is shown.
				mnuMenu.Enabled = true;
				mnuExit.Text = lang.Get("IDM_EXIT");
				mnuMenu.Text = lang.Get("IDM_MENU");
				this.senseHeaderCtrl.Text = lang.Get("IDM_MAINMENU");
			}
			try
			{
				// An empty list makes senseListCtrl[0] fail, and the exception is swallowed.
				this.senseListCtrl.ScrollIntoView(senseListCtrl[0]);
			}
			catch { }
			#endregion
		}

		#endregion

		#region Change the value of "enabled" of one of the On/Off switches if I switch one of them

		/// <summary>
		/// Writes the changed item's state as "Enabled/Disabled and On/Off". It then enables the
		/// partner switch only while the changed one is On.
		/// </summary>
		private void OnOnOffItemStatusChanged(object Sender, StedySoft.SenseSDK.ItemStatus Status)
		{
			StedySoft.SenseSDK.SensePanelOnOffItem senseItemChanged = (Sender as StedySoft.SenseSDK.SensePanelOnOffItem);

			senseItemChanged.SecondaryText = string.Format("{0} and {1}",
				(senseItemChanged.Enabled ? "Enabled" : "Disabled"), ((senseItemChanged.Status.Equals(StedySoft.SenseSDK.ItemStatus.On))) ? "On" : "Off");

			// Only "OnOffItem01" selects "OnOffItem02" as its partner. Any other name, including a
			// third switch, selects "OnOffItem01".
			StedySoft.SenseSDK.SensePanelOnOffItem senseItemOther = (senseListCtrl[(senseItemChanged.Name.Equals("OnOffItem01")) ? "OnOffItem02" : "OnOffItem01"] as StedySoft.SenseSDK.SensePanelOnOffItem);
			if (senseItemOther != null)
			{
				senseItemOther.Enabled = Status.Equals(StedySoft.SenseSDK.ItemStatus.On);
				senseItemOther.SecondaryText = string.Format("{0} and {1}",
					(senseItemOther.Enabled ? "Enabled" : "Disabled"), ((senseItemOther.Status.Equals(StedySoft.SenseSDK.ItemStatus.On))) ? "On" : "Off");
			}
		}
		#endregion

		#region Change the Profile Mode

		/// <summary>
		/// Shows the chosen radio's name as the expanded item's secondary text and swaps its
		/// thumbnail. AutomaticMode gives the automatic image and HalfAutomaticMode the
		/// semiautomatic one. Any other radio name gives the manual image.
		/// </summary>
		private void OnRadioStatusChanged(object Sender, StedySoft.SenseSDK.ItemStatus Status)
		{
			senseListCtrl.BeginUpdate();
			StedySoft.SenseSDK.SensePanelRadioItem senseRadioChanged = (Sender as StedySoft.SenseSDK.SensePanelRadioItem);

			((senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem)).SecondaryText = senseRadioChanged.Name;

			if (senseRadioChanged.Name == "AutomaticMode")
			{
				temp_img = GetCHTSAppImage("automatic");
			} else if (senseRadioChanged.Name == "HalfAutomaticMode")
			{
				temp_img = GetCHTSAppImage("semiautomatic");
			} else
			{
				temp_img = GetCHTSAppImage("manually");
			}
			((senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem)).Thumbnail = temp_img;
			senseListCtrl.EndUpdate();
		}

		#endregion

		#region Change another Detail

		/// <summary>
		/// Switching this on forces the restart-per-profile switch On. Switching it off leaves that
		/// switch as it is. Together with the handler below, show-profile-in-name On implies
		/// restart On.
		/// </summary>
		private void OnOnOffShowProfileInOPName(object Sender, StedySoft.SenseSDK.ItemStatus Status)
		{
			senseListCtrl.BeginUpdate();

			StedySoft.SenseSDK.SensePanelOnOffItem spoi = null;

			StedySoft.SenseSDK.SensePanelMoreItem spmi_parentFocused = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;

			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_restartSense = spmi_parentFocused.Children.Single(i => i.Name == "OnOffSettingsRestartSenseForEachProfile");

			spoi = sli_restartSense as StedySoft.SenseSDK.SensePanelOnOffItem;

			if (spoi != null)
			{
				if (Status == StedySoft.SenseSDK.ItemStatus.On)
				{
					spoi.Status = StedySoft.SenseSDK.ItemStatus.On;
				}
			}

			senseListCtrl.EndUpdate();
		}

		/// <summary>
		/// Switching the lock-ignore option on needs no confirmation. Switching it off asks Yes/No,
		/// and No puts the switch back On.
		/// </summary>
		private void OnOnOffSettingsIgnoreLock(object Sender, StedySoft.SenseSDK.ItemStatus Status)
		{
			if (Status == StedySoft.SenseSDK.ItemStatus.On)
			{
				return;
			}

			senseListCtrl.BeginUpdate();

			string msg = lang.Get("ICM_NOTRECOMMENDEDTOSWITCHOFFIGNORELOCK");
			if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show(msg, "CHTS",
               StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.No
              )
			{
				StedySoft.SenseSDK.SensePanelOnOffItem spoi = Sender as StedySoft.SenseSDK.SensePanelOnOffItem;
				spoi.Status = StedySoft.SenseSDK.ItemStatus.On;
				senseListCtrl.EndUpdate();
			}
			else
			{
				senseListCtrl.EndUpdate();
			}
		}
		/// <summary>
		/// Mirror of the rule above: turning restart-per-profile off forces the
		/// show-profile-in-name switch Off. Turning it on changes nothing.
		/// </summary>
		private void OnOnOffRestartSenseForEachProfile(object Sender, StedySoft.SenseSDK.ItemStatus Status)
		{
			senseListCtrl.BeginUpdate();

			StedySoft.SenseSDK.SensePanelOnOffItem spoi = null;

			StedySoft.SenseSDK.SensePanelMoreItem spmi_parentFocused = senseListCtrl.ParentFocusedItem as StedySoft.SenseSDK.SensePanelMoreItem;

			StedySoft.SenseSDK.SenseListControl.ISenseListItem sli_OPName = spmi_parentFocused.Children.Single(i => i.Name == "OnOffSettingsShowProfileInOPName");

			spoi = sli_OPName as StedySoft.SenseSDK.SensePanelOnOffItem;

			if (spoi != null)
			{
				if (Status == StedySoft.SenseSDK.ItemStatus.Off)
				{
					spoi.Status = StedySoft.SenseSDK.ItemStatus.Off;
				}
			}

			senseListCtrl.EndUpdate();
		}

		#endregion
		#endregion
	}
}
