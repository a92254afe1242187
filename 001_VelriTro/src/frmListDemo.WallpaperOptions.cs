using System;
using System.Linq;
using System.Windows.Forms;

using StedySoft.SenseSDK;
using System.Reflection.Emit;
using Ionic.Zip;


namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region OnCheckShowAdditionalWallpaperOptionsStatusChanged Event Handler
        /// <summary>
        /// Shows or hides every additional wallpaper option under the focused SensePanelMoreItem
        /// when its checkbox changes. Each target is found by name: the checkbox name with
        /// "CheckShowAdditionalWallpaperOptions" replaced by the target's prefix. For example, a
        /// checkbox named "CheckShowAdditionalWallpaperOptionsX" drives
        /// "ComboWallpaperDirPortraitAddFileOrderX", "TextWallpaperDirPortraitAddFilterX" and so
        /// on, so every target must carry the same suffix as its checkbox. Every lookup has its own
        /// try with an empty catch. A target that is missing, duplicated or of another type is
        /// skipped, and the remaining targets are still updated.
        /// </summary>
        private void OnCheckShowAdditionalWallpaperOptionsStatusChanged(object Sender, ItemStatus senderstatus)
        {
            // Opens the first of three update batches. Each BeginUpdate in this method is matched
            // by an EndUpdate further down, so the pairs must stay balanced if blocks are moved or
            // added, or if an early return is introduced. The parent lookup and the Sender cast
            // below run outside every try block, so Sender is expected to be a
            // SensePanelCheckboxItem. If ParentFocusedItem is not a SensePanelMoreItem, the parent
            // reference is null. Each Children lookup then throws inside its try and is swallowed,
            // so no item changes.
            senseListCtrl.BeginUpdate();

            // Get the parent control of the checkbox that's being checked, which should be the SensePanelMoreItem
            SensePanelMoreItem SensePanelMoreItemControl = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

            // Retrieve the name of the CheckBox control that made this call
            string CheckBoxName = (Sender as SensePanelCheckboxItem).Name;

            // Begin showing additional Wallpaper Setup Options
            try
            {
                // The following code line repalces part of the CheckBox name with part of the
                // Combobox name to help track down the right Combobox to display and hide
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirPortraitAddFileOrder");
                
                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirPortraitAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    // Height is restored before the item is made visible, so it never shows at
                    // zero height. If the named child exists but is not a SensePanelComboItem, the
                    // as cast yields null and this line throws. If no child or more than one child
                    // has the name, Single throws instead. Both cases end in the empty catch.
                    comboWallpaperDirPortraitAddFileOrder.Height = this.combo_height;
                    // Combo items always get combo_height and textbox items textbox_height. A new
                    // option has to use the height that matches its type.
                    comboWallpaperDirPortraitAddFileOrder.Visible = true;
                }
                else
                {
                    // Any status other than ItemStatus.On lands here, not only an explicit off.
                    // The item is hidden first and then collapsed to zero height so it takes no
                    // room in the list. The On branch applies the same two steps in reverse order.
                    comboWallpaperDirPortraitAddFileOrder.Visible = false;
                    comboWallpaperDirPortraitAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // This uses the same derivation as the combo above, with the textbox prefix. A
                // combo and its textbox share the checkbox's suffix, so they are toggled together
                // whenever both exist.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirPortraitAddFilter");
                
                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirPortraitAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    // Textbox items are restored to textbox_height, not combo_height.
                    textWallpaperDirPortraitAddFilter.Height = this.textbox_height;
                    textWallpaperDirPortraitAddFilter.Visible = true;
                }
                else
                {
                    // Same hide-then-collapse order as the combo items; the item is never visible
                    // while its height is zero.
                    textWallpaperDirPortraitAddFilter.Visible = false;
                    textWallpaperDirPortraitAddFilter.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // The match is exact string equality, so this "PortraitWide" name never matches
                // the plain "Portrait" items above or the "PortraitVeryWide" items below, even
                // though the prefixes overlap.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirPortraitWideAddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirPortraitWideAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirPortraitWideAddFileOrder.Height = this.combo_height;
                    comboWallpaperDirPortraitWideAddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirPortraitWideAddFileOrder.Visible = false;
                    comboWallpaperDirPortraitWideAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the PortraitWide combo. It is looked up
                // independently, so either one can be absent without affecting the other.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirPortraitWideAddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirPortraitWideAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirPortraitWideAddFilter.Height = this.textbox_height;
                    textWallpaperDirPortraitWideAddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirPortraitWideAddFilter.Visible = false;
                    textWallpaperDirPortraitWideAddFilter.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // "PortraitVeryWide" is a separate exact name. It does not match the
                // "PortraitWide" items despite sharing most of the prefix.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirPortraitVeryWideAddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirPortraitVeryWideAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirPortraitVeryWideAddFileOrder.Height = this.combo_height;
                    comboWallpaperDirPortraitVeryWideAddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirPortraitVeryWideAddFileOrder.Visible = false;
                    comboWallpaperDirPortraitVeryWideAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the PortraitVeryWide combo. This is the last item of
                // the first batch.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirPortraitVeryWideAddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirPortraitVeryWideAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirPortraitVeryWideAddFilter.Height = this.textbox_height;
                    textWallpaperDirPortraitVeryWideAddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirPortraitVeryWideAddFilter.Visible = false;
                    textWallpaperDirPortraitVeryWideAddFilter.Height = 0;
                }
            }
            catch
            {
            }
            // Closes the first batch, which covers only the Portrait, PortraitWide and
            // PortraitVeryWide items. The Landscape items are wrapped in a batch of their own that
            // starts right after this line.
            senseListCtrl.EndUpdate();
            // End showing additional Wallpaper Setup Options

            // Begin showing additional Landscape Setup Options
            senseListCtrl.BeginUpdate();
            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // This block is the first inside the second batch, which holds only the two
                // Landscape items.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirLandscapeAddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirLandscapeAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirLandscapeAddFileOrder.Height = this.combo_height;
                    comboWallpaperDirLandscapeAddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirLandscapeAddFileOrder.Visible = false;
                    comboWallpaperDirLandscapeAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the Landscape combo. It is the last item of the
                // second batch.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirLandscapeAddFilter");
                
                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirLandscapeAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirLandscapeAddFilter.Height = this.textbox_height;
                    textWallpaperDirLandscapeAddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirLandscapeAddFilter.Visible = false;
                    textWallpaperDirLandscapeAddFilter.Height = 0;
                }
            }
            catch
            {
            }
            // Closes the Landscape batch. The batch opened right after this covers the Lockscreen,
            // AllTabs, Forelayer, Today and 2u2 items. It is closed only at the end of the method,
            // even though the region comments below mark several separate groups.
            senseListCtrl.EndUpdate();
            // End showing additional Landscape Setup Options

            // Begin showing additional Lockscreen and All Tabs Setup Options
            senseListCtrl.BeginUpdate();
            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // This is the first item of the third batch. Its name swaps in "Lockscreen" where
                // the earlier names have "Portrait" or "Landscape".
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirLockscreenAddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirLockscreenAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirLockscreenAddFileOrder.Height = this.combo_height;
                    comboWallpaperDirLockscreenAddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirLockscreenAddFileOrder.Visible = false;
                    comboWallpaperDirLockscreenAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the Lockscreen combo.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirLockscreenAddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirLockscreenAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirLockscreenAddFilter.Height = this.textbox_height;
                    textWallpaperDirLockscreenAddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirLockscreenAddFilter.Visible = false;
                    textWallpaperDirLockscreenAddFilter.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // The "AllTabsPortrait" and "AllTabsLandscape" names contain "Portrait" and
                // "Landscape". Exact equality still keeps them apart from the plain Portrait and
                // Landscape items above.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirAllTabsPortraitAddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirAllTabsPortraitAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirAllTabsPortraitAddFileOrder.Height = this.combo_height;
                    comboWallpaperDirAllTabsPortraitAddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirAllTabsPortraitAddFileOrder.Visible = false;
                    comboWallpaperDirAllTabsPortraitAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the AllTabsPortrait combo.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirAllTabsPortraitAddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirAllTabsPortraitAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirAllTabsPortraitAddFilter.Height = this.textbox_height;
                    textWallpaperDirAllTabsPortraitAddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirAllTabsPortraitAddFilter.Visible = false;
                    textWallpaperDirAllTabsPortraitAddFilter.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // This is the AllTabs landscape combo. Its name differs from the AllTabsPortrait
                // combo only in the orientation word.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirAllTabsLandscapeAddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirAllTabsLandscapeAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirAllTabsLandscapeAddFileOrder.Height = this.combo_height;
                    comboWallpaperDirAllTabsLandscapeAddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirAllTabsLandscapeAddFileOrder.Visible = false;
                    comboWallpaperDirAllTabsLandscapeAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the AllTabsLandscape combo.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirAllTabsLandscapeAddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirAllTabsLandscapeAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirAllTabsLandscapeAddFilter.Height = this.textbox_height;
                    textWallpaperDirAllTabsLandscapeAddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirAllTabsLandscapeAddFilter.Visible = false;
                    textWallpaperDirAllTabsLandscapeAddFilter.Height = 0;
                }
            }
            catch
            {
            }
            // End showing additional Lockscreen and All Tabs Setup Options

            // Begin showing additional Forelayer Setup Options
            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // This is still within the third update batch. No EndUpdate and BeginUpdate pair
                // separates the Forelayer items, despite the region comment above.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirPortraitForelayerAddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirPortraitForelayerAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirPortraitForelayerAddFileOrder.Height = this.combo_height;
                    comboWallpaperDirPortraitForelayerAddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirPortraitForelayerAddFileOrder.Visible = false;
                    comboWallpaperDirPortraitForelayerAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the PortraitForelayer combo.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirPortraitForelayerAddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirPortraitForelayerAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirPortraitForelayerAddFilter.Height = this.textbox_height;
                    textWallpaperDirPortraitForelayerAddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirPortraitForelayerAddFilter.Visible = false;
                    textWallpaperDirPortraitForelayerAddFilter.Height = 0;
                }
            }
            catch
            {
            }
            // End showing additional Forelayer Setup Options

            // Begin showing additional Today Setup Options

            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // The Today items also run inside the third batch.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirPortraitTodayAddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirPortraitTodayAddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirPortraitTodayAddFileOrder.Height = this.combo_height;
                    comboWallpaperDirPortraitTodayAddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirPortraitTodayAddFileOrder.Visible = false;
                    comboWallpaperDirPortraitTodayAddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the PortraitToday combo.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirPortraitTodayAddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirPortraitTodayAddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirPortraitTodayAddFilter.Height = this.textbox_height;
                    textWallpaperDirPortraitTodayAddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirPortraitTodayAddFilter.Visible = false;
                    textWallpaperDirPortraitTodayAddFilter.Height = 0;
                }
            }
            catch
            {
            }
            // End showing additional Today Setup Options

            // Begin showing additional 2 Up 2 Day Setup Options
            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // The prefix is spelled "Portraits2u2", with a plural s. The child must carry
                // exactly this spelling, or the lookup fails quietly inside the catch and the item
                // is never toggled.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirPortraits2u2AddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirPortraits2u2AddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirPortraits2u2AddFileOrder.Height = this.combo_height;
                    comboWallpaperDirPortraits2u2AddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirPortraits2u2AddFileOrder.Visible = false;
                    comboWallpaperDirPortraits2u2AddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox prefix also uses the plural "Portraits2u2" spelling.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirPortraits2u2AddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirPortraits2u2AddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirPortraits2u2AddFilter.Height = this.textbox_height;
                    textWallpaperDirPortraits2u2AddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirPortraits2u2AddFilter.Visible = false;
                    textWallpaperDirPortraits2u2AddFilter.Height = 0;
                }
            }
            catch
            {
            }
            // End showing additional 2 Up 2 Day Setup Options

            // Begin showing additional 2 Up 2 Day Landscape Setup Options
            // The following code line repalces part of the CheckBox name with part of the
            // Combobox name to help track down the right Combobox to display and hide
            try
            {
                // "Landscapes2u2" is plural here as well. It must match the child's name exactly
                // for the item to be found.
                string TempComboName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "ComboWallpaperDirLandscapes2u2AddFileOrder");

                // Get the SensePanelComboItem whose name matches the string TempComboName
                SensePanelComboItem comboWallpaperDirLandscapes2u2AddFileOrder = SensePanelMoreItemControl.Children.Single(i => i.Name == TempComboName) as SensePanelComboItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    comboWallpaperDirLandscapes2u2AddFileOrder.Height = this.combo_height;
                    comboWallpaperDirLandscapes2u2AddFileOrder.Visible = true;
                }
                else
                {
                    comboWallpaperDirLandscapes2u2AddFileOrder.Visible = false;
                    comboWallpaperDirLandscapes2u2AddFileOrder.Height = 0;
                }
            }
            catch
            {
            }

            // The following code line repalces part of the CheckBox name with part of the
            // Textbox name to help track down the right Textbox to display and hide
            try
            {
                // The textbox counterpart of the Landscapes2u2 combo. This is the last item in the
                // method.
                string TempTextboxName = CheckBoxName.Replace("CheckShowAdditionalWallpaperOptions", "TextWallpaperDirLandscapes2u2AddFilter");

                // Get the SensePanelTextboxItem whose name matches the string TempTextboxName
                SensePanelTextboxItem textWallpaperDirLandscapes2u2AddFilter = SensePanelMoreItemControl.Children.Single(i => i.Name == TempTextboxName) as SensePanelTextboxItem;

                // Check if the CheckBox is checked or not and based on its status either hide or show this additional wallpaper setup option
                if (senderstatus == ItemStatus.On)
                {
                    textWallpaperDirLandscapes2u2AddFilter.Height = this.textbox_height;
                    textWallpaperDirLandscapes2u2AddFilter.Visible = true;
                }
                else
                {
                    textWallpaperDirLandscapes2u2AddFilter.Visible = false;
                    textWallpaperDirLandscapes2u2AddFilter.Height = 0;
                }
            }
            catch
            {
            }
            // Closes the third batch, opened before the Lockscreen items. Every try block above
            // reaches this line whatever it hit, because each catch swallows all exceptions, so
            // the batch is always ended once the handler gets past the Sender cast.
            senseListCtrl.EndUpdate();
            // End showing additional 2 Up 2 Day Landscape Setup Options
        }
        #endregion
    }
}
