/*
 * Event handlers for a settings list: each one takes a change from a combo, on/off or numeric
 * item, writes the new value into the registry under regkeyWeldeLioSettings (some also under
 * regkeyManila), and updates the related list items. The cell and Wi-Fi master switches show or
 * hide their dependent children by setting Height and Visible together. When switched off, they
 * also reset the matching mode on the main list's "MainLocoModeCell" or "MainLocoModeWifi" item,
 * found in globalMainMoreItemList. Children are looked up by name under
 * senseListCtrl.ParentFocusedItem, so the handlers depend on that focused parent being a
 * SensePanelMoreItem whose children carry the expected names. Most handlers catch and ignore
 * exceptions, and the two master switches run their work through a guarded outer handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.SenseDrawing;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Microsoft.Win32;
using static VelriTro.frmListDemo;

namespace WeldeLio
{
    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Handles a new selection in an icon combo: the selected text is passed to both image
        /// loaders. The smaller image becomes the focused parent's thumbnail, and the full-size
        /// image becomes the thumbnail of the paired on/off item.
        /// </summary>
        void OnComboIconFilesIndexChanged(object Sender, int Index)
        {
            SensePanelComboItem cItem = Sender as SensePanelComboItem;

            SensePanelMoreItem cmiFocused = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

            string strValue = "";
            strValue = cItem.SelectedText;
            // temp_img is a shared field that is reused here; after this handler returns it holds
            // the full-size image, not the small one.
            temp_img = GetSmallerCHTLAppImage(strValue);
            cmiFocused.Thumbnail = temp_img;
            temp_img = GetCHTLAppImage(strValue);
            // The paired item is found by swapping the name prefix, e.g. a combo named
            // "ComboIconFiles3" pairs with "OnOffActive3".
            string strOnOffName = cItem.Name.Replace("ComboIconFiles", "OnOffActive");
            // Single throws when no child or more than one child has that name, so the null check
            // below only covers a matching child that is not an on/off item.
            SensePanelOnOffItem onOffItem = cmiFocused.Children.Single(i => i.Name == strOnOffName) as SensePanelOnOffItem;
            if (onOffItem != null)
            {
                onOffItem.Thumbnail = temp_img;
            }
        }

        /// <summary>
        /// Outer handler for the cell master switch: if the inner handler throws, SuspendLayout and
        /// then ResumeLayout are called, each in its own try, so a failure in the first does not
        /// skip the second.
        /// </summary>
        void OnOnOffEnableAtAllCellChanged(object Sender, ItemStatus Status) // NEEDS TO SUSPEND LAYOUT
        {
            try
            {
                On_Sub_OnOffEnableAtAllCellChanged(Sender, Status);
            }
            catch
            {
                try
                {
                    senseListCtrl.SuspendLayout();
                }
                catch
                {
                }
                try
                {
                    senseListCtrl.ResumeLayout();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Stores the cell switch, shows or hides the cell-related child items, and when the switch
        /// is off resets the cell mode on the main list and rebuilds the focused list view.
        /// </summary>
        void On_Sub_OnOffEnableAtAllCellChanged(object Sender, ItemStatus Status) // NEEDS TO SUSPEND LAYOUT
        {
            // This update batch is closed partway through and a second one is opened; both close
            // before the method returns normally.
            senseListCtrl.BeginUpdate();
            SensePanelMoreItem cmiFocused = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;


            // The flag is stored as an integer 1 or 0, the same convention every on/off handler in
            // this class uses.
            if (Status == ItemStatus.Active)
                regkeyWeldeLioSettings.SetValue("OnOffEnableAtAllCell", 1);
            else
                regkeyWeldeLioSettings.SetValue("OnOffEnableAtAllCell", 0);

            // Each lookup below uses Single, which throws if the named child is missing or
            // duplicated; such an exception leaves this method before any visibility change and
            // lands in the outer handler's catch.
            SenseListControl.ISenseListItem itemWifi = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffEnableAtAllWifi");
            SensePanelOnOffItem onoffOptionsWifi = itemWifi as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemComboRecognitionMethodPrio = cmiFocused.Children.Single(i =>
                            i.Name == "ComboRecognitionMethodPrio");
            SensePanelComboItem comboCollision = itemComboRecognitionMethodPrio as SensePanelComboItem;

            try
            {
                // The recognition-priority combo is shown only when both location sources are on.
                // For example, cell Active with Wi-Fi Inactive hides it. The Wi-Fi handler applies
                // the same rule from its side, so the result does not depend on which switch
                // changed last.
                if (Status == ItemStatus.Active && onoffOptionsWifi.Status == ItemStatus.Active)
                {
                    // A shown item gets its type's global height back (globalComboHeight for
                    // combos); a hidden one gets Height 0 and Visible false together.
                    comboCollision.Height = globalComboHeight;
                    comboCollision.Visible = true;
                }
                else
                {
                    comboCollision.Height = 0;
                    comboCollision.Visible = false;
                }
            }
            catch
            {
            }
            

            // These eight children make up the cell-specific options that follow the master switch
            // as one group.
            SenseListControl.ISenseListItem itemComboGSMCDMAService = cmiFocused.Children.Single(i =>
                            i.Name == "ComboGSMCDMAService");
            SensePanelComboItem comboGSMCDMAService = itemComboGSMCDMAService as SensePanelComboItem;

            SenseListControl.ISenseListItem itemComboLookupCellUpdateRate = cmiFocused.Children.Single(i =>
                            i.Name == "ComboLookupCellUpdateRate");
            SensePanelComboItem comboLookupCellUpdateRate = itemComboLookupCellUpdateRate as SensePanelComboItem;

            SenseListControl.ISenseListItem itemComboRecordCellUpdateRate = cmiFocused.Children.Single(i =>
                            i.Name == "ComboRecordCellUpdateRate");
            SensePanelComboItem comboRecordCellUpdateRate = itemComboRecordCellUpdateRate as SensePanelComboItem;

            SenseListControl.ISenseListItem itemOnOffDontUpdateCellWhileLocked = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffDontUpdateCellWhileLocked");
            SensePanelOnOffItem onOffDontUpdateCellWhileLocked = itemOnOffDontUpdateCellWhileLocked as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemOnOffUpdateCellAfterUnlock = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffUpdateCellAfterUnlock");
            SensePanelOnOffItem onOffUpdateCellAfterUnlock = itemOnOffUpdateCellAfterUnlock as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemOnOffRecordAlsoKnownCells = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffRecordAlsoKnownCells");
            SensePanelOnOffItem onOffRecordAlsoKnownCells = itemOnOffRecordAlsoKnownCells as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemOnOffRemoveRecordedFromRecordListAfterAdd = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffRemoveRecordedFromRecordListAfterAdd");
            SensePanelOnOffItem onOffRemoveRecordedFromRecordListAfterAdd = itemOnOffRemoveRecordedFromRecordListAfterAdd as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemOnOffGoodNiteCellTowerChangeIgnore = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffGoodNiteCellTowerChangeIgnore");
            SensePanelOnOffItem onOffGoodNiteCellTowerChangeIgnore = itemOnOffGoodNiteCellTowerChangeIgnore as SensePanelOnOffItem;

            try
            {
                // Inactive hides all eight cell options at once; any other status shows them with
                // the combo or on/off height that matches their type.
                if (Status == ItemStatus.Inactive)
                {
                    comboGSMCDMAService.Height = 0;
                    comboGSMCDMAService.Visible = false;
                    comboLookupCellUpdateRate.Height = 0;
                    comboLookupCellUpdateRate.Visible = false;
                    comboRecordCellUpdateRate.Height = 0;
                    comboRecordCellUpdateRate.Visible = false;
                    onOffDontUpdateCellWhileLocked.Height = 0;
                    onOffDontUpdateCellWhileLocked.Visible = false;
                    onOffUpdateCellAfterUnlock.Height = 0;
                    onOffUpdateCellAfterUnlock.Visible = false;
                    onOffRecordAlsoKnownCells.Height = 0;
                    onOffRecordAlsoKnownCells.Visible = false;
                    onOffRemoveRecordedFromRecordListAfterAdd.Height = 0;
                    onOffRemoveRecordedFromRecordListAfterAdd.Visible = false;
                    onOffGoodNiteCellTowerChangeIgnore.Height = 0;
                    onOffGoodNiteCellTowerChangeIgnore.Visible = false;
                }
                else
                {
                    // Combos take globalComboHeight and on/off items take globalOnOffHeight,
                    // matching the heights used in the Wi-Fi handler.
                    comboGSMCDMAService.Height = globalComboHeight;
                    comboGSMCDMAService.Visible = true;
                    comboLookupCellUpdateRate.Height = globalComboHeight;
                    comboLookupCellUpdateRate.Visible = true;
                    comboRecordCellUpdateRate.Height = globalComboHeight;
                    comboRecordCellUpdateRate.Visible = true;
                    onOffDontUpdateCellWhileLocked.Height = globalOnOffHeight;
                    onOffDontUpdateCellWhileLocked.Visible = true;
                    onOffUpdateCellAfterUnlock.Height = globalOnOffHeight;
                    onOffUpdateCellAfterUnlock.Visible = true;
                    onOffRecordAlsoKnownCells.Height = globalOnOffHeight;
                    onOffRecordAlsoKnownCells.Visible = true;
                    onOffRemoveRecordedFromRecordListAfterAdd.Height = globalOnOffHeight;
                    onOffRemoveRecordedFromRecordListAfterAdd.Visible = true;
                    onOffGoodNiteCellTowerChangeIgnore.Height = globalOnOffHeight;
                    onOffGoodNiteCellTowerChangeIgnore.Visible = true;
                }
            }
            catch
            {
            }

            // The first update batch is closed here and a new one opened for the changes to the
            // main-list item; each call is guarded so a failure does not stop the rest.
            try
            {
                senseListCtrl.EndUpdate();
            }
            catch
            {
            }

            try
            {
                senseListCtrl.BeginUpdate();
            }
            catch
            {
            }

            // Linear search through the main list for the item named "MainLocoModeCell"; the first
            // match is taken.
            SensePanelMoreItem currentItemMoreCell = null;
            int cntItems = globalMainMoreItemList.Count();
            foreach(SensePanelMoreItem cItem in globalMainMoreItemList)
            {
                if (cItem.Name == "MainLocoModeCell")
                {
                    currentItemMoreCell = cItem;
                    break;
                }
            }
            // If that main item is not found, only the registry flag and the child visibility
            // above are changed.
            if(currentItemMoreCell!=null)
            {

                try
                {
                    // Turning cell off forces the main item's ComboCellMode selection to "0"; the
                    // try keeps a missing child from stopping the reset below.
                    SenseListControl.ISenseListItem itemCellMore = currentItemMoreCell.Children.Single(i=>i.Name=="ComboCellMode");
                    SensePanelComboItem comboCellModeMain = itemCellMore as SensePanelComboItem;

                    if (Status == ItemStatus.Inactive)
                    {
                        comboCellModeMain.SelectedValue = "0";
                    }
                }
                catch
                {
                }
                
                // Switching on only shows the main cell item at globalMoreHeight; the stored mode
                // is left as it was.
                if (Status == ItemStatus.Active)
                {
                    currentItemMoreCell.Height = globalMoreHeight;
                    currentItemMoreCell.Visible = true;
                }
                else
                {
                    // Switching off writes mode 0 in three places: the ComboCellMode setting, the
                    // curLocationMode field and "CHTI.CHTL.Mode" under regkeyManila. All three
                    // then agree, and the item's text becomes the localized IDLC_CELLOFF string.
                    currentItemMoreCell.Height = 0;
                    regkeyWeldeLioSettings.SetValue("ComboCellMode", 0);
                    curLocationMode = 0;
                    regkeyManila.SetValue("CHTI.CHTL.Mode", 0);
                    currentItemMoreCell.PrimaryText = lang.Get("IDLC_CELLOFF");
                    // This suspension is ended by the ResumeLayout call at the end of the method.
                    senseListCtrl.SuspendLayout();
                    try
                    {
                        // The list switches to its parent view, the focused item's children are
                        // cleared, and ShowChildren is called, each step guarded so one failure
                        // does not stop the others.
                        senseListCtrl.ShowParent();
                    }
                    catch
                    {
                    }
                    try
                    {
                        senseListCtrl.EndUpdate();
                    }
                    catch
                    {
                    }
                    try
                    {
                        cmiFocused.Children.Clear();
                    }
                    catch
                    {
                    }
                    try
                    {
                        senseListCtrl.ShowChildren();
                    }
                    catch
                    {

                    }
                    // An empty update batch follows the rebuild, again guarded.
                    try
                    {
                        senseListCtrl.BeginUpdate();
                    }
                    catch
                    {
                    }
                    try
                    {
                        senseListCtrl.EndUpdate();
                    }
                    catch
                    {
                    }
                    try
                    {
                        // The main cell item gets the "alloff" image as its thumbnail.
                        temp_img = GetCHTLAppImage("alloff");
                        currentItemMoreCell.Thumbnail = temp_img;
                    }
                    catch
                    {
                    }

                    // The main item is hidden again after the rebuild steps above.
                    currentItemMoreCell.Height = 0; 
                    currentItemMoreCell.Visible = false;
                }
            }
            // Ends the layout suspension and the second update batch opened earlier.
            senseListCtrl.ResumeLayout();
            senseListCtrl.EndUpdate();
        }

        /// <summary>
        /// Outer handler for the Wi-Fi master switch, with the same guarded SuspendLayout and
        /// ResumeLayout after any exception from the inner handler.
        /// </summary>
        void OnOnOffEnableAtAllWifiChanged(object Sender, ItemStatus Status) // NEEDS TO SUSPEND LAYOUT
        {
            try
            {
                On_Sub_OnOffEnableAtAllWifiChanged(Sender, Status);
            }
            catch
            {
                try
                {
                    senseListCtrl.SuspendLayout();
                }
                catch
                {
                }
                try
                {
                    senseListCtrl.ResumeLayout();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Stores the Wi-Fi switch, shows or hides the Wi-Fi options, and when switched off resets
        /// the Wi-Fi mode on the main list. It uses one update batch and does not clear or rebuild
        /// any children.
        /// </summary>
        void On_Sub_OnOffEnableAtAllWifiChanged(object Sender, ItemStatus Status) // NEEDS TO SUSPEND LAYOUT
        {
            senseListCtrl.BeginUpdate();
            SensePanelMoreItem cmiFocused = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;


            if (Status == ItemStatus.Active)
                regkeyWeldeLioSettings.SetValue("OnOffEnableAtAllWifi", 1);
            else
                regkeyWeldeLioSettings.SetValue("OnOffEnableAtAllWifi", 0);

            // The cell switch is read here so the recognition-priority combo follows the same
            // "both on" rule as in the cell handler.
            SenseListControl.ISenseListItem itemCell = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffEnableAtAllCell");
            SensePanelOnOffItem onoffOptionsCell = itemCell as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemComboRecognitionMethodPrio = cmiFocused.Children.Single(i =>
                            i.Name == "ComboRecognitionMethodPrio");
            SensePanelComboItem comboCollision = itemComboRecognitionMethodPrio as SensePanelComboItem;

            try
            {
                if (Status == ItemStatus.Active && onoffOptionsCell.Status == ItemStatus.Active)
                {
                    comboCollision.Height = globalComboHeight;
                    comboCollision.Visible = true;
                }
                else
                {
                    comboCollision.Height = 0;
                    comboCollision.Visible = false;
                }
            }
            catch
            {
            }

            // Seven Wi-Fi-specific children follow the master switch; two of them are numeric
            // items.
            SenseListControl.ISenseListItem itemComboLookupWifiUpdateRate = cmiFocused.Children.Single(i =>
                            i.Name == "ComboLookupWifiUpdateRate");
            SensePanelComboItem comboLookupWifiUpdateRate = itemComboLookupWifiUpdateRate as SensePanelComboItem;

            SenseListControl.ISenseListItem itemNumWifiReceptionMustBeBetterThan = cmiFocused.Children.Single(i =>
                            i.Name == "NumWifiReceptionMustBeBetterThan");
            SensePanelNumericItem numWifiReceptionMustBeBetterThan = itemNumWifiReceptionMustBeBetterThan as SensePanelNumericItem;

            SenseListControl.ISenseListItem itemNumMinimumTimeUpdateWifi = cmiFocused.Children.Single(i =>
                            i.Name == "NumMinimumTimeUpdateWifi");
            SensePanelNumericItem numMinimumTimeUpdateWifi = itemNumMinimumTimeUpdateWifi as SensePanelNumericItem;

            SenseListControl.ISenseListItem itemOnOffUpdateWifiOnlyIfCellChanged = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffUpdateWifiOnlyIfCellChanged");
            SensePanelOnOffItem onOffUpdateWifiOnlyIfCellChanged = itemOnOffUpdateWifiOnlyIfCellChanged as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemOnOffUpdateWifiWhileBacklightOff = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffUpdateWifiWhileBacklightOff");
            SensePanelOnOffItem onOffUpdateWifiWhileBacklightOff = itemOnOffUpdateWifiWhileBacklightOff as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemOnOffDontUpdateWifiWhileLocked = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffDontUpdateWifiWhileLocked");
            SensePanelOnOffItem onOffDontUpdateWifiWhileLocked = itemOnOffDontUpdateWifiWhileLocked as SensePanelOnOffItem;

            SenseListControl.ISenseListItem itemOnOffGoodNiteWifiChangeIgnore = cmiFocused.Children.Single(i =>
                            i.Name == "OnOffGoodNiteWifiChangeIgnore");
            SensePanelOnOffItem onOffGoodNiteWifiChangeIgnore = itemOnOffGoodNiteWifiChangeIgnore as SensePanelOnOffItem;


            try
            {
                // Active shows all seven Wi-Fi options; numeric items use globalNumBigHeight,
                // combos globalComboHeight and on/off items globalOnOffHeight.
                if (Status == ItemStatus.Active)
                {
                    comboLookupWifiUpdateRate.Height = globalComboHeight;
                    comboLookupWifiUpdateRate.Visible = true;
                    numWifiReceptionMustBeBetterThan.Height = globalNumBigHeight;
                    numWifiReceptionMustBeBetterThan.Visible = true;
                    onOffDontUpdateWifiWhileLocked.Height = globalOnOffHeight;
                    onOffDontUpdateWifiWhileLocked.Visible = true;
                    onOffUpdateWifiOnlyIfCellChanged.Height = globalOnOffHeight;
                    onOffUpdateWifiOnlyIfCellChanged.Visible = true;
                    onOffUpdateWifiWhileBacklightOff.Height = globalOnOffHeight;
                    onOffUpdateWifiWhileBacklightOff.Visible = true;
                    numMinimumTimeUpdateWifi.Height = globalNumBigHeight;
                    numMinimumTimeUpdateWifi.Visible = true;
                    onOffGoodNiteWifiChangeIgnore.Height = globalOnOffHeight;
                    onOffGoodNiteWifiChangeIgnore.Visible = true;
                }
                else
                {
                    comboLookupWifiUpdateRate.Height = 0;
                    comboLookupWifiUpdateRate.Visible = false;
                    numWifiReceptionMustBeBetterThan.Height = 0;
                    numWifiReceptionMustBeBetterThan.Visible = false;
                    onOffDontUpdateWifiWhileLocked.Height = 0;
                    onOffDontUpdateWifiWhileLocked.Visible = false;
                    onOffUpdateWifiOnlyIfCellChanged.Height = 0;
                    onOffUpdateWifiOnlyIfCellChanged.Visible = false;
                    onOffUpdateWifiWhileBacklightOff.Height = 0;
                    onOffUpdateWifiWhileBacklightOff.Visible = false;
                    onOffGoodNiteWifiChangeIgnore.Height = 0;
                    onOffGoodNiteWifiChangeIgnore.Visible = false;
                    numMinimumTimeUpdateWifi.Height = 0;
                    numMinimumTimeUpdateWifi.Visible = false;
                }
            }
            catch
            {
            }

            // Finds the main list's "MainLocoModeWifi" item by linear search; the first match is
            // taken.
            SensePanelMoreItem currentItemMoreWifi = null;
            int cntItems = globalMainMoreItemList.Count();
            foreach (SensePanelMoreItem cItem in globalMainMoreItemList)
            {
                if (cItem.Name == "MainLocoModeWifi")
                {
                    currentItemMoreWifi = cItem;
                    break;
                }
            }
            if (currentItemMoreWifi != null)
            {

                try
                {
                    SenseListControl.ISenseListItem itemWifiMore = currentItemMoreWifi.Children.Single(i => i.Name == "ComboWifiMode");
                    SensePanelComboItem comboWifiModeMain = itemWifiMore as SensePanelComboItem;

                    // Turning Wi-Fi off forces the main item's ComboWifiMode selection to "0",
                    // inside a try so a missing child does not stop the reset.
                    if (Status == ItemStatus.Inactive)
                    {
                        comboWifiModeMain.SelectedValue = "0";
                    }
                }
                catch
                {
                }

                // Switching on only shows the main Wi-Fi item at globalMoreHeight.
                if (Status == ItemStatus.Active)
                {
                    currentItemMoreWifi.Height = globalMoreHeight;
                    currentItemMoreWifi.Visible = true;
                }
                else
                {
                    // Switching off writes mode 0 to the ComboWifiMode setting,
                    // curWifiLocationMode and "CHTI.CHTL.WifiMode" under regkeyManila. The item
                    // gets the IDLC_WIFIOFF text and the "alloff" thumbnail, then is hidden.
                    regkeyWeldeLioSettings.SetValue("ComboWifiMode", 0);
                    curWifiLocationMode = 0;
                    regkeyManila.SetValue("CHTI.CHTL.WifiMode", 0);
                    currentItemMoreWifi.PrimaryText = lang.Get("IDLC_WIFIOFF");
                    temp_img = GetCHTLAppImage("alloff");
                    currentItemMoreWifi.Thumbnail = temp_img;
                    currentItemMoreWifi.Height = 0;
                    currentItemMoreWifi.Visible = false;
                }
            }
            // Matches the BeginUpdate at the top of this method.
            senseListCtrl.EndUpdate();
        }

        /// <summary>
        /// Shows the creation date of the backup file that matches the selected combo entry in the
        /// combo's label, or "---" if there is no file.
        /// </summary>
        void OnComboBackupFilesLocoIndexChanged(object Sender, int Index)
        {
            SensePanelComboItem cItem = Sender as SensePanelComboItem;
            try
            {
                string strValue = "";
                strValue = cItem.SelectedText;
                string strBackupLoc = "";
                // The SDCard value (default "\\Storage Card\\") is joined by plain string
                // concatenation, so it must end with a backslash. For example, selection "A" gives
                // "\\Storage Card\\_VelriTro\\Loco_A.loco".
                string strSDCard = (string)regkeyCHTS.GetValue("SDCard", "\\Storage Card\\");
                strBackupLoc = strSDCard + "_VelriTro\\Loco_" + strValue + ".loco";
                if (File.Exists(strBackupLoc))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(strBackupLoc);
                    DateTime creation = fi.CreationTime;
                    // The date and time use the short formats of the current culture, after the
                    // localized IDLC_DATEOFBACKUP label.
                    cItem.LabelText = lang.Get("IDLC_DATEOFBACKUP")+": " + creation.ToShortDateString() + " " + creation.ToShortTimeString();
                }
                else
                {
                    cItem.LabelText = lang.Get("IDLC_DATEOFBACKUP") + ": ---";
                }
            }
            catch
            {
                // Any exception, such as a missing registry key or file access error, falls back
                // to the same "---" label as a missing file.
                cItem.LabelText = lang.Get("IDLC_DATEOFBACKUP") + ": ---";
            }
        }

        /// <summary>
        /// Stores the unknown-location display switch as 1 or 0; errors are ignored.
        /// </summary>
        void OnOnOffDontShowUnknownLocationChanged(object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.Active)
                    regkeyWeldeLioSettings.SetValue("OnOffDontShowUnknownLocation", 1);
                else
                    regkeyWeldeLioSettings.SetValue("OnOffDontShowUnknownLocation", 0);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the location-change logging switch. Turning it on also makes sure the logging
        /// folder exists on the storage-card path.
        /// </summary>
        void OnOnOffLogLocChangesChanged(object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.Active)
                {
                    regkeyWeldeLioSettings.SetValue("OnOffLogLocChanges", 1);
                    try
                    {
                        // Builds "_VelriTro\\Logging" under the SDCard path and then
                        // "WeldeLio_LocationChanges" inside it, creating each folder only if
                        // missing.
                        string strSDCard = (string)regkeyCHTS.GetValue("SDCard", "\\Storage Card\\");
                        strSDCard = strSDCard + "_VelriTro\\Logging";
                        if (!System.IO.Directory.Exists(strSDCard))
                        {
                            System.IO.Directory.CreateDirectory(strSDCard);
                        }
                        strSDCard = strSDCard+ "\\WeldeLio_LocationChanges";
                        if (!System.IO.Directory.Exists(strSDCard))
                        {
                            System.IO.Directory.CreateDirectory(strSDCard);
                        }
                    }
                    catch
                    {
                    }

                }
                else
                    regkeyWeldeLioSettings.SetValue("OnOffLogLocChanges", 0);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Location activation switch. Turning it on writes 1 to both regkeyWeldeLioSettings and
        /// "CHTI.CHTL.LocationActivation" under regkeyManila. Turning it off first asks the user to
        /// confirm with a Yes/No box.
        /// </summary>
        void OnOnOffLocationActivationChanged(object Sender, ItemStatus Status)
        {
            SensePanelOnOffItem onOffLocationActivation = Sender as SensePanelOnOffItem;
            try
            {
                if (Status == ItemStatus.Active)
                {
                    regkeyWeldeLioSettings.SetValue("OnOffLocationActivation", 1);
                    regkeyManila.SetValue("CHTI.CHTL.LocationActivation", 1);
                }
                else
                {
                    string strAlert = "";
                    strAlert = lang.Get("IDLC_LOCOWILLBEDEACTIVATED") + ". " + lang.Get("IDLC_PROCEED") + "?";
                    // The prompt joins two localized strings, IDLC_LOCOWILLBEDEACTIVATED and
                    // IDLC_PROCEED, into one question.
                    if (SenseMessageBox.Show(strAlert, "WeldeLio",
                                            SenseMessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        // On No, the switch is set back to Active and nothing is written, so both
                        // registry values keep 1.
                        onOffLocationActivation.Status = ItemStatus.Active;
                        return;
                    }
                    else
                    {
                        // On Yes, 0 is written to both stores so they stay in step.
                        regkeyWeldeLioSettings.SetValue("OnOffLocationActivation", 0);
                        regkeyManila.SetValue("CHTI.CHTL.LocationActivation", 0);
                    }
                        
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Stores whether cell updates are skipped while locked, as 1 or 0.
        /// </summary>
        void OnOnOffDontUpdateCellWhileLockedChanged(object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.Active)
                    regkeyWeldeLioSettings.SetValue("OnOffDontUpdateCellWhileLocked", 1);
                else
                    regkeyWeldeLioSettings.SetValue("OnOffDontUpdateCellWhileLocked", 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores whether the cell is updated after unlock, as 1 or 0.
        /// </summary>
        void OnOnOffUpdateCellAfterUnlockChanged(object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.Active)
                    regkeyWeldeLioSettings.SetValue("OnOffUpdateCellAfterUnlock", 1);
                else
                    regkeyWeldeLioSettings.SetValue("OnOffUpdateCellAfterUnlock", 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores whether already known cells are also recorded, as 1 or 0.
        /// </summary>
        void OnOnOffRecordAlsoKnownCellsChanged(object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.Active)
                    regkeyWeldeLioSettings.SetValue("OnOffRecordAlsoKnownCells", 1);
                else
                    regkeyWeldeLioSettings.SetValue("OnOffRecordAlsoKnownCells", 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores whether recorded cells are removed from the record list after adding, as 1 or 0.
        /// </summary>
        void OnOnOffRemoveRecordedFromRecordListAfterAddChanged(object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.Active)
                    regkeyWeldeLioSettings.SetValue("OnOffRemoveRecordedFromRecordListAfterAdd", 1);
                else
                    regkeyWeldeLioSettings.SetValue("OnOffRemoveRecordedFromRecordListAfterAdd", 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the GoodNite cell-tower-change ignore switch, as 1 or 0.
        /// </summary>
        void OnOnOffGoodNiteCellTowerChangeIgnoreChanged(object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.Active)
                    regkeyWeldeLioSettings.SetValue("OnOffGoodNiteCellTowerChangeIgnore", 1);
                else
                    regkeyWeldeLioSettings.SetValue("OnOffGoodNiteCellTowerChangeIgnore", 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the numeric item's value as given; no range check is done here, so any limits
        /// come from the numeric item itself.
        /// </summary>
        void OnNumWifiReceptionMustBeBetterThanValueChanged(object Sender, int Value)
        {
            try
            {
                regkeyWeldeLioSettings.SetValue("NumWifiReceptionMustBeBetterThan", Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores whether Wi-Fi updates only when the cell changed, as 1 or 0; errors are ignored.
        /// </summary>
        void OnOnOffUpdateWifiOnlyIfCellChangedChanged(object Sender, ItemStatus Status)
        {
            try
            {
                if (Status == ItemStatus.Active)
                    regkeyWeldeLioSettings.SetValue("OnOffUpdateWifiOnlyIfCellChanged", 1);
                else
                    regkeyWeldeLioSettings.SetValue("OnOffUpdateWifiOnlyIfCellChanged", 0);

            }
            catch
            {
            }
        }
    }
}
