/*
 * Event handlers for a settings list keep the dependent rows of the currently focused panel in
 * step with a checkbox or combo choice. Each handler takes senseListCtrl.ParentFocusedItem as a
 * SensePanelMoreItem and finds sibling rows in its Children by exact Name. Each handler wraps its
 * changes in BeginUpdate and EndUpdate on the list control. Two checkbox handlers set the shared
 * isOnlyCHTESettings2Save flag and prefill layout name and notes text from localized strings plus
 * the current time. The other handlers show or hide rows by switching both Visible and Height, or
 * set run-mode checkboxes by numeric thresholds.
 */
namespace VelriTro
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using StedySoft.SenseSDK;
    using ISenseListItem = StedySoft.SenseSDK.SenseListControl.ISenseListItem;

    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Works on fixed row names, "TextInvisibleLayoutName" and "TextInvisibleLayoutNotes",
        /// rather than names derived from the sender, so it serves one specific pair of textboxes
        /// in the focused panel.
        /// </summary>
        private void OnCheckboxStatusChangedInvisibleSaveOnlyCHTESettings(object Sender, ItemStatus senderstatus)
        {
            this.senseListCtrl.BeginUpdate();
            SensePanelMoreItem parentFocusedItem = this.senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string name = (Sender as SensePanelCheckboxItem).Name;
            // The flag mirrors the checkbox: On gives true, any other status gives false.
            if (senderstatus == ItemStatus.On)
            {
                this.isOnlyCHTESettings2Save = true;
            }
            else
            {
                this.isOnlyCHTESettings2Save = false;
            }
            // Single needs exactly one child with this name and throws InvalidOperationException
            // for none or several; a match that is not a textbox becomes null through the as cast.
            SensePanelTextboxItem item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "TextInvisibleLayoutName") as SensePanelTextboxItem;
            // The time is read once, so the name and the notes carry the same moment even if the
            // clock ticks between them.
            DateTime now = DateTime.Now;
            string str = "";
            if (senderstatus == ItemStatus.On)
            {
                // The name joins its localized parts with underscores, and the short date format
                // follows the current culture.
                str = this.lang.Get("IDS_LAYOUT") + "_" + this.lang.Get("IDCM_SETTINGSONLYTAG") + "_" + now.ToShortDateString();
            }
            else
            {
                str = this.lang.Get("IDS_LAYOUT") + "_" + now.ToShortDateString();
            }
            // Date separators become dashes in the name, so a culture whose short date uses
            // slashes or backslashes yields a name with dashes only; the notes string below is not
            // changed this way.
            str = str.Replace("/", "-");
            str = str.Replace(@"\", "-");
            item.Text = str;
            item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "TextInvisibleLayoutNotes") as SensePanelTextboxItem;
            if (senderstatus == ItemStatus.On)
            {
                // Notes keep the date and time as the culture formats them, prefixed by the
                // settings-only label when the box is on.
                str = this.lang.Get("IDCM_ONLYSETTINGS") + ", " + this.lang.Get("IDCM_DATE") + ": " + now.ToShortDateString() + " " + now.ToShortTimeString();
            }
            else
            {
                str = this.lang.Get("IDCM_DATE") + ": " + now.ToShortDateString() + " " + now.ToShortTimeString();
            }
            item.Text = str;
            this.senseListCtrl.EndUpdate();
        }

        /// <summary>
        /// Sibling names come from the sender's Name by swapping the token
        /// "CheckCreateNewSaveLayout", so a checkbox named "CheckCreateNewSaveLayoutA" drives
        /// "TextLayoutNameA", "TextLayoutNotesA", "ButtonSaveLayoutA" and "ButtonSaveOnlyWidgetsA";
        /// the sender's name must contain the token for these lookups to reach the intended rows.
        /// </summary>
        private void OnCheckboxStatusChangedNewLayout(object Sender, ItemStatus senderstatus)
        {
            this.senseListCtrl.BeginUpdate();
            SensePanelMoreItem parentFocusedItem = this.senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string name = (Sender as SensePanelCheckboxItem).Name;
            string tempName = name.Replace("CheckCreateNewSaveLayout", "TextLayoutName");
            SensePanelTextboxItem item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == tempName) as SensePanelTextboxItem;
            if (senderstatus == ItemStatus.On)
            {
                // Showing restores standard_height before making the row visible; hiding clears
                // Visible and sets Height to 0, so the hidden row takes no space in the list.
                item.Height = this.standard_height;
                item.Visible = true;
            }
            else
            {
                item.Visible = false;
                item.Height = 0;
            }
            // The notes textbox follows the same on/off rule as the name textbox.
            tempName = name.Replace("CheckCreateNewSaveLayout", "TextLayoutNotes");
            item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == tempName) as SensePanelTextboxItem;
            if (senderstatus == ItemStatus.On)
            {
                item.Height = this.standard_height;
                item.Visible = true;
            }
            else
            {
                item.Visible = false;
                item.Height = 0;
            }
            // The save button is typed as SensePanelButtonItem, so it is cast separately from the
            // textboxes.
            tempName = name.Replace("CheckCreateNewSaveLayout", "ButtonSaveLayout");
            SensePanelButtonItem itmButton = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == tempName) as SensePanelButtonItem;
            if (senderstatus == ItemStatus.On)
            {
                itmButton.Height = this.standard_height;
                itmButton.Visible = true;
            }
            else
            {
                itmButton.Visible = false;
                itmButton.Height = 0;
            }
            // The widgets-only save button is shown and hidden together with the other three rows.
            tempName = name.Replace("CheckCreateNewSaveLayout", "ButtonSaveOnlyWidgets");
            itmButton = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == tempName) as SensePanelButtonItem;
            if (senderstatus == ItemStatus.On)
            {
                itmButton.Height = this.standard_height;
                itmButton.Visible = true;
            }
            else
            {
                itmButton.Visible = false;
                itmButton.Height = 0;
            }
            this.senseListCtrl.EndUpdate();
        }

        /// <summary>
        /// Like the invisible-layout handler, but it derives row names from the sender's suffix,
        /// puts the lowercased suffix into the layout name, and uses the long date in the notes.
        /// </summary>
        private void OnCheckboxStatusChangedSaveOnlyCHTESettings(object Sender, ItemStatus senderstatus)
        {
            this.senseListCtrl.BeginUpdate();
            SensePanelMoreItem parentFocusedItem = this.senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string name = (Sender as SensePanelCheckboxItem).Name;
            if (senderstatus == ItemStatus.On)
            {
                this.isOnlyCHTESettings2Save = true;
            }
            else
            {
                this.isOnlyCHTESettings2Save = false;
            }
            DateTime now = DateTime.Now;
            string str = "";
            string profile = "";
            // The profile is whatever remains after removing the token, e.g.
            // "CheckSaveOnlyCHTESettingsWork" gives "Work", which the name uses as "work".
            profile = name.Replace("CheckSaveOnlyCHTESettings", "");
            string tempName = name.Replace("CheckSaveOnlyCHTESettings", "TextLayoutName");
            SensePanelTextboxItem item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == tempName) as SensePanelTextboxItem;
            if (senderstatus == ItemStatus.On)
            {
                // Example: with the box on and sender suffix "Work", the name is the IDS_LAYOUT
                // text, "_", the settings-only tag, "_work"; no date goes into the name here.
                str = this.lang.Get("IDS_LAYOUT") + "_" + this.lang.Get("IDCM_SETTINGSONLYTAG") + "_" + profile.ToLower();
            }
            else
            {
                str = this.lang.Get("IDS_LAYOUT") + "_" + profile.ToLower();
            }
            item.Text = str;
            tempName = name.Replace("CheckSaveOnlyCHTESettings", "TextLayoutNotes");
            item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == tempName) as SensePanelTextboxItem;
            if (senderstatus == ItemStatus.On)
            {
                str = this.lang.Get("IDCM_ONLYSETTINGS") + ", " + this.lang.Get("IDCM_DATE") + ": " + now.ToLongDateString() + " " + now.ToShortTimeString();
            }
            else
            {
                str = this.lang.Get("IDCM_DATE") + ": " + now.ToLongDateString() + " " + now.ToShortTimeString();
            }
            // Here the dash replacement runs on the notes string, after the long date and time
            // have been added.
            str = str.Replace("/", "-");
            str = str.Replace(@"\", "-");
            item.Text = str;
            this.senseListCtrl.EndUpdate();
        }

        /// <summary>
        /// Maps a run-mode number to the state of a fixed set of checkboxes: below 10, each box is
        /// set On when the number exceeds its threshold, otherwise Off, and all boxes except the
        /// day/night one are disabled. From 10 upward, Status is left as it is and those boxes are
        /// enabled. For example, 2 turns on the threshold-0 and threshold-1 boxes and turns off the
        /// rest.
        /// </summary>
        private void OnComboRunModeSelectedValueChanged(object Sender, object value)
        {
            SensePanelCheckboxItem item;
            // Convert.ToInt16 throws for values that are not numeric or do not fit in 16 bits;
            // this happens before BeginUpdate is called.
            int num = Convert.ToInt16(value);
            SensePanelComboItem itmCombo = Sender as SensePanelComboItem;
            string name = itmCombo.Name;
            this.senseListCtrl.BeginUpdate();
            SensePanelMoreItem parentFocusedItem = this.senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            // Each row is handled in its own try with an empty catch, so a missing, duplicated or
            // non-checkbox row skips only that row and the remaining rows still update.
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxDayNight") as SensePanelCheckboxItem;
                // Threshold 0: On for 1 through 9, Off for 0 and negatives. The day/night box's
                // Enabled is never changed here.
                if ((num > 0) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxSubProfiles") as SensePanelCheckboxItem;
                // Threshold 1: On for 2 through 9.
                if ((num > 1) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                // Below 10 the mode fixes this box, so the user cannot change it; from 10 upward
                // it stays enabled with whatever status it already had.
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxSpecialSubProfiles") as SensePanelCheckboxItem;
                // Threshold 2: On for 3 through 9.
                if ((num > 2) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxLocEvents") as SensePanelCheckboxItem;
                // Threshold 1, same as the sub-profiles box.
                if ((num > 1) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxLayout") as SensePanelCheckboxItem;
                // Threshold 2, same as the special sub-profiles box.
                if ((num > 2) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxWalls") as SensePanelCheckboxItem;
                // Threshold 0: On for 1 through 9.
                if ((num > 0) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxSense") as SensePanelCheckboxItem;
                // Threshold 2: On for 3 through 9.
                if ((num > 2) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxInitData") as SensePanelCheckboxItem;
                // Threshold 0, so from mode 1 up this box is on along with walls and day/night.
                if ((num > 0) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxPermData") as SensePanelCheckboxItem;
                // Threshold 3: On only for 4 through 9, so mode 4 is the lowest value below 10
                // that turns every box on.
                if ((num > 3) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxBacklightPower") as SensePanelCheckboxItem;
                // Threshold 1: On for 2 through 9.
                if ((num > 1) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxSystemWide") as SensePanelCheckboxItem;
                // Threshold 2: On for 3 through 9.
                if ((num > 2) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxExecute") as SensePanelCheckboxItem;
                // Threshold 1: On for 2 through 9.
                if ((num > 1) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            try
            {
                item = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == "RunModeCheckBoxThirdParty") as SensePanelCheckboxItem;
                // Threshold 3, same as the permanent-data box.
                if ((num > 3) && (num < 10))
                {
                    item.Status = ItemStatus.On;
                }
                else if (num < 10)
                {
                    item.Status = ItemStatus.Off;
                }
                if (num < 10)
                {
                    item.Enabled = false;
                }
                else
                {
                    item.Enabled = true;
                }
            }
            catch
            {
            }
            // Reached whatever the row lookups did, because every lookup above is wrapped in its
            // own try.
            this.senseListCtrl.EndUpdate();
        }

        /// <summary>
        /// Derives three textbox names from the combo's Name by turning "Combo" into "Text" and
        /// adding "Exe", "On" or "Off", so "ComboX" drives "TextXExe", "TextXOn" and "TextXOff".
        /// </summary>
        private void OnComboSettingsWaySelectedValueChanged(object Sender, object value)
        {
            // A selected value that is not a string becomes null here and so takes the hiding
            // branch below.
            string str = value as string;
            SensePanelComboItem item = Sender as SensePanelComboItem;
            string name = item.Name;
            string textexename = name.Replace("Combo", "Text") + "Exe";
            string textonname = name.Replace("Combo", "Text") + "On";
            string textoffname = name.Replace("Combo", "Text") + "Off";
            this.senseListCtrl.BeginUpdate();
            SensePanelMoreItem parentFocusedItem = this.senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            // All three lookups run before any row changes, so a missing or duplicated name throws
            // before any row is altered.
            SensePanelTextboxItem itmTextExe = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == textexename) as SensePanelTextboxItem;
            SensePanelTextboxItem itmTextOn = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == textonname) as SensePanelTextboxItem;
            SensePanelTextboxItem itmTextOff = parentFocusedItem.Children.Single<ISenseListItem>(i => i.Name == textoffname) as SensePanelTextboxItem;
            // Only the string "0" shows the three textboxes, using textbox_height rather than
            // standard_height; any other value, including null, collapses them to height 0 and
            // hides them.
            if (str == "0")
            {
                itmTextExe.Height = this.textbox_height;
                itmTextExe.Visible = true;
                itmTextOn.Height = this.textbox_height;
                itmTextOn.Visible = true;
                itmTextOff.Height = this.textbox_height;
                itmTextOff.Visible = true;
            }
            else
            {
                itmTextExe.Height = 0;
                itmTextExe.Visible = false;
                itmTextOn.Height = 0;
                itmTextOn.Visible = false;
                itmTextOff.Height = 0;
                itmTextOff.Visible = false;
            }
            this.senseListCtrl.EndUpdate();
        }
    }
}
