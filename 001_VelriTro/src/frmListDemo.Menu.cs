/*
 * Menu handlers for frmListDemo that switch the sense list between its child panels. The three
 * save handlers each set one of four shared save-mode flags to true or all of them to false, so
 * code that reads the flags later sees at most one mode. They then find named children of
 * itmMainInvisibleLayout by name, fill in the name field and information text, and show or hide
 * the checkboxes, buttons and divider that belong to the chosen mode. Each handler ends by making
 * a panel item the focused item and calling ShowChildren. Other handlers open the store/restore
 * and run-mode panels, remove the first list item, show the About dialog, and turn a weekday
 * number into a localized day name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VelriTroAbout;
using StedySoft.SenseSDK;

namespace VelriTro
{
	public partial class frmListDemo : Form
	{
        /// <summary>
        /// Prepares the shared save panel for saving a layout: sets the mode flags, then fills and
        /// toggles the panel's children before showing it.
        /// </summary>
        private void mnuSaveLayout_Click(object sender, EventArgs e)
        {
            // Only the layout mode is set to true; the other three flags are cleared so a mode
            // left from an earlier menu choice cannot stay active.
            saveLayoutLikeBaselineNow = true;
            saveBaselineNow = false;
            isFullSense2Save = false;
            isFullTheme2Save = false;
            SensePanelButtonItem sensePanelButtonItem = null;
            // Each child is looked up in its own try block with an empty catch. Single throws when
            // no child or more than one child has the name, and a wrong type makes the as-cast
            // return null, so the next member access throws. Either way that one step is skipped
            // silently and the remaining steps still run.
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "TextInvisibleLayoutName"
                                                                 select i).Single();
                SensePanelTextboxItem textInvisibleLayoutName;
                // Single does not return null for a found item unless the child itself is null, so
                // this check only guards that case. A missing item is handled by the catch.
                if (senseListItem != null)
                {
                    string text;
                    DateTime now = DateTime.Now;
                    // The default name is the localized IDS_LAYOUT text, an underscore, and
                    // today's date in the current culture's short date format. The separator
                    // characters in the date therefore depend on the culture.
                    text = lang.Get("IDS_LAYOUT") + "_" + now.ToShortDateString();
                    textInvisibleLayoutName = (senseListItem as SensePanelTextboxItem);
                    textInvisibleLayoutName.Text = text;
                    textInvisibleLayoutName.LabelText = lang.Get("IDCM_NAMEOFNEWLAYOUT");
                    // Limits the name the user types to 22 characters. The full-theme handler uses
                    // 10 for its name.
                    textInvisibleLayoutName.MaxLength = 22;
                }
            }
            catch
            {
            }
            // The information panel's secondary text explains the chosen save mode. Each save
            // handler writes its own localized text here.
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "PanelInvisibleInformation"
                                                                 select i).Single();
                SensePanelItem mlblInvisibleInformation;
                mlblInvisibleInformation = (senseListItem as SensePanelItem);
                mlblInvisibleInformation.SecondaryText = lang.Get("ICM_INFOTEXTLAYOUT");
            }
            catch
            {
            }
            // In layout mode the option to save only the CHTE settings is shown. Both full-save
            // handlers hide it.
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "CheckInvisibleSaveOnlyCHTESettings"
                                                                 select i).Single();
                SensePanelCheckboxItem checkInvisibleSaveOnlyCHTESettings;
                checkInvisibleSaveOnlyCHTESettings = (senseListItem as SensePanelCheckboxItem);
                checkInvisibleSaveOnlyCHTESettings.Visible = true;
            }
            catch
            {
            }
            // sensePanelButtonItem is reused for every button lookup. If a lookup fails, the
            // variable keeps the previous button, but the failing step's own exception skips its
            // Visible assignment.
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = true;
            }
            catch
            {
            }
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveExtendedInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = true;
            }
            catch
            {
            }
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "CheckShowPrepare4Share"
                                                                 select i).Single();
                SensePanelCheckboxItem checkInvisibleShowPrepare4Share;
                checkInvisibleShowPrepare4Share = (senseListItem as SensePanelCheckboxItem);
                checkInvisibleShowPrepare4Share.Visible = true;
            }
            catch
            {
            }
            // The full-sense and full-theme save buttons are hidden, so in this mode only the
            // normal and extended save buttons can be pressed.
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveFullSenseInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = false;
            }
            catch
            {
            }

            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveFullThemeInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = false;
            }
            catch
            {
            }

            // The divider above the prepare-for-share option is shown only in layout mode,
            // together with the CheckShowPrepare4Share checkbox.
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "DividerItemPrepare4ShareOption"
                                                                 select i).Single();
                SensePanelDividerItem dividerItemPrepare4ShareOption;
                dividerItemPrepare4ShareOption = (senseListItem as SensePanelDividerItem);
                dividerItemPrepare4ShareOption.Visible = true;
            }
            catch
            {
            }

            // Runs after all child edits, so the panel is already configured when ShowChildren
            // opens it.
            senseListCtrl.FocusedItem = itmMainInvisibleLayout;
            senseListCtrl.ShowChildren();
        }

        /// <summary>
        /// Prepares the same panel for a full save. The flags, name prefix, information text and
        /// visible controls are the ones used for a full sense save.
        /// </summary>
        private void mnuSaveFullSense_Click(object sender, EventArgs e)
        {
            // Only isFullSense2Save is set to true, so a layout or theme mode chosen earlier is
            // cleared.
            isFullSense2Save = true;
            isFullTheme2Save = false;
            saveLayoutLikeBaselineNow = false;
            saveBaselineNow = false;
            SensePanelButtonItem sensePanelButtonItem = null;
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "TextInvisibleLayoutName"
                                                                 select i).Single();
                SensePanelTextboxItem textInvisibleLayoutName;
                if (senseListItem != null)
                {
                    string text;
                    DateTime now = DateTime.Now;
                    // The default name uses the IDCM_FULLSENSE text as its prefix, then an
                    // underscore and the short date, in the same pattern and with the same
                    // 22-character limit as a layout name.
                    text = lang.Get("IDCM_FULLSENSE") + "_" + now.ToShortDateString();
                    textInvisibleLayoutName = (senseListItem as SensePanelTextboxItem);
                    textInvisibleLayoutName.Text = text;
                    textInvisibleLayoutName.LabelText = lang.Get("IDCM_NAMEOFNEWLAYOUT");
                    textInvisibleLayoutName.MaxLength = 22;
                }
            }
            catch
            {
            }
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "PanelInvisibleInformation"
                                                                 select i).Single();
                SensePanelItem mlblInvisibleInformation;
                mlblInvisibleInformation = (senseListItem as SensePanelItem);
                mlblInvisibleInformation.SecondaryText = lang.Get("ICM_INFOTEXTFULLSENSE");
            }
            catch
            {
            }
            // The CHTE-only checkbox, both layout save buttons, the prepare-for-share checkbox and
            // its divider are hidden, the reverse of their state in layout mode.
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "CheckInvisibleSaveOnlyCHTESettings"
                                                                 select i).Single();
                SensePanelCheckboxItem checkInvisibleSaveOnlyCHTESettings;
                checkInvisibleSaveOnlyCHTESettings = (senseListItem as SensePanelCheckboxItem);
                checkInvisibleSaveOnlyCHTESettings.Visible = false;
            }
            catch
            {
            }
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = false;
            }
            catch
            {
            }
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveExtendedInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = false;
            }
            catch
            {
            }
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "CheckShowPrepare4Share"
                                                                 select i).Single();
                SensePanelCheckboxItem checkInvisibleShowPrepare4Share;
                checkInvisibleShowPrepare4Share = (senseListItem as SensePanelCheckboxItem);
                checkInvisibleShowPrepare4Share.Visible = false;
            }
            catch
            {
            }
            // The full-sense save button is the only save button this handler makes visible.
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveFullSenseInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = true;
            }
            catch
            {
            }

            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveFullThemeInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = false;
            }
            catch
            {
            }
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "DividerItemPrepare4ShareOption"
                                                                 select i).Single();
                SensePanelDividerItem dividerItemPrepare4ShareOption;
                dividerItemPrepare4ShareOption = (senseListItem as SensePanelDividerItem);
                dividerItemPrepare4ShareOption.Visible = false;
            }
            catch
            {
            }

            // After the child edits, the panel's children are emptied and prepare4ShareLoaded is
            // set back to false before the panel is focused and shown.
            itmMainInvisibleLayout.Children.Clear();
            prepare4ShareLoaded = false;
            senseListCtrl.FocusedItem = itmMainInvisibleLayout;
            senseListCtrl.ShowChildren();
        }

        /// <summary>
        /// Prepares the panel for a full theme save, with the same lookup-and-toggle steps as the
        /// other two save handlers.
        /// </summary>
        private void mnuSaveFullTheme_Click(object sender, EventArgs e)
        {
            // Only isFullTheme2Save is set to true. The other three mode flags are cleared.
            isFullTheme2Save = true;
            isFullSense2Save = false;
            saveLayoutLikeBaselineNow = false;
            saveBaselineNow = false;
            SensePanelButtonItem sensePanelButtonItem = null;
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "TextInvisibleLayoutName"
                                                                 select i).Single();
                SensePanelTextboxItem textInvisibleLayoutName;
                if (senseListItem != null)
                {
                    string text;
                    // A theme name has no date part. Its default is the localized IDCM_ORIGINAL
                    // text alone, and the label asks for the name of a new theme instead of a new
                    // layout.
                    text = lang.Get("IDCM_ORIGINAL");
                    textInvisibleLayoutName = (senseListItem as SensePanelTextboxItem);
                    textInvisibleLayoutName.Text = text;
                    textInvisibleLayoutName.LabelText = lang.Get("IDCM_NAMEOFNEWTHEME");
                    // Theme names are limited to 10 characters, shorter than the 22 allowed for
                    // layout and full-sense names.
                    textInvisibleLayoutName.MaxLength = 10;
                }
            }
            catch
            {
            }
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "PanelInvisibleInformation"
                                                                 select i).Single();
                SensePanelItem mlblInvisibleInformation;
                mlblInvisibleInformation = (senseListItem as SensePanelItem);
                mlblInvisibleInformation.SecondaryText = lang.Get("ICM_INFOTEXTFULLTHEME");
            }
            catch
            {
            }
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "CheckInvisibleSaveOnlyCHTESettings"
                                                                 select i).Single();
                SensePanelCheckboxItem checkInvisibleSaveOnlyCHTESettings;
                checkInvisibleSaveOnlyCHTESettings = (senseListItem as SensePanelCheckboxItem);
                checkInvisibleSaveOnlyCHTESettings.Visible = false;
            }
            catch
            {
            }
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = false;
            }
            catch
            {
            }
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveExtendedInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = false;
            }
            catch
            {
            }
            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "CheckShowPrepare4Share"
                                                                 select i).Single();
                SensePanelCheckboxItem checkInvisibleShowPrepare4Share;
                checkInvisibleShowPrepare4Share = (senseListItem as SensePanelCheckboxItem);
                checkInvisibleShowPrepare4Share.Visible = false;
            }
            catch
            {
            }
            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveFullSenseInvisible"
                                        select i).Single() as SensePanelButtonItem;
                sensePanelButtonItem.Visible = false;
            }
            catch
            {
            }

            try
            {
                sensePanelButtonItem = (from i in itmMainInvisibleLayout.Children
                                        where i.Name == "ButtonSaveFullThemeInvisible"
                                        select i).Single() as SensePanelButtonItem;
                // The full-theme save button is the only save button shown in this mode. The
                // normal, extended and full-sense buttons are all hidden above.
                sensePanelButtonItem.Visible = true;
            }
            catch
            {
            }

            try
            {
                SenseListControl.ISenseListItem senseListItem = (from i in itmMainInvisibleLayout.Children
                                                                 where i.Name == "DividerItemPrepare4ShareOption"
                                                                 select i).Single();
                SensePanelDividerItem dividerItemPrepare4ShareOption;
                dividerItemPrepare4ShareOption = (senseListItem as SensePanelDividerItem);
                dividerItemPrepare4ShareOption.Visible = false;
            }
            catch
            {
            }

            // Same ending as the full-sense handler: the children are cleared and
            // prepare4ShareLoaded is reset before the panel is focused and shown.
            itmMainInvisibleLayout.Children.Clear();
            prepare4ShareLoaded = false;
            senseListCtrl.FocusedItem = itmMainInvisibleLayout;
            senseListCtrl.ShowChildren();
        }

        /// <summary>
        /// Saves the settings through SaveCHTSSettings, which receives the sender by reference.
        /// </summary>
        private void mnuSaveSettings_Click(object sender, EventArgs e)
        {
            SenseListControl.ISenseListItem senseListItem;
            senseListItem = senseListCtrl["SAVEMYDAYStartTimeItem01"];
            senseListItem = senseListCtrl["OnOffItem02"];
            // Passes the event sender by reference, so SaveCHTSSettings can replace the handler's
            // local sender variable.
            SaveCHTSSettings(ref sender);
        }

        /// <summary>
        /// Opens the store/restore settings panel by focusing its item and showing that item's
        /// children.
        /// </summary>
        private void mnuStoreRestoreSettings_Click(object sender, EventArgs e)
        {
            senseListCtrl.FocusedItem = itmMainInvisibleStoreRestoreSettings;
            senseListCtrl.ShowChildren();
        }

        /// <summary>
        /// Opens the run-mode panel in the same focus-then-ShowChildren order used by the other
        /// menu handlers.
        /// </summary>
        private void mnuRunMode_Click(object sender, EventArgs e)
        {
            senseListCtrl.FocusedItem = itmMainInvisibleRunMode;
            senseListCtrl.ShowChildren();
        }

        /// <summary>
        /// Removes the item at the top of the list, then updates whether this menu entry can be
        /// used again.
        /// </summary>
        private void mnuRemoveItem_Click(object sender, EventArgs e)
        {
            // The count check avoids calling RemoveItem(0) on an empty list.
            if (senseListCtrl.Count > 0) {
                senseListCtrl.RemoveItem(0);
            }
            // Recomputed after the removal. For example, with one item the count drops from 1 to 0
            // and the menu entry is disabled, so it cannot be clicked on an empty list. With three
            // items the count becomes 2 and the entry stays enabled.
            mnuRemoveItem.Enabled = (senseListCtrl.Count > 0);
        }

        /// <summary>
        /// Shows the About window as a modal dialog.
        /// </summary>
        private void mnuAbout_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog as soon as ShowDialog returns, so each click
            // creates a new window.
            using (VelriTro_About velriTro_About = new VelriTro_About())
            {
                velriTro_About.ShowDialog();
            }
        }

        /// <summary>
        /// Writes the localized name of a weekday into Tag. intTag counts from 0 for Sunday to 6
        /// for Saturday, the same order as System.DayOfWeek.
        /// </summary>
        private void gibmirWochenname(int intTag, ref string Tag)
        {
            // Every path assigns Tag, so the caller always gets a day name back, whatever Tag held
            // before the call.
            switch (intTag)
            {
                case 0:
                    Tag = lang.Get("IDSM_SUNDAY");
                    break;
                case 1:
                    Tag = lang.Get("IDSM_MONDAY");
                    break;
                case 2:
                    Tag = lang.Get("IDSM_TUESDAY");
                    break;
                case 3:
                    Tag = lang.Get("IDSM_WEDNESDAY");
                    break;
                case 4:
                    Tag = lang.Get("IDSM_THURSDAY");
                    break;
                case 5:
                    Tag = lang.Get("IDSM_FRIDAY");
                    break;
                case 6:
                    Tag = lang.Get("IDSM_SATURDAY");
                    break;
                // Any value outside 0 to 6, such as 7 or -1, falls back to Sunday instead of
                // leaving Tag unchanged.
                default:
                    Tag = lang.Get("IDSM_SUNDAY");
                    break;
            }
        }

    }
}
