/*
 * Handles the events of the settings and navigation list on a partial form. Each changed control
 * writes its value into the settings registry key, and the mode combos also update regkeyManila
 * and the matching top-level item in globalMainMoreItemList. The show/hide-children handlers
 * switch the menu and header text. When a location panel closes, its child values are saved under
 * that location's key and the location summary is refreshed with name, icon, cell and
 * identification reason. Closing backs up settings and starts the external helper once; Closed
 * then closes the registry keys and disposes the list.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using static VelriTro.frmListDemo;

namespace WeldeLio
{
    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Writes the integer 1 for On and 0 for any other status under the value of the same name
        /// in the settings key. A failed write is swallowed, so the switch and the stored value can
        /// differ until the next change.
        /// </summary>
        private void OnOnOffUpdateWifiWhileBacklightOffChanged(Object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.On)
                {
                    regkeyWeldeLioSettings.SetValue("OnOffUpdateWifiWhileBacklightOff", 1);
                }
                else
                {
                    regkeyWeldeLioSettings.SetValue("OnOffUpdateWifiWhileBacklightOff", 0);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Follows the same pattern as the backlight switch: On is stored as 1 and anything else as
        /// 0. Any exception is ignored.
        /// </summary>
        private void OnOnOffDontUpdateWifiWhileLockedChanged(Object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.On)
                {
                    regkeyWeldeLioSettings.SetValue("OnOffDontUpdateWifiWhileLocked", 1);
                }
                else
                {
                    regkeyWeldeLioSettings.SetValue("OnOffDontUpdateWifiWhileLocked", 0);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The numeric item's value is stored as an integer exactly as the control reports it, with
        /// no range check in this handler.
        /// </summary>
        private void OnNumMinimumTimeUpdateWifiValueChanged(Object Sender, System.Int32 Value)
        {
            try
            {
                regkeyWeldeLioSettings.SetValue("NumMinimumTimeUpdateWifi", Value);
            }
            catch
            {
            }
        }
        /// <summary>
        /// The GoodNite Wi-Fi-change switch is stored as 1 for On and 0 otherwise. Write errors are
        /// ignored.
        /// </summary>
        private void OnOnOffGoodNiteWifiChangeIgnoreChanged(Object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.On)
                {
                    regkeyWeldeLioSettings.SetValue("OnOffGoodNiteWifiChangeIgnore", 1);
                }
                else
                {
                    regkeyWeldeLioSettings.SetValue("OnOffGoodNiteWifiChangeIgnore", 0);
                }
            }
            catch
            {
            }
        }
        // More_Settings_LocoSettings
        private void OnComboSingleLocationListValueChanged(Object Sender, Int32 Index)
        {
            // Relabels the save button inside the currently opened more-item to name the selected
            // location. A selection starting with "<" counts as no real location and gives the
            // save-to text followed by " ---". Otherwise a selection such as "Home" gives the
            // save-to text, then ": Home".
            SensePanelComboItem hfsComboSingleLocationList = (Sender as SensePanelComboItem);
            SensePanelMoreItem hfsItemMore = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
            SensePanelButtonItem hfsItemButtonSaveLocationToComboName = null;
            try
            {
                // Single throws if no child or more than one child has this name, or if
                // hfsItemMore is null. The empty catch then leaves the button text as it was.
                var item = hfsItemMore.Children.Single(i => i.Name == "ButtonSaveLocationToComboName");
                hfsItemButtonSaveLocationToComboName = (item as SensePanelButtonItem);
                if (item != null)
                {
                    if (hfsComboSingleLocationList.SelectedText.StartsWith("<"))
                    {
                        hfsItemButtonSaveLocationToComboName.Text = (lang.Get("IDLC_SAVETO") + " ---");
                    }
                    else
                    {
                        hfsItemButtonSaveLocationToComboName.Text = (lang.Get("IDLC_SAVETO") + ": " + hfsComboSingleLocationList.SelectedText);
                    }
                }
            }
            catch { }
        }
        private void OnComboRecordedLocationListValueChanged(Object Sender, Int32 Index)
        {
            // Uses the same relabel logic as the single-location combo, but for the button that
            // saves the checked cells, with the IDLC_SAVECHECKEDCELLSTO text.
            SensePanelComboItem hfsComboRecordedLocationList = (Sender as SensePanelComboItem);
            SensePanelMoreItem hfsItemMore = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
            SensePanelButtonItem hfsItemButtonSaveRecordedLocationsToComboName = null;
            try
            {
                var item = hfsItemMore.Children.Single(i => i.Name == "ButtonSaveRecordedLocationsToComboName");
                hfsItemButtonSaveRecordedLocationsToComboName = (item as SensePanelButtonItem);
                if (item != null)
                {
                    if (hfsComboRecordedLocationList.SelectedText.StartsWith("<"))
                    {
                        hfsItemButtonSaveRecordedLocationsToComboName.Text = (lang.Get("IDLC_SAVECHECKEDCELLSTO") + " ---");
                    }
                    else
                    {
                        hfsItemButtonSaveRecordedLocationsToComboName.Text = (lang.Get("IDLC_SAVECHECKEDCELLSTO") + ": " + hfsComboRecordedLocationList.SelectedText);
                    }
                }
            }
            catch { }
        }
        private void OnComboFoundWifiLocationListValueChanged(Object Sender, Int32 Index)
        {
            // Uses the same relabel logic for the button that saves the checked Wi-Fi entries,
            // with the IDLC_SAVECHECKEDWIFITO text and the same "<" placeholder rule.
            SensePanelComboItem hfsComboFoundWifiLocationList = (Sender as SensePanelComboItem);
            SensePanelMoreItem hfsItemMore = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
            SensePanelButtonItem hfsItemButtonSaveFoundWifiLocationsToComboName = null;
            try
            {
                var item = hfsItemMore.Children.Single(i => i.Name == "ButtonSaveFoundWifiLocationsToComboName");
                hfsItemButtonSaveFoundWifiLocationsToComboName = (item as SensePanelButtonItem);
                if (item != null)
                {
                    if (hfsComboFoundWifiLocationList.SelectedText.StartsWith("<"))
                    {
                        hfsItemButtonSaveFoundWifiLocationsToComboName.Text = (lang.Get("IDLC_SAVECHECKEDWIFITO") + " ---");
                    }
                    else
                    {
                        hfsItemButtonSaveFoundWifiLocationsToComboName.Text = (lang.Get("IDLC_SAVECHECKEDWIFITO") + ": " + hfsComboFoundWifiLocationList.SelectedText);
                    }
                }
            }
            catch { }
        }
        // More_Settings_CellMode
        private void OnComboCellModeChanged(Object Sender, Int32 Index)
        {
            // Switches the cell location mode: the combo value is stored, flags and the published
            // mode number are set, and the top-level cell-mode item gets a matching text and icon.
            SensePanelComboItem hfsComboCellMode = (Sender as SensePanelComboItem);
            SensePanelMoreItem hfsItemMore = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
            // The combo can fire while another panel is the focused parent. In that case the
            // top-level item is searched by name in globalMainMoreItemList, and the first entry
            // named "MainLocoModeCell" is used.
            if (hfsItemMore.Name != "MainLocoModeCell")
            {
                Int32 count = globalMainMoreItemList.Count();
                for (Int32 x = 0; x < count; x++)
                {
                    SensePanelMoreItem hfsItemMoreSearch = globalMainMoreItemList[x];
                    if (hfsItemMoreSearch.Name == "MainLocoModeCell")
                    {
                        hfsItemMore = hfsItemMoreSearch;
                        break;
                    }
                }
            }
            try
            {
                // Returns without any registry write when neither the focused parent nor any list
                // entry is the cell-mode item, or when the name cannot be read.
                if (hfsItemMore.Name != "MainLocoModeCell")
                {
                    return;
                }
            }
            catch
            {
                return;
            }
            String IntForSubstring;
            Int32 IntForRegWrite;
            try
            {
                IntForSubstring = "";
                // SelectedValue holds the mode as a string. Convert.ToInt32 returns 0 for a null
                // string and throws on non-numeric text; in that case the catch skips every write
                // below.
                IntForSubstring = (String)hfsComboCellMode.SelectedValue;
                IntForRegWrite = Convert.ToInt32(IntForSubstring);
                // The combo value is stored before the switch, so it is saved even when it matches
                // none of the cases.
                regkeyWeldeLioSettings.SetValue("ComboCellMode", IntForRegWrite);
                // Maps the combo value to the two flags and to the mode number published in
                // CHTI.CHTL.Mode. Value 0 turns both flags off and writes mode 0. Value 1 enables
                // lookup only and writes mode 1. Value 2 enables lookup and record and writes mode
                // 9. Example: value "2" sets both flags, writes 9, and shows the record icon with
                // the IDLC_CELLRECORD text.
                switch (IntForRegWrite)
                {
                    case 0:
                        isLookUpCellActive = false;
                        isRecordCellActive = false;
                        curLocationMode = 0;
                        regkeyManila.SetValue("CHTI.CHTL.Mode", curLocationMode);
                        temp_img = GetCHTLAppImage("alloff");
                        hfsItemMore.PrimaryText = lang.Get("IDLC_CELLOFF");
                        break;
                    case 1:
                        isLookUpCellActive = true;
                        isRecordCellActive = false;
                        curLocationMode = 1;
                        regkeyManila.SetValue("CHTI.CHTL.Mode", curLocationMode);
                        temp_img = GetCHTLAppImage("lookupon");
                        hfsItemMore.PrimaryText = lang.Get("IDLC_CELLLOOKUP");
                        break;
                    case 2:
                        isLookUpCellActive = true;
                        isRecordCellActive = true;
                        curLocationMode = 9;
                        regkeyManila.SetValue("CHTI.CHTL.Mode", curLocationMode);
                        temp_img = GetCHTLAppImage("recordon");
                        hfsItemMore.PrimaryText = lang.Get("IDLC_CELLRECORD");
                        break;
                }
                // For a value outside 0 to 2 no case runs, so whatever image temp_img last held is
                // assigned here.
                hfsItemMore.Thumbnail = temp_img;
            }
            catch
            {
            }
        }
        private void OnComboLookupCellUpdateRateChanged(Object Sender, Int32 Index)
        {
            // The lookup update rate is stored as the integer form of the combo's string value. A
            // non-numeric value throws and nothing is stored.
            SensePanelComboItem hfsComboLookupCellUpdateRate = (Sender as SensePanelComboItem);
            String IntForSubstring;
            Int32 IntForRegWrite;
            try
            {
                IntForSubstring = "";
                IntForSubstring = (String)hfsComboLookupCellUpdateRate.SelectedValue;
                IntForRegWrite = Convert.ToInt32(IntForSubstring);
                regkeyWeldeLioSettings.SetValue("ComboLookupCellUpdateRate", IntForRegWrite);
            }
            catch
            {
            }
        }
        private void OnComboRecordCellUpdateRateChanged(Object Sender, Int32 Index)
        {
            // The record update rate is converted and stored the same way as the lookup rate. A
            // conversion error leaves the stored value unchanged.
            SensePanelComboItem hfsComboRecordCellUpdateRate = (Sender as SensePanelComboItem);
            String IntForSubstring;
            Int32 IntForRegWrite;
            try
            {
                IntForSubstring = "";
                IntForSubstring = (String)hfsComboRecordCellUpdateRate.SelectedValue;
                IntForRegWrite = Convert.ToInt32(IntForSubstring);
                regkeyWeldeLioSettings.SetValue("ComboRecordCellUpdateRate", IntForRegWrite);
            }
            catch
            {
            }
        }
        // More_Settings_WifiMode
        private void OnComboWifiModeChanged(Object Sender, Int32 Index)
        {
            // Mirrors the cell-mode handler for the Wi-Fi mode. It locates the top-level item
            // named "MainLocoModeWifi" the same way and returns if it is not found.
            SensePanelComboItem hfsComboWifiMode = (Sender as SensePanelComboItem);
            SensePanelMoreItem hfsItemMore = (senseListCtrl.ParentFocusedItem as SensePanelMoreItem);
            if (hfsItemMore.Name != "MainLocoModeWifi")
            {
                Int32 count = globalMainMoreItemList.Count();
                for (Int32 x = 0; x < count; x++)
                {
                    SensePanelMoreItem hfsItemMoreSearch = globalMainMoreItemList[x];
                    if (hfsItemMoreSearch.Name == "MainLocoModeWifi")
                    {
                        hfsItemMore = hfsItemMoreSearch;
                        break;
                    }
                }
            }
            try
            {
                if (hfsItemMore.Name != "MainLocoModeWifi")
                {
                    return;
                }
            }
            catch
            {
                return;
            }
            String IntForSubstring;
            Int32 IntForRegWrite;
            try
            {
                IntForSubstring = "";
                IntForSubstring = (String)hfsComboWifiMode.SelectedValue;
                IntForRegWrite = Convert.ToInt32(IntForSubstring);
                regkeyWeldeLioSettings.SetValue("ComboWifiMode", IntForRegWrite);
                // Value 0 turns both flags off and writes Wi-Fi mode 0. Value 1 enables lookup and
                // writes 1. Value 2 also sets the X-cell flag and writes 3. Cases 1 and 2 use the
                // lookup icon. Example: value "2" writes 3 to CHTI.CHTL.WifiMode and shows
                // IDLC_WIFILOOKUPIFXCELL.
                switch (IntForRegWrite)
                {
                    case 0:
                        isLookUpWifiActive = false;
                        isLookupWifiIfXCellActive = false;
                        curWifiLocationMode = 0;
                        regkeyManila.SetValue("CHTI.CHTL.WifiMode", curWifiLocationMode);
                        temp_img = GetCHTLAppImage("alloff");
                        hfsItemMore.PrimaryText = lang.Get("IDLC_WIFIOFF");
                        break;
                    case 1:
                        isLookUpWifiActive = true;
                        isLookupWifiIfXCellActive = false;
                        curWifiLocationMode = 1;
                        regkeyManila.SetValue("CHTI.CHTL.WifiMode", curWifiLocationMode);
                        temp_img = GetCHTLAppImage("lookupon");
                        hfsItemMore.PrimaryText = lang.Get("IDLC_WIFILOOKUP");
                        break;
                    case 2:
                        isLookUpWifiActive = true;
                        isLookupWifiIfXCellActive = true;
                        curWifiLocationMode = 3;
                        regkeyManila.SetValue("CHTI.CHTL.WifiMode", curWifiLocationMode);
                        temp_img = GetCHTLAppImage("lookupon");
                        hfsItemMore.PrimaryText = lang.Get("IDLC_WIFILOOKUPIFXCELL");
                        break;
                }
                hfsItemMore.Thumbnail = temp_img;
            }
            catch
            {
            }
        }
        private void OnComboLookupWifiUpdateRateChanged(Object Sender, Int32 Index)
        {
            // The Wi-Fi lookup update rate is stored as an integer, like the cell rates. A
            // conversion error stores nothing.
            SensePanelComboItem hfsComboLookupWifiUpdateRate = (Sender as SensePanelComboItem);
            String IntForSubstring;
            Int32 IntForRegWrite;
            try
            {
                IntForSubstring = "";
                IntForSubstring = (String)hfsComboLookupWifiUpdateRate.SelectedValue;
                IntForRegWrite = Convert.ToInt32(IntForSubstring);
                regkeyWeldeLioSettings.SetValue("ComboLookupWifiUpdateRate", IntForRegWrite);
            }
            catch
            {
            }
        }
        // More_Settings_Recognition
        private void OnComboRecognitionMethodPrioChanged(Object Sender, Int32 Index)
        {
            // Stores which recognition method has priority.
            SensePanelComboItem hfsComboRecognitionMethodPrio = (Sender as SensePanelComboItem);
            String IntForSubstring;
            Int32 IntForRegWrite;
            try
            {
                IntForSubstring = "";
                IntForSubstring = (String)hfsComboRecognitionMethodPrio.SelectedValue;
                IntForRegWrite = Convert.ToInt32(IntForSubstring);
                // Only 1 and 2 are accepted. Any other number, for example 0 or 3, is stored as 1.
                if ((IntForRegWrite != 1) && (IntForRegWrite != 2))
                {
                    IntForRegWrite = 1;
                }
                regkeyWeldeLioSettings.SetValue("ComboRecognitionMethodPrio", IntForRegWrite);
            }
            catch
            {
            }
        }
        // More_Settings_GSMCDMAService
        private void OnComboGSMCDMAServiceChanged(Object Sender, Int32 Index)
        {
            SensePanelComboItem hfsComboGSMCDMAService = (Sender as SensePanelComboItem);
            String IntForSubstring;
            Int32 IntForRegWrite;
            try
            {
                IntForSubstring = "";
                IntForSubstring = (String)hfsComboGSMCDMAService.SelectedValue;
                IntForRegWrite = Convert.ToInt32(IntForSubstring);
                // For service values 2, 9 and 10, the cell minimum timeout in regkeyManila is
                // reset to 0 before the service itself is stored. The inner try keeps a failed
                // reset from blocking that store. All other values leave the timeout untouched.
                switch (IntForRegWrite)
                {
                    case 2:
                    case 9:
                    case 10:
                        try
                        {
                            regkeyManila.SetValue("TORRERO.State.CellMinimumTimeout", 0);
                        }
                        catch
                        {
                        }
                        break;
                }
                regkeyWeldeLioSettings.SetValue("ComboGSMCDMAService", IntForRegWrite);
            }
            catch
            {
            }
        }
        // More_Settings_ReminderPopup
        private void OnComboReminderSettingsWay2ShowChanged(Object Sender, Int32 Index)
        {
            // The chosen way of showing the reminder is stored as the integer form of the combo's
            // string value.
            SensePanelComboItem hfsComboReminderTime = (Sender as SensePanelComboItem);
            String IntForSubstring;
            Int32 IntForRegWrite;
            try
            {
                IntForSubstring = "";
                IntForSubstring = (String)hfsComboReminderTime.SelectedValue;
                IntForRegWrite = Convert.ToInt32(IntForSubstring);
                regkeyWeldeLioSettings.SetValue("ComboReminderSettingsWay2Show", IntForRegWrite);
            }
            catch
            {
            }
        }
        private void OnOnOffItemStatusChanged(Object Sender, ItemStatus Status)
        {
            // Updates this switch's secondary text, for example to "Enabled and On". It then
            // treats "OnOffItem01" and "OnOffItem02" as a pair: whichever one fires, the other is
            // enabled only while this one is On. Any item not named "OnOffItem01" is linked to
            // "OnOffItem01".
            SensePanelOnOffItem item = (Sender as SensePanelOnOffItem);
            item.SecondaryText = String.Format("{0} and {1}", item.Enabled ? "Enabled" : "Disabled", item.Status.Equals(ItemStatus.On) ? "On" : "Off");

            SensePanelOnOffItem linkedItem = (senseListCtrl[item.Name.Equals("OnOffItem01") ? "OnOffItem02" : "OnOffItem01"] as SensePanelOnOffItem);

            // The "as" cast gives null when the named item is not an on/off item, which skips the
            // partner update.
            if (linkedItem != null)
            {
                linkedItem.Enabled = Status.Equals(ItemStatus.On);
                linkedItem.SecondaryText = String.Format("{0} and {1}", linkedItem.Enabled ? "Enabled" : "Disabled", linkedItem.Status.Equals(ItemStatus.On) ? "On" : "Off");
            }
        }
        private void OnTimeoutChangedbyDateTime(Object Sender, DateTime datiorg)
        {
            // Computes the reactivation end time from the picked date/time and shows the remaining
            // time. All changes to both items are made between BeginUpdate and EndUpdate.
            senseListCtrl.BeginUpdate();
            SensePanelTimeItem itemTimeoutLeft = senseListCtrl["TimeReactivate"] as SensePanelTimeItem;
            SensePanelDateTimeItem itemDateTimeoutEnd = senseListCtrl["DateTimeTemporary"] as SensePanelDateTimeItem;

            DateTime tdt = datiorg;

            DateTime dNow = System.DateTime.Now;

            DateTime dt = tdt;
            System.Int32 intShour, intSmin;
            intShour = dt.Hour;
            intSmin = dt.Minute;
            DateTime dtOrigS;
            // A picked time that is already past keeps its hour and minute but moves to today, or
            // to tomorrow if that time of day has passed. Example: now 14:30:00 and picked 09:15
            // on an earlier day; hour 14 > 9, so the end is tomorrow 09:15 and 18 h 45 min remain.
            // Picked 16:00 on an earlier day gives today 16:00 and 1 h 30 min.
            if (dNow > tdt)
            {
                if (((dNow.Hour > intShour) ||
                     ((dNow.Hour == tdt.Hour) && (dNow.Minute > intSmin))))
                {
                    dtOrigS = new System.DateTime(dNow.Year, dNow.Month, dNow.Day, intShour, intSmin, 0);
                    dtOrigS = dtOrigS.AddDays(1);
                    itemDateTimeoutEnd.DateTime = dtOrigS;
                }
                else
                {
                    dtOrigS = new System.DateTime(dNow.Year, dNow.Month, dNow.Day, intShour, intSmin, 0);
                    itemDateTimeoutEnd.DateTime = dtOrigS;
                }
            }
            else
            {
                // A future time is used as it is, and the date/time item is not rewritten.
                dtOrigS = datiorg;
            }

            // dtOrigS has zero seconds while dNow keeps its seconds. With now at 14:30:20 and an
            // end of tomorrow 09:15, the difference is 18 h 44 min 40 s, so 18 h 44 min is shown.
            System.TimeSpan diffResult = dtOrigS.Subtract(dNow);

            // When a whole day or more remains, the remaining-time item is hidden. Otherwise it
            // shows only the Hours and Minutes parts of the difference.
            if (diffResult.Days > 0)
            {
                itemTimeoutLeft.Visible = false;
            }
            else
            {
                itemTimeoutLeft.Visible = true;
                Time tm = new Time(diffResult.Hours, diffResult.Minutes);
                itemTimeoutLeft.Time = tm;
            }
            senseListCtrl.EndUpdate();
        }

        private void OnClickGeneric(Object Sender)
        {
            // Acts as a one-shot handler: on the first click it removes itself from the sender's
            // OnClick for each item type the sender matches, so later clicks on that item no
            // longer reach it.
            if (Sender is SensePanelCheckboxItem)
            {
                (Sender as SensePanelCheckboxItem).OnClick -= OnClickGeneric;
            }

            if (Sender is SensePanelItem)
            {
                (Sender as SensePanelItem).OnClick -= OnClickGeneric;
            }

            if (Sender is SensePanelMoreItem)
            {
                (Sender as SensePanelMoreItem).OnClick -= OnClickGeneric;
            }

            if (Sender is SensePanelNumericItem)
            {
                (Sender as SensePanelNumericItem).OnClick -= OnClickGeneric;
            }

            if (Sender is SensePanelOnOffItem)
            {
                (Sender as SensePanelOnOffItem).OnClick -= OnClickGeneric;
            }

            if (Sender is SensePanelRadioItem)
            {
                (Sender as SensePanelRadioItem).OnClick -= OnClickGeneric;
            }

            if (Sender is SensePanelTrackbarItem)
            {
                (Sender as SensePanelTrackbarItem).OnClick -= OnClickGeneric;
            }
        }

        private void OnRadioProfileStatusChanged(Object Sender, ItemStatus Status)
        {
        }

        private void OnClickShowKind(Object Sender)
        {
            try
            {
                // Any error while opening the children is swallowed.
                senseListCtrl.ShowChildren();
            }
            catch { }
        }

        private void frmListDemo_Closing(object sender, CancelEventArgs e)
        {
            // Settings are backed up through OnClickBackupSettings unless globalExitZuMachen is
            // set. A failing backup does not stop the form from closing.
            if (!globalExitZuMachen)
            {
                try
                {
                    OnClickBackupSettings(null);
                }
                catch { }
            }
            // TORREROLoca.exe is started at most once, with the argument "-callbyLoco_3". The flag
            // is set after the attempt even when the file is missing, but not when starting the
            // process throws.
            if (!globalLocaZumSchlussSchonGerufen)
            {
                try
                {
                    String strCHTLOCA = "\\windows\\TORREROLoca.exe";
                    if (System.IO.File.Exists(strCHTLOCA))
                    {
                        System.Diagnostics.Process procCHTLOCA = new System.Diagnostics.Process();
                        System.Diagnostics.ProcessStartInfo infoCHTLOCA = new System.Diagnostics.ProcessStartInfo(strCHTLOCA, "-callbyLoco_3");
                        procCHTLOCA.StartInfo = infoCHTLOCA;
                        procCHTLOCA.Start();
                        System.Threading.Thread.Sleep(100);  // 100 Millisekunden kurz warten, damit er zu Beginn schon da ist
                    }
                    globalLocaZumSchlussSchonGerufen = true;
                }
                catch { }
            }
            // The show/hide-children handlers are detached before Clear, so none of them runs
            // against the list while or after it is emptied.
            senseListCtrl.OnBeforeShowItemChildren -= OnBeforeShowItemChildren;
            senseListCtrl.OnShowItemChildren -= OnShowItemChildren;
            senseListCtrl.OnHideItemChildren -= OnHideItemChildren;
            senseListCtrl.Clear();
        }

        private void frmListDemo_Closed(object sender, EventArgs e)
        {
            // Closed follows Closing, so the backup above still had these keys open. Each key is
            // closed in its own try, so one failure does not skip the rest, and the list control
            // is disposed last.
            try
            {
                regkeyWeldeLioLocoReminder.Close();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLioXCell.Close();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLioLocationWlan.Close();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLioCurrentWlan.Close();
            }
            catch
            {
            }
            try
            {
                regkeyTempNamesSub.Close();
            }
            catch
            {
            }
            try
            {
                regkeyManila.Close();
            }
            catch
            {
            }
            try
            {
                regkeyCHTS.Close();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLioSettings.Close();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLioNames.Close();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLioRecord.Close();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLioLocation.Close();
            }
            catch
            {
            }
            try
            {
                regkeyWeldeLio.Close();
            }
            catch
            {
            }
            senseListCtrl.Dispose();
        }

        private void OnShowItemChildren(SenseListControl.ISenseListItem Sender)
        {
            // Inside a child panel the menu button is disabled and blanked, and the exit button
            // becomes Back.
            mnuMenu.Enabled = false;
            mnuMenu.Text = "";
            mnuExit.Text = lang.Get("IDLC_BACK");

            String presentMenu;
            // "MainLocoName" is 12 characters long, so Substring(12) yields the location name:
            // "MainLocoNameHome" gives the header "Home". Every other panel gets "WeldeLio".
            if (Sender.Name.StartsWith("MainLocoName"))
            {
                presentMenu = Sender.Name.Substring(12);
            }
            else
            {
                presentMenu = "WeldeLio";
            }
            this.senseHeaderCtrl.Text = presentMenu;
        }
        private void OnHideItemChildren(SenseListControl.ISenseListItem Sender)
        {
            senseListCtrl.BeginUpdate();

            String senderName = Sender.Name;
            // Closing a panel whose name starts with "Main" returns to the top level, so Menu and
            // Exit are restored there. Closing a deeper panel keeps Back.
            if (senderName.StartsWith("Main"))
            {
                mnuMenu.Enabled = true;
                mnuExit.Text = lang.Get("IDLC_EXIT");
                mnuMenu.Text = lang.Get("IDLC_MENU");
                senseHeaderCtrl.Text = lang.Get("IDLC_MAINMENU");
            }
            else
            {
                mnuMenu.Enabled = false;
                mnuMenu.Text = "";
                mnuExit.Text = lang.Get("IDLC_BACK");
            }

            String presentMenu;
            // Closing a location panel first writes its children's values to that location's
            // registry key.
            if (Sender.Name.StartsWith("MainLocoName"))
            {
                presentMenu = "WeldeLio";
                WriteMoreItemsIfHideItemChildren(Sender);
            }
            else
            {
                presentMenu = "WeldeLio";
            }
            this.senseHeaderCtrl.Text = presentMenu;
            SensePanelMoreItem hfsItemMore = null;
            // Finds the top-level location item by name. Without it, none of the refresh below
            // runs and only EndUpdate follows.
            foreach (SensePanelMoreItem hfsItemMoreSearch in globalMainMoreItemList)
            {
                if (hfsItemMoreSearch.Name == "MainLocoLocation")
                {
                    hfsItemMore = hfsItemMoreSearch;
                    break;
                }
            }
            if (hfsItemMore != null)
            {
                try
                {
                    // CHTI.CHTL.Location holds the current location name. A missing value defaults
                    // to "?", which is shown as the unknown text and uses the "unknown" icon.
                    curLocationName = (String)regkeyManila.GetValue("CHTI.CHTL.Location", "?");
                    if (curLocationName.StartsWith("?"))
                    {
                        hfsItemMore.PrimaryText = lang.Get("IDLC_UNKNOWN");
                    }
                    else
                    {
                        hfsItemMore.PrimaryText = curLocationName;
                    }
                    String curThumbFile = "unknown";
                    try
                    {
                        if (curLocationName.StartsWith("?"))
                        {
                            curThumbFile = "unknown";
                        }
                        else
                        {
                            // CreateSubKey opens this location's key under Names, or creates it if
                            // it is missing. Its ComboIconFiles value names the icon, and
                            // "unknown" is used when the value is absent or reading fails.
                            RegistryKey regkeyWeldeLioNamesCur = Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\Names\\" + curLocationName);
                            curThumbFile = (String)regkeyWeldeLioNamesCur.GetValue("ComboIconFiles", "unknown");
                            regkeyWeldeLioNamesCur.Close();
                        }
                    }
                    catch
                    {
                        curThumbFile = "unknown";
                    }
                    temp_img = GetSmallerCHTLAppImage(curThumbFile);
                    hfsItemMore.Thumbnail = temp_img;
                    // The children of the location summary item are removed on every refresh.
                    hfsItemMore.Children.Clear();
                }
                catch
                {
                }
                if (topDividerItem2 != null)
                {
                    try
                    {
                        // The current tower id, "---" if none is stored, is used as a value name
                        // in the XCell key. An empty result labels it as a cell; any stored value
                        // labels it as an X-cell.
                        curLocationTowerId = (String)regkeyManila.GetValue("CHTI.State.Cell", "---");
                        String xcellValue = (String)regkeyWeldeLioXCell.GetValue(curLocationTowerId, "");
                        if (xcellValue == "")
                        {
                            topDividerItem2.Text = (lang.Get("IDLC_MODES") + " (" + lang.Get("IDLC_CURRENT") + " " + lang.Get("IDLC_CELLUPPER") + ": " + curLocationTowerId + ")");
                        }
                        else
                        {
                            topDividerItem2.Text = (lang.Get("IDLC_MODES") + " (" + lang.Get("IDLC_CURRENT") + " " + lang.Get("IDLC_XCELL") + ": " + curLocationTowerId + ")");
                        }
                    }
                    catch
                    {
                    }
                }

                if (topDividerItem1 != null)
                {
                    try
                    {
                        // identifyreason is read as an integer, and only its low 8 bits are used
                        // as flags.
                        curIdentifyReason = (Int32)regkeyWeldeLio.GetValue("identifyreason", 0);
                        bytecurIdentifyReason = (byte)curIdentifyReason;
                        bool isIncludingHint = false;
                        String sTopHintAppendix = "";
                        // Deactivation takes precedence over GoodNite mode. The identify-reason
                        // bits are decoded only when neither applies.
                        if (curLocationActivation == 0)
                        {
                            sTopHintAppendix = (lang.Get("IDLC_LASTLOCBEFOREDEACTIVATION"));
                        }
                        else if (curGoodNiteMode == 1)
                        {
                            sTopHintAppendix = (lang.Get("IDLC_LASTLOCBEFOREGOODNITE"));
                        }
                        else
                        {
                            byteIdentifyReasonvergleich = 16;
                            // Bit 16 gates the detail; without it the hint is IDLC_LAST plus
                            // IDLC_IDENTIFICATION. With it, the first set bit of 1, 2, 4 picks
                            // cell, Wi-Fi, or Wi-Fi in X-cell. Bit 32 (cell) or 64 (Wi-Fi) picks
                            // IDLC_CURRENT over IDLC_LAST. Example: 49 = 32+16+1 gives current
                            // cell; 20 = 16+4 gives last Wi-Fi in X-cell.
                            if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
                            {
                                isIncludingHint = true;
                            }
                            if (!isIncludingHint)
                            {
                                sTopHintAppendix += (lang.Get("IDLC_LAST") + " " + lang.Get("IDLC_IDENTIFICATION"));
                            }
                            else
                            {
                                byteIdentifyReasonvergleich = 1;
                                if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
                                {
                                    byteIdentifyReasonvergleich = 32;
                                    if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
                                    {
                                        sTopHintAppendix += (lang.Get("IDLC_CURRENT") + " ");
                                    }
                                    else
                                    {
                                        sTopHintAppendix += (lang.Get("IDLC_LAST") + " ");
                                    }
                                    sTopHintAppendix += lang.Get("IDLC_CELL");
                                }
                                else
                                {
                                    byteIdentifyReasonvergleich = 2;
                                    if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
                                    {
                                        byteIdentifyReasonvergleich = 64;
                                        if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
                                        {
                                            sTopHintAppendix += (lang.Get("IDLC_CURRENT") + " ");
                                        }
                                        else
                                        {
                                            sTopHintAppendix += (lang.Get("IDLC_LAST") + " ");
                                        }
                                        sTopHintAppendix += lang.Get("IDLC_WIFI");
                                    }
                                    else
                                    {
                                        byteIdentifyReasonvergleich = 4;
                                        if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
                                        {
                                            byteIdentifyReasonvergleich = 64;
                                            if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
                                            {
                                                sTopHintAppendix += (lang.Get("IDLC_CURRENT") + " ");
                                            }
                                            else
                                            {
                                                sTopHintAppendix += (lang.Get("IDLC_LAST") + " ");
                                            }
                                            sTopHintAppendix += (lang.Get("IDLC_WIFI") + " " + lang.Get("IDLC_IN") + " " + lang.Get("IDLC_XCELL"));
                                        }
                                        else
                                        {
                                            // Bit 16 is set but none of bits 1, 2 and 4 is, which
                                            // gives the plain current-identification hint.
                                            sTopHintAppendix += (lang.Get("IDLC_CURRENT") + " " + lang.Get("IDLC_IDENTIFICATION"));
                                        }
                                    }
                                }
                            }
                        }
                        // Builds the divider text as IDLC_LOCATION followed by IDLC_BECAUSEOF and
                        // the appendix in parentheses.
                        topDividerItem1.Text = (lang.Get("IDLC_LOCATION") + " (" + lang.Get("IDLC_BECAUSEOF") + " " + sTopHintAppendix + ")");
                    }
                    catch
                    {
                    }
                }
            }
            senseListCtrl.EndUpdate();
        }
        private void WriteMoreItemsIfHideItemChildren(SenseListControl.ISenseListItem Sender)
        {
            // The FullName comparison matches SensePanelMoreItem exactly and not a subclass. Any
            // other item type saves nothing.
            if (Sender.GetType().FullName == "StedySoft.SenseSDK.SensePanelMoreItem")
            {
                SensePanelMoreItem hfsItemMore = (Sender as SensePanelMoreItem);
                // The text after the 12-character "MainLocoName" prefix names the location key
                // under Names, which CreateSubKey creates if absent.
                String hfsItemLocationName = Sender.Name.Substring(12);
                String presentValueStr = "";
                RegistryKey regkeyWeldeLioNamesCur = Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\Names\\" + hfsItemLocationName);
                SenseListControl.ISenseListItem hfsItem = null;
                Int32 n = hfsItemMore.Children.Count;
                for (Int32 i = 0; i < n; i++)
                {
                    try
                    {
                        // If ElementAt throws, the item is treated as null and skipped, and the
                        // loop continues with the next index.
                        hfsItem = hfsItemMore.Children.ElementAt(i);
                    }
                    catch
                    {
                        hfsItem = null;
                    }
                    if (hfsItem != null)
                    {
                        // Children are recognised by name prefix, and each one writes its own
                        // registry value under the location key.
                        if (hfsItem.Name.StartsWith("OnOffActive"))
                        {
                            SensePanelOnOffItem onOffItem = (hfsItem as SensePanelOnOffItem);
                            if (onOffItem.Status == ItemStatus.On)
                            {
                                regkeyWeldeLioNamesCur.SetValue("OnOffActive", 1);
                            }
                            else
                            {
                                regkeyWeldeLioNamesCur.SetValue("OnOffActive", 0);
                            }
                        }
                        else if (hfsItem.Name.StartsWith("ComboIconFiles"))
                        {
                            SensePanelComboItem comboItem = (hfsItem as SensePanelComboItem);
                            presentValueStr = comboItem.SelectedText;
                            // Combo entries of one character or fewer, or entries starting with
                            // "<", are not stored. For those, the saved icon and the thumbnail
                            // stay as they were.
                            if ((presentValueStr.Length > 1) && (!presentValueStr.StartsWith("<")))
                            {
                                regkeyWeldeLioNamesCur.SetValue("ComboIconFiles", presentValueStr);
                                temp_img = GetSmallerCHTLAppImage(presentValueStr);
                                hfsItemMore.Thumbnail = temp_img;
                            }
                        }
                        else if (hfsItem.Name.StartsWith("TextLocoComment"))
                        {
                            SensePanelTextboxItem textboxItem = (hfsItem as SensePanelTextboxItem);
                            presentValueStr = textboxItem.Text;
                            // A comment starting with "<" is neither saved nor shown.
                            if (!presentValueStr.StartsWith("<"))
                            {
                                regkeyWeldeLioNamesCur.SetValue("TextLocoComment", presentValueStr);
                                // OnOffActive is read back from the registry, defaulting to 1. If
                                // the OnOffActive child comes earlier in Children, its
                                // just-written value is used here; otherwise the previously stored
                                // one is. Example: inactive and "Office" gives the IDLC_NOTACTIVE
                                // text in parentheses, then "Office".
                                Int32 onOffActive = (Int32)regkeyWeldeLioNamesCur.GetValue("OnOffActive", 1);
                                if (onOffActive == 0)
                                {
                                    presentValueStr = ("(" + lang.Get("IDLC_NOTACTIVE") + ") " + presentValueStr);
                                }
                                hfsItemMore.SecondaryText = presentValueStr;
                            }
                        }
                    }
                }
                regkeyWeldeLioNamesCur.Close();
            }
        }
    }
}
