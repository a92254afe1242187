using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using System.Text.RegularExpressions;

namespace WeldeLio
{
    public partial class frmListDemo : Form
    {
        #region Recorded Locations
        /// <summary>
        /// Shared by both save buttons: the button's name decides whether the location name comes
        /// from the combo of existing locations or from the new-name textbox.
        /// </summary>
        private void OnClickSaveRecordedCells(Object Sender)
        {
            SensePanelButtonItem guiButton = Sender as SensePanelButtonItem;
            SensePanelMoreItem parentSensePanelMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
            string recordedLocationName = "";
            string recordedCellID = "";

            if (guiButton.Name == "ButtonSaveRecordedLocationsToComboName")
            {
                // Single throws unless exactly one child matches.
                SenseListControl.ISenseListItem senseListItemLocationList = parentSensePanelMoreItem.Children.Single(IsRecordedLocationListCombo);
                SensePanelComboItem panelComboboxLocationList = senseListItemLocationList as SensePanelComboItem;

                if (panelComboboxLocationList != null)
                {
                    recordedLocationName = panelComboboxLocationList.SelectedText;
                }
            }
            else
            {
                SenseListControl.ISenseListItem senseListItemLocationName = parentSensePanelMoreItem.Children.Single(IsNewLocationNameTextbox);
                SensePanelTextboxItem panelTextboxLocationName = senseListItemLocationName as SensePanelTextboxItem;
                if (panelTextboxLocationName != null)
                {
                    recordedLocationName = panelTextboxLocationName.Text;
                }

                // Only typed names are checked: quotes, dot, comma, slashes, asterisk, angle
                // brackets, colon, semicolon and question mark are refused, and the length must be
                // 2 to 25.
                bool findIllegalCharsLocationName = Regex.IsMatch(recordedLocationName, @"['\.\,'\\\*/<>:;""\?]");
                if ((findIllegalCharsLocationName == true) || (recordedLocationName.Length < 2) || (recordedLocationName.Length > 25))
                {
                    string popupText = lang.Get("IDLC_WRONGLENGTHORSOMECHARSARENOTALLOWED");
                    SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.OK);
                    return;
                }
            }

            // Also covers names picked from the combo; a name starting with "<" counts as no
            // choice.
            if ((recordedLocationName.Length < 2) || recordedLocationName.StartsWith("<"))
            {
                string popupText = lang.Get("IDLC_PLEASECHOOSENAMEFORLOCATION");
                SenseAPIs.SenseMessageBox.Show(popupText, "WeldeLio", SenseMessageBoxButtons.OK);
                return;
            }
            // A name starting with "?" ends the save with no message.
            if (recordedLocationName.StartsWith("?"))
            {
                return;
            }

            SenseListControl.ISenseListItem senseListItemCheckedItem = null;
            SensePanelCheckboxItem panelCheckboxItemChecked = null;

            // SaveOneCell may take a saved cell off this page (OnOffRemoveRecordedFromRecordListAfterAdd): walk a copy
            List<SenseListControl.ISenseListItem> recordedCellItems = parentSensePanelMoreItem.Children.ToList();
            int count = recordedCellItems.Count;
            for (int i = 0; i < count; i++)
            {
                try
                {
                    senseListItemCheckedItem = recordedCellItems.ElementAt(i);
                }
                catch
                {
                    senseListItemCheckedItem = null;
                }
                if ((senseListItemCheckedItem != null) && senseListItemCheckedItem.Name.StartsWith("CheckItemRecord"))
                {
                    panelCheckboxItemChecked = senseListItemCheckedItem as SensePanelCheckboxItem;
                    if (panelCheckboxItemChecked.Status == ItemStatus.On)
                    {
                        recordedCellID = panelCheckboxItemChecked.PrimaryText;
                        // A record with no registry value is saved with an empty string.
                        string recordDatum = (string)regkeyWeldeLioRecord.GetValue(recordedCellID, "");

                        SaveOneCell(recordedCellID, recordedLocationName, recordDatum, true, Sender);
                    }
                }
            }

            // Navigation failures are swallowed so the children are still cleared.
            try
            {
                senseListCtrl.ShowParent();
            }
            catch { }
            // Cleared after returning to the parent, so the list is not shown with stale cell
            // items.
            parentSensePanelMoreItem.Children.Clear();
            try
            {
                senseListCtrl.ShowChildren();
            }
            catch { }
        }
        #endregion
    }
}
