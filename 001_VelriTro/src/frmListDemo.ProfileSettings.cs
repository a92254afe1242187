/*
 * Event handlers for a settings list of SensePanel items. Most handlers find related items by
 * deriving names from the sender's Name and looking them up in senseListCtrl or in the Children of
 * the focused parent panel. Profile handlers scan the sender name for one of a fixed set of
 * profile keywords and build keys such as keyword + "TrackItemProfile02" or keyword +
 * "StartTimeItem" + day code, so item naming is the contract between these handlers and the code
 * that builds the list. Several on/off items record their state as a leading space in
 * SecondaryText, which OnClickStatusChangedOnOff and OnClickToggleOnOff both read. The file and
 * folder pickers store the sender and the picker mode in form fields and then show a Tree that
 * reports back through tree_NotifyParent.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.Managed.PocketOutlook;

using Microsoft.Win32;
using StedySoft.Managed.CMWP;
using System.Xml.Serialization;
using Microsoft.WindowsCE.Forms;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Einstellungen

        /// <summary>
        /// Flips an on/off item between two states kept in its SecondaryText, where a leading space
        /// marks the off state. " Wifi" becomes "Wifi" with the on image, and "Wifi" becomes "
        /// Wifi" with the off image and Status forced to Off. Other handlers test StartsWith(" ")
        /// to read the state, so the marker must be added and removed in pairs. The on branch
        /// leaves Status untouched.
        /// </summary>
        private void OnClickToggleOnOff(object Sender)
        {
            // The matching EndUpdate runs on both exits below, the early return included, so the
            // list is not left in update mode.
            senseListCtrl.BeginUpdate();
            // Assumes the sender is a SensePanelOnOffItem; any other sender gives null, and
            // reading Name then throws.
            SensePanelOnOffItem sender = Sender as SensePanelOnOffItem;
            string name = sender.Name;
            string s = sender.SecondaryText;

            // For a 3G item, the WMLongLife service key must exist only when the item is leaving
            // the off state; switching it off is never blocked.
            if (name.Contains("OnOff3G") && s.StartsWith(" "))
            {
                // The key is opened only to test that it exists; nothing is read from it.
                RegistryKey wmLL = Registry.LocalMachine.OpenSubKey(@"Services\WMLongLife");
                if (wmLL == null)
                {
                    string msg = lang.Get("ICM_WMLLNOTINSTALLED");

                    SenseAPIs.SenseMessageBox.Show(msg, lang.Get("ICM_ERROR"), SenseMessageBoxButtons.OK);
                    senseListCtrl.EndUpdate();
                    return;
                }
                // A failure to close is ignored because the key is no longer needed.
                try
                {
                    wmLL.Close();
                }
                catch { }
            }

            if (s.StartsWith(" "))
            {
                temp_img = GetCHTSAppImage("oo_on");
                sender.Thumbnail = temp_img;
                sender.SecondaryText = s.Substring(1);
                
            }
            else
            {
                temp_img = GetCHTSAppImage("oo_off");
                sender.Thumbnail = temp_img;
                // The off branch sets Status explicitly so the switch matches the marker added on
                // the next line.
                sender.Status = ItemStatus.Off;
                sender.SecondaryText = " " + s;
            }
            senseListCtrl.EndUpdate();
        }

        /// <summary>
        /// Keeps the location-events summary item's second line in step with the general
        /// location-awareness switch: the profile-switch text when on, and the localized off text
        /// otherwise. Errors from lang.Get or the item are swallowed, so the text simply stays as
        /// it was.
        /// </summary>
        private void OnOnOffLocationAwarenessGenerallyClickStatusChangedOnOff(object Sender, ItemStatus Status)
        {
            senseListCtrl.BeginUpdate();
            
            try
            {
                if (Status == ItemStatus.On)
                {
                    itmMainLocationEvents.SecondaryText = lang.Get("IDS_PROFILESWITCHBECAUSEOFLOCATION");
                }
                else
                {
                    itmMainLocationEvents.SecondaryText = lang.Get("IDC_OFF");
                }
            }
            catch { }

            senseListCtrl.EndUpdate();
        }


        /// <summary>
        /// Status-change handler for on/off items. For a 3G item without the WMLongLife key, it
        /// pushes the switch back to Off and shows the error instead of accepting the change.
        /// Otherwise, if the item still carries the leading-space off marker, it delegates to
        /// OnClickToggleOnOff, which removes the marker and shows the on image. Items without the
        /// marker are left as they are.
        /// </summary>
        private void OnClickStatusChangedOnOff(object Sender, ItemStatus Status)
        {
            SensePanelOnOffItem sender = Sender as SensePanelOnOffItem;
            string name = sender.Name;
            if (name.Contains("OnOff3G"))
            {
                RegistryKey wmLL = Registry.LocalMachine.OpenSubKey(@"Services\WMLongLife");
                if (wmLL == null)
                {
                    // The revert and the message box sit in one update block, so the list redraws
                    // once.
                    senseListCtrl.BeginUpdate();
                    sender.Status = ItemStatus.Off;
                    string msg = lang.Get("ICM_WMLLNOTINSTALLED");

                    SenseAPIs.SenseMessageBox.Show(msg, lang.Get("ICM_ERROR"), SenseMessageBoxButtons.OK);
                    senseListCtrl.EndUpdate();
                    return;
                }
                try
                {
                    wmLL.Close();
                }
                catch { }
            }
            
            // The Status argument is not consulted; only the item name and the marker decide what
            // happens.
            string s = sender.SecondaryText;
            if (s.StartsWith(" "))
            {
                // For a 3G item the registry check runs again inside OnClickToggleOnOff; it passes
                // because the key was just found here.
                OnClickToggleOnOff(Sender);
                return;
            }
        }

        /// <summary>
        /// Shows one active/inactive image on both the switch and the panel currently open in the
        /// list (ParentFocusedItem), so the panel's entry reflects the switch. The image is chosen
        /// from the Status argument, and ParentFocusedItem is expected to be a SensePanelMoreItem.
        /// </summary>
        private void OnOnOffAtAllChanged(object Sender, ItemStatus Status)
        {
            SensePanelOnOffItem sender = Sender as SensePanelOnOffItem;

            SensePanelMoreItem parentItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

            if (Status == ItemStatus.On)
            {
                temp_img = GetCHTSAppImage("active_on");
                parentItem.Thumbnail = temp_img;
                sender.Thumbnail = temp_img;
                
            }
            else
            {
                temp_img = GetCHTSAppImage("active_off");
                parentItem.Thumbnail = temp_img;
                sender.Thumbnail = temp_img;
            }
        }

        /// <summary>
        /// Marks the open panel active when a real save is picked in the combo, and inactive when
        /// the selected text starts with "&lt;", which these handlers treat as a placeholder entry.
        /// </summary>
        private void itmComboExistingSaves_OnSelectedValueChanged(object Sender, object Value)
        {
            
            SensePanelComboItem sender = Sender as SensePanelComboItem;
            SensePanelMoreItem parentItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

            if (sender.SelectedText.StartsWith("<"))
            {
                temp_img = GetCHTSAppImage("active_off");
                parentItem.Thumbnail = temp_img;
                return;
            }
            else
            {
                temp_img = GetCHTSAppImage("active_on");
                parentItem.Thumbnail = temp_img;
            }
        }


        #endregion
        // *************************************************************************************
        // Eventhandler *************************************************************************
        // *************************************************************************************
        #region Eventhandler

        private void OnRadioProfileStatusChanged(object Sender, ItemStatus Status)
        {
        }
        
        /// <summary>
        /// Keeps the two volume trackbars of one profile together: moving ItemProfile01 animates
        /// ItemProfile02 to the same value, and the reverse. The partner key is the profile keyword
        /// plus the other trackbar's suffix. For example, sender "WORK4METrackItemProfile01" gives
        /// keyword "WORK4ME" and partner "WORK4METrackItemProfile02". Only names containing
        /// "ItemProfile01" count as the first trackbar; every other name is treated as the second.
        /// </summary>
        private void OnTrackbarItemProfileValueChanged(object Sender, int Value)
        {
            SensePanelTrackbarItem sender = Sender as SensePanelTrackbarItem;
            string name = "";

            // The first matching keyword wins, so the order of these tests decides the result when
            // a name contains several keywords. A name with none of them gets the prefix
            // "nichtgefunden".
            if (sender.Name.Contains("SAVEMYDAY"))
                name = "SAVEMYDAY";
            else if (sender.Name.Contains("GOODNITE"))
                name = "GOODNITE";
            else if (sender.Name.Contains("SPARETIME"))
                name = "SPARETIME";
            else if (sender.Name.Contains("WORK4ME"))
                name = "WORK4ME";
            else if (sender.Name.Contains("WAKEMEUP"))
                name = "WAKEMEUP";
            else if (sender.Name.Contains("GOODMORNING"))
                name = "GOODMORNING";
            else if (sender.Name.Contains("BONAPETIT"))
                name = "BONAPETIT";
            else if (sender.Name.Contains("AFTERNOON"))
                name = "AFTERNOON";
            else if (sender.Name.Contains("GOODEVENING"))
                name = "GOODEVENING";
            else if (sender.Name.Contains("ONTHEROAD"))
                name = "ONTHEROAD";
            else if (sender.Name.Contains("LETSGETLOUD"))
                name = "LETSGETLOUD";
            else if (sender.Name.Contains("ENJOYTHESILENCE"))
                name = "ENJOYTHESILENCE";
            else if (sender.Name.Contains("NODATA"))
                name = "NODATA";
            else if (sender.Name.Contains("SPECIAL1"))
                name = "SPECIAL1";
            else if (sender.Name.Contains("SPECIAL2"))
                name = "SPECIAL2";
            else if (sender.Name.Contains("SPECIAL3"))
                name = "SPECIAL3";
            else if (sender.Name.Contains("SPECIAL4"))
                name = "SPECIAL4";
            else if (sender.Name.Contains("SPECIAL5"))
                name = "SPECIAL5";
            else if (sender.Name.Contains("SPECIAL6"))
                name = "SPECIAL6";
            else if (sender.Name.Contains("SPECIAL7"))
                name = "SPECIAL7";
            else if (sender.Name.Contains("SPECIAL8"))
                name = "SPECIAL8";
            else if (sender.Name.Contains("SPECIAL9"))
                name = "SPECIAL9";
            else
                name = "nichtgefunden";


            if (sender.Name.Contains("ItemProfile01"))
            {
                // Animating the partner may raise its own OnValueChanged. Whether that comes back
                // to this handler depends on which trackbars are subscribed (see
                // OnOnOffOneVolumeStatusChanged).
                SensePanelTrackbarItem t = senseListCtrl[name + "TrackItemProfile02"] as SensePanelTrackbarItem;
                t.AnimateValueTo((Sender as SensePanelTrackbarItem).Value);
            }
            else
            {

                SensePanelTrackbarItem t = senseListCtrl[name + "TrackItemProfile01"] as SensePanelTrackbarItem;
                t.AnimateValueTo((Sender as SensePanelTrackbarItem).Value);
            }
        }

        /// <summary>
        /// The profile's one-volume switch links its volumes by subscribing
        /// OnTrackbarItemProfileValueChanged to the profile's ItemProfile02 trackbar when on, and
        /// unsubscribing it when off. The keyword scan matches the trackbar handler's, so both
        /// accept the same names.
        /// </summary>
        private void OnOnOffOneVolumeStatusChanged(object Sender, ItemStatus Status)
        {
            SensePanelOnOffItem sender = Sender as SensePanelOnOffItem;
            string name = "";

            if (sender.Name.Contains("SAVEMYDAY"))
                name = "SAVEMYDAY";
            else if (sender.Name.Contains("GOODNITE"))
                name = "GOODNITE";
            else if (sender.Name.Contains("SPARETIME"))
                name = "SPARETIME";
            else if (sender.Name.Contains("WORK4ME"))
                name = "WORK4ME";
            else if (sender.Name.Contains("WAKEMEUP"))
                name = "WAKEMEUP";
            else if (sender.Name.Contains("GOODMORNING"))
                name = "GOODMORNING";
            else if (sender.Name.Contains("BONAPETIT"))
                name = "BONAPETIT";
            else if (sender.Name.Contains("AFTERNOON"))
                name = "AFTERNOON";
            else if (sender.Name.Contains("GOODEVENING"))
                name = "GOODEVENING";
            else if (sender.Name.Contains("ONTHEROAD"))
                name = "ONTHEROAD";
            else if (sender.Name.Contains("LETSGETLOUD"))
                name = "LETSGETLOUD";
            else if (sender.Name.Contains("ENJOYTHESILENCE"))
                name = "ENJOYTHESILENCE";
            else if (sender.Name.Contains("NODATA"))
                name = "NODATA";
            else if (sender.Name.Contains("SPECIAL1"))
                name = "SPECIAL1";
            else if (sender.Name.Contains("SPECIAL2"))
                name = "SPECIAL2";
            else if (sender.Name.Contains("SPECIAL3"))
                name = "SPECIAL3";
            else if (sender.Name.Contains("SPECIAL4"))
                name = "SPECIAL4";
            else if (sender.Name.Contains("SPECIAL5"))
                name = "SPECIAL5";
            else if (sender.Name.Contains("SPECIAL6"))
                name = "SPECIAL6";
            else if (sender.Name.Contains("SPECIAL7"))
                name = "SPECIAL7";
            else if (sender.Name.Contains("SPECIAL8"))
                name = "SPECIAL8";
            else if (sender.Name.Contains("SPECIAL9"))
                name = "SPECIAL9";
            else
                name = "nichtgefunden";

           

            SensePanelTrackbarItem tbItem = senseListCtrl[name + "TrackItemProfile02"] as SensePanelTrackbarItem;
            try
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method. Each On adds one more subscription, so two On events with no Off
                // between them make the handler run twice per change. Exceptions here are
                // swallowed, including the one from a null tbItem when no trackbar has the key.
                if (Status == ItemStatus.On) tbItem.OnValueChanged += new SensePanelTrackbarItem.ValueEventHandler(OnTrackbarItemProfileValueChanged);
                else tbItem.OnValueChanged -= new SensePanelTrackbarItem.ValueEventHandler(OnTrackbarItemProfileValueChanged);
            }
            catch { }
        }

        /// <summary>
        /// Schedule switch of a profile. It swaps the open panel's image between the profile's own
        /// image and its "_off" variant, and the switch's image between "clock" and "clock_off".
        /// Image names are the lowercase keyword, so "SAVEMYDAY" gives "savemyday" and
        /// "savemyday_off". A name with no known keyword falls back to "vga".
        /// </summary>
        private void OnOnOffScheduleProfileChanged(object Sender, ItemStatus Status)
        {
            SensePanelOnOffItem sender = Sender as SensePanelOnOffItem;
            string name = "";
            

            if (sender.Name.Contains("SAVEMYDAY"))
                name = "SAVEMYDAY";
            else if (sender.Name.Contains("GOODNITE"))
                name = "GOODNITE";
            else if (sender.Name.Contains("SPARETIME"))
                name = "SPARETIME";
            else if (sender.Name.Contains("WORK4ME"))
                name = "WORK4ME";
            else if (sender.Name.Contains("WAKEMEUP"))
                name = "WAKEMEUP";
            else if (sender.Name.Contains("GOODMORNING"))
                name = "GOODMORNING";
            else if (sender.Name.Contains("BONAPETIT"))
                name = "BONAPETIT";
            else if (sender.Name.Contains("AFTERNOON"))
                name = "AFTERNOON";
            else if (sender.Name.Contains("GOODEVENING"))
                name = "GOODEVENING";
            else if (sender.Name.Contains("ONTHEROAD"))
                name = "ONTHEROAD";
            else if (sender.Name.Contains("LETSGETLOUD"))
                name = "LETSGETLOUD";
            else if (sender.Name.Contains("ENJOYTHESILENCE"))
                name = "ENJOYTHESILENCE";
            else if (sender.Name.Contains("NODATA"))
                name = "NODATA";
            else if (sender.Name.Contains("SPECIAL1"))
                name = "SPECIAL1";
            else if (sender.Name.Contains("SPECIAL2"))
                name = "SPECIAL2";
            else if (sender.Name.Contains("SPECIAL3"))
                name = "SPECIAL3";
            else if (sender.Name.Contains("SPECIAL4"))
                name = "SPECIAL4";
            else if (sender.Name.Contains("SPECIAL5"))
                name = "SPECIAL5";
            else if (sender.Name.Contains("SPECIAL6"))
                name = "SPECIAL6";
            else if (sender.Name.Contains("SPECIAL7"))
                name = "SPECIAL7";
            else if (sender.Name.Contains("SPECIAL8"))
                name = "SPECIAL8";
            else if (sender.Name.Contains("SPECIAL9"))
                name = "SPECIAL9";
            else
                name = "vga";

            SensePanelMoreItem k = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

            if (Status.Equals(ItemStatus.On))
            {
                // When no SensePanelMoreItem is the focused parent, neither the panel image nor
                // the switch image changes.
                if (k != null)
                {
                    temp_img = GetCHTSAppImage(name.ToLower());
                    k.Thumbnail = temp_img;
                    temp_img = GetCHTSAppImage("clock");
                    (Sender as SensePanelOnOffItem).Thumbnail = temp_img;
                } 
                
            }
            else
            {
                if (k != null)
                {
                    temp_img = GetCHTSAppImage(name.ToLower() + "_off");
                    k.Thumbnail = temp_img;
                    temp_img = GetCHTSAppImage("clock_off");
                    (Sender as SensePanelOnOffItem).Thumbnail = temp_img;
                } 
                
            }
        }


        /// <summary>
        /// Per-day switch of a schedule. It rewrites its own hint text, updates the paired item
        /// OnOffItem01/OnOffItem02, and shows or hides that profile's start and end time rows for
        /// the weekday. Everything runs in one update block, so the rows collapse or expand in a
        /// single redraw.
        /// </summary>
        private void OnOnOffItemDayChanged(object Sender, ItemStatus Status)
        {
            
            senseListCtrl.BeginUpdate();
            SensePanelOnOffItem sender = Sender as SensePanelOnOffItem;

            // Builds "<click to>{1} <for> {0}". {1} is the action: disable when the switch is on,
            // enable when it is off. {0} is the this-day text, which is the same whatever Enabled
            // is. The localized texts are joined into the format string itself, so any braces in
            // them would be read as placeholders.
            sender.SecondaryText = string.Format(lang.Get("IDSM_CLICKTO") + "{1} " + lang.Get("IDSM_FOR") + " {0}",
                (sender.Enabled ? " " + lang.Get("IDSM_THISDAY") : " " + lang.Get("IDSM_THISDAY")),
                (sender.Status.Equals(ItemStatus.On) ? " " + lang.Get("IDSM_DISABLE") : " " + lang.Get("IDSM_ENABLE")));

            // Only a sender named exactly "OnOffItem01" gets "OnOffItem02" as its partner; every
            // other name, day switches included, targets "OnOffItem01". A missing partner is
            // skipped.
            SensePanelOnOffItem o = senseListCtrl[(sender.Name.Equals("OnOffItem01") ? "OnOffItem02" : "OnOffItem01")] as SensePanelOnOffItem;            

            if (o != null)
            {
                // The partner is enabled from the Status argument, while its text reports the
                // partner's own Status as "On" or "Off".
                o.Enabled = Status.Equals(ItemStatus.On);
                o.SecondaryText = string.Format("{0} " + lang.Get("IDSM_AND") + " {1}",
                    (o.Enabled ? " " + lang.Get("IDSM_ENABLED") : " " + lang.Get("IDSM_DISABLED")),
                    (o.Status.Equals(ItemStatus.On) ? "On" : "Off"));
            }

            string d;
            string name = "";
            // Weekday code: Monday to Saturday map to "01" to "06". Any name without those words,
            // Sunday among them, gets "07".
            if (sender.Name.Contains("Monday"))
            {
                d = "01";
            }
            else if (sender.Name.Contains("Tuesday"))
            {
                d = "02";
            }
            else if (sender.Name.Contains("Wednesday"))
            {
                d = "03";
            }
            else if (sender.Name.Contains("Thursday"))
            {
                d = "04";
            }
            else if (sender.Name.Contains("Friday"))
            {
                d = "05";
            }
            else if (sender.Name.Contains("Saturday"))
            {
                d = "06";
            }
            else
            {
                d = "07";
            }

            // This is the same keyword scan as in the other handlers. A day switch named, for
            // example, "WORK4MEOnOffItemWednesday" resolves to the rows "WORK4MEStartTimeItem03"
            // and "WORK4MEEndTimeItem03".
            if (sender.Name.Contains("SAVEMYDAY"))
            {
                name = "SAVEMYDAY";
            }
            else if (sender.Name.Contains("GOODNITE"))
            {
                name = "GOODNITE";
            }
            else if (sender.Name.Contains("SPARETIME"))
            {
                name = "SPARETIME";
            }
            else if (sender.Name.Contains("WORK4ME"))
            {
                name = "WORK4ME";
            }
            else if (sender.Name.Contains("WAKEMEUP"))
            {
                name = "WAKEMEUP";
            }
            else if (sender.Name.Contains("GOODMORNING"))
            {
                name = "GOODMORNING";
            }
            else if (sender.Name.Contains("BONAPETIT"))
            {
                name = "BONAPETIT";
            }
            else if (sender.Name.Contains("AFTERNOON"))
            {
                name = "AFTERNOON";
            }
            else if (sender.Name.Contains("GOODEVENING"))
            {
                name = "GOODEVENING";
            }
            else if (sender.Name.Contains("ONTHEROAD"))
            {
                name = "ONTHEROAD";
            }
            else if (sender.Name.Contains("LETSGETLOUD"))
            {
                name = "LETSGETLOUD";
            }
            else if (sender.Name.Contains("ENJOYTHESILENCE"))
            {
                name = "ENJOYTHESILENCE";
            }
            else if (sender.Name.Contains("NODATA"))
            {
                name = "NODATA";
            }
            else if (sender.Name.Contains("SPECIAL1"))
            {
                name = "SPECIAL1";
            }
            else if (sender.Name.Contains("SPECIAL2"))
            {
                name = "SPECIAL2";
            }
            else if (sender.Name.Contains("SPECIAL3"))
            {
                name = "SPECIAL3";
            }
            else if (sender.Name.Contains("SPECIAL4"))
            {
                name = "SPECIAL4";
            }
            else if (sender.Name.Contains("SPECIAL5"))
            {
                name = "SPECIAL5";
            }
            else if (sender.Name.Contains("SPECIAL6"))
            {
                name = "SPECIAL6";
            }
            else if (sender.Name.Contains("SPECIAL7"))
            {
                name = "SPECIAL7";
            }
            else if (sender.Name.Contains("SPECIAL8"))
            {
                name = "SPECIAL8";
            }
            else if (sender.Name.Contains("SPECIAL9"))
            {
                name = "SPECIAL9";
            }
            else
                name = "nichtgefunden";

            SensePanelTimeItem start = senseListCtrl[name + "StartTimeItem" + d] as SensePanelTimeItem;
            SensePanelTimeItem end = senseListCtrl[name + "EndTimeItem" + d] as SensePanelTimeItem;

            // Visibility follows the item's Status property, not the Status argument. Hidden rows
            // also get height 0 so they take no room, and showing them restores the shared
            // time_height. Missing rows are skipped.
            if (sender.Status.Equals(ItemStatus.On))
            {
                
                if (start != null) { start.Height = time_height; start.Visible = true; }
                if (end != null) { end.Height = time_height; end.Visible = true; }
            }
            else
            {
                if (start != null) { start.Height = 0; start.Visible = false; }
                if (end != null) { end.Height = 0; end.Visible = false; }
            }
            senseListCtrl.EndUpdate();
        }


        /// <summary>
        /// Opens the tree picker in file mode, with image filtering, for the item that was clicked.
        /// lastWallpaperSender and wasNurDirectoryWahl are form fields shared by all three pickers,
        /// so each opening overwrites the values left by the previous one.
        /// </summary>
        private void OnChooseWallpaperFile(object Sender)
        {
            lastWallpaperSender = Sender as SensePanelOnOffItem;
            Tree tree = new Tree();
            tree.NotifyParent += new EventHandler(tree_NotifyParent);
          

            // The form's copy of the mode is set together with the tree's own flag so the two
            // agree.
            tree.nurDirectoryWahl = false;
            tree.lookForImageFiles = true;
            wasNurDirectoryWahl = false;
           
            tree.Show();
        }

        /// <summary>
        /// Same as the wallpaper file picker, but in directory-only mode without image filtering.
        /// The sender is still stored in lastWallpaperSender even though it chooses an audio
        /// folder.
        /// </summary>
        private void OnChooseAudioDir(object Sender)
        {
            lastWallpaperSender = Sender as SensePanelOnOffItem;
            Tree tree = new Tree();
            tree.NotifyParent += new EventHandler(tree_NotifyParent);

            tree.nurDirectoryWahl = true;
            tree.lookForImageFiles = false;
            wasNurDirectoryWahl = true;

            tree.Show();
        }


        /// <summary>
        /// Directory-only picker for a wallpaper folder. Its settings are identical to
        /// OnChooseAudioDir, so the two differ only in which item is remembered as the sender.
        /// </summary>
        private void OnChooseWallpaperDir(object Sender)
        {
            lastWallpaperSender = Sender as SensePanelOnOffItem;
            Tree tree = new Tree();
            tree.NotifyParent += new EventHandler(tree_NotifyParent);

            tree.nurDirectoryWahl = true;
            tree.lookForImageFiles = false;
            wasNurDirectoryWahl = true;

            tree.Show();
        }
        

        /// <summary>
        /// Copies the application path from a panel's textbox into a quick-link checkbox, adding
        /// the parameters when they are set. It then switches the checkbox on and runs
        /// OnCheckboxExeStatusChanged for it. The items are found among the focused parent panel's
        /// Children by names derived from the button's name.
        /// </summary>
        private void OnClickAddExe(object Sender)
        {

            senseListCtrl.BeginUpdate();
            SensePanelCheckboxItem checkItem = null;

            try 
            {
                string sname = (Sender as SensePanelButtonItem).Name;
                // Names are derived by swapping the button prefix and, for the textboxes only,
                // dropping the final character. "ButtonAddExeToAB2" maps to "TextExecuteAppAB",
                // "TextExecuteParAB" and "CheckItemTORREROQuicklinksAB2". Buttons that differ only
                // in that last character therefore share the textboxes but each fill their own
                // checkbox.
                string textitmname = sname.Replace("ButtonAddExeTo", "TextExecuteApp");
                textitmname = textitmname.Substring(0, textitmname.Length - 1);

                string paritmname = sname.Replace("ButtonAddExeTo", "TextExecutePar");
                paritmname = paritmname.Substring(0, paritmname.Length - 1);

                string checkitmname = sname.Replace("ButtonAddExeTo", "CheckItemTORREROQuicklinks");
            
                SensePanelMoreItem settingsPanel = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
                // Single throws when zero or several children carry the name, and the catch below
                // then leaves everything unchanged.
                SenseListControl.ISenseListItem executeapp_itm = settingsPanel.Children.Single(i => i.Name == textitmname);
                SenseListControl.ISenseListItem executepar_itm = settingsPanel.Children.Single(i => i.Name == paritmname);
                SenseListControl.ISenseListItem checkItem_itm = settingsPanel.Children.Single(i => i.Name == checkitmname);

                SensePanelTextboxItem executequick_itm = executeapp_itm as SensePanelTextboxItem;
                SensePanelTextboxItem executeparquick_itm = executepar_itm as SensePanelTextboxItem;
                checkItem = checkItem_itm as SensePanelCheckboxItem;

                string s = executequick_itm.Text;
                // Text starting with "<" is taken as the textbox's placeholder, meaning nothing
                // was entered; in that case the checkbox is not touched.
                if (!s.StartsWith("<"))
                {

                    string sp = executeparquick_itm.Text;
                    if (sp.StartsWith("<"))
                    {
                        checkItem.SecondaryText = s;
                    }
                    else
                    {
                        // Parameters are appended after two spaces, for example "\app.exe  -x".
                        checkItem.SecondaryText = s + "  " + sp;
                    }
                    checkItem.Status = ItemStatus.On;
                }
            } 
            catch { }
             
            // EndUpdate runs after the catch, so the list leaves update mode even when a lookup
            // failed.
            senseListCtrl.EndUpdate();
            // Called after EndUpdate with the checkbox's current Status, even when nothing was
            // copied. If a lookup failed, checkItem is still null, reading Status throws, and the
            // catch skips the call.
            try { OnCheckboxExeStatusChanged(checkItem, checkItem.Status); } catch { }
        }

        /// <summary>
        /// Kill variant of OnClickAddExe. It uses the same name mapping with "ButtonAddKillExeTo"
        /// and the "CheckItemTORREROQuicklinksKill" checkbox, but only the file name of the
        /// application path goes into the checkbox text.
        /// </summary>
        private void OnClickAddKillExe(object Sender)
        {

            senseListCtrl.BeginUpdate();
            SensePanelCheckboxItem checkItem = null;

            try 
            {
                string sname = (Sender as SensePanelButtonItem).Name;
                string textitmname = sname.Replace("ButtonAddKillExeTo", "TextExecuteApp");
                textitmname = textitmname.Substring(0, textitmname.Length - 1);

                string paritmname = sname.Replace("ButtonAddKillExeTo", "TextExecutePar");
                paritmname = paritmname.Substring(0, paritmname.Length - 1);

                string checkitmname = sname.Replace("ButtonAddKillExeTo", "CheckItemTORREROQuicklinksKill");

                SensePanelMoreItem settingsPanel = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
                SenseListControl.ISenseListItem executeapp_itm = settingsPanel.Children.Single(i => i.Name == textitmname);
                SenseListControl.ISenseListItem executepar_itm = settingsPanel.Children.Single(i => i.Name == paritmname);
                SenseListControl.ISenseListItem checkItem_itm = settingsPanel.Children.Single(i => i.Name == checkitmname);

                SensePanelTextboxItem executequick_itm = executeapp_itm as SensePanelTextboxItem;
                SensePanelTextboxItem executeparquick_itm = executepar_itm as SensePanelTextboxItem;
                checkItem = checkItem_itm as SensePanelCheckboxItem;

                string s = executequick_itm.Text;
                if (!s.StartsWith("<"))
                {

                    string sp = executeparquick_itm.Text;

                    int f = 0;

                    // Keeps the part after the last backslash, so "\Windows\app.exe" becomes
                    // "app.exe". A path without a backslash is kept whole.
                    f = s.LastIndexOf('\\');
                    if (f != -1)
                    {
                        s = s.Substring(f + 1);
                    }
                    checkItem.SecondaryText = s;
                    checkItem.Status = ItemStatus.On;
                }
            } 
            catch { }
            
            senseListCtrl.EndUpdate();
            // As in OnClickAddExe, the status handler runs after EndUpdate and is skipped when a
            // lookup failed.
            try { OnCheckboxExeStatusChanged(checkItem, checkItem.Status); } catch { }
         
        }

        #endregion
    }
}
