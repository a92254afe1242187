/*
 * Handles status changes of the switches and checkboxes on a Sense list settings page. Each
 * handler looks up sibling items by name among the Children of senseListCtrl.ParentFocusedItem,
 * cast to SensePanelMoreItem, and changes them between BeginUpdate and EndUpdate. Some on/off
 * handlers make groups of switches exclusive by turning the other switches off. One handler
 * enables a profile combo. The checkbox handlers show or hide rows whose names are built from the
 * checkbox's own name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        /// <summary>
        /// Keeps two exclusive groups. In the first five cases, turning one switch on turns the
        /// other four off. In the last two cases, the message power-on pair, each switch turns the
        /// other off.
        /// </summary>
        void OnOnOffPowerSettingsChanged(object Sender, ItemStatus Status) {

			// Only switching on needs action; turning a switch off leaves its siblings as they
			// are.
			if (Status== ItemStatus.Off)
			{
				return;
			}

			// The early return comes before BeginUpdate, so every path that opens a batch reaches
			// the EndUpdate at the end.
			senseListCtrl.BeginUpdate();
			SensePanelOnOffItem item = Sender as SensePanelOnOffItem;
			SensePanelOnOffItem tempitem = null;
			String s1, s2, s3;
			String s4, s5, s6;
			String s7, s8, s9;
			s1 = "OnOffSettingsMessageSmoothPowerOn";
			s2 = "OnOffSettingsProfileChangePowerOn";
			s3 = "OnOffSettingsBacklightOffSwitchProfile";
			s4 = "OnOffSettingsMessageVerySmoothPowerOn";
			s5 = "OnOffSettingsProfileChangeRegularPowerOn";
			// s6 holds the same name as s1, and s7 the same as s5, so cases using s6 or s7 reach
			// the same items as those using s1 or s5.
			s6 = "OnOffSettingsMessageSmoothPowerOn";
			s7 = "OnOffSettingsProfileChangeRegularPowerOn";
			s8 = "OnOffSettingsMessageRegularPowerOn";
			s9 = "OnOffSettingsMessagePowerOn";
			String tempName = item.Name;

			// The switches are searched only among the children of the focused parent item, so
			// this handler expects that parent to be a SensePanelMoreItem that holds them.
			SensePanelMoreItem tempCtrl = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
			switch (tempName)
			{
				// For example, switching on the very smooth item turns off the items named by s1
				// (smooth), s2 (profile change), s3 (backlight) and s5 (regular profile change).
				case "OnOffSettingsMessageVerySmoothPowerOn":
					// Single throws unless exactly one child has the name. The as cast yields null
					// for a child of another type, and the null check then skips it.
					tempitem = tempCtrl.Children.Single(i => i.Name == s1) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s2) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s3) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s5) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;
				case "OnOffSettingsMessageSmoothPowerOn":
					tempitem = tempCtrl.Children.Single(i => i.Name == s4) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s2) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s3) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s5) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;
				case "OnOffSettingsProfileChangePowerOn":
					tempitem = tempCtrl.Children.Single(i => i.Name == s4) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s6) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s3) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s7) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;
				case "OnOffSettingsBacklightOffSwitchProfile":
					tempitem = tempCtrl.Children.Single(i => i.Name == s4) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s6) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s2) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s7) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;
				case "OnOffSettingsProfileChangeRegularPowerOn":
					tempitem = tempCtrl.Children.Single(i => i.Name == s4) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s6) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s2) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					tempitem = tempCtrl.Children.Single(i => i.Name == s3) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;
				// These two switches form their own pair and leave the five above untouched.
				case "OnOffSettingsMessagePowerOn":
					tempitem = tempCtrl.Children.Single(i => i.Name == s8) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;
				case "OnOffSettingsMessageRegularPowerOn":
					tempitem = tempCtrl.Children.Single(i => i.Name == s9) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;

			}
			senseListCtrl.EndUpdate();
		}

        /// <summary>
        /// Enables the default-profile combo only while the switch is on. The Sender cast is
        /// overwritten by a lookup of the switch by name, so the combo changes only if a child
        /// named OnOffLocationEventsUseADefaultProfile is an on/off item. The event's Status then
        /// decides between enabled and disabled.
        /// </summary>
        void OnOnOffLocationEventsUseADefaultProfileChanged(object Sender, ItemStatus Status)
		{
			senseListCtrl.BeginUpdate();
			SensePanelOnOffItem tempitem1 = Sender as SensePanelOnOffItem;
            SensePanelComboItem tempitem = null;
			SensePanelMoreItem tempCtrl = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
			tempitem1 = tempCtrl.Children.Single(i => i.Name == "OnOffLocationEventsUseADefaultProfile") as SensePanelOnOffItem;
			if (tempitem1 != null)
			{
				tempitem = tempCtrl.Children.Single(i => i.Name == "ComboLocoDefaultProfileNames") as SensePanelComboItem;
                if (Status == ItemStatus.On)
                {
					tempitem.Enabled = true;
                }
                else
                {
					tempitem.Enabled = false;
                }
			}
            senseListCtrl.EndUpdate();
		}

		/// <summary>
		/// Makes the two quicklink switches exclusive: turning one on turns the other off, and Off
		/// events return at once.
		/// </summary>
		void OnOnOffQuickFreeLinksSettingsChanged(object Sender, ItemStatus Status) {

			if (Status== ItemStatus.Off)
			{
				return;
			}
			senseListCtrl.BeginUpdate();
			SensePanelOnOffItem item = Sender as SensePanelOnOffItem;
			SensePanelOnOffItem tempitem = null;
			String s1, s2;
			s1 = "OnOffSettingsDontSwitchQuicklinks";
			s2 = "OnOffSettingsDontSwitchOnlyQuicklinks";
			String tempName = item.Name;
			SensePanelMoreItem tempCtrl = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

			switch (tempName)
			{
				case "OnOffSettingsDontSwitchQuicklinks":
					tempitem = tempCtrl.Children.Single(i => i.Name == s2) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;
				case "OnOffSettingsDontSwitchOnlyQuicklinks":
					tempitem = tempCtrl.Children.Single(i => i.Name == s1) as SensePanelOnOffItem;
					if (tempitem != null) { tempitem.Status = ItemStatus.Off; }
					break;
			}
			senseListCtrl.EndUpdate();
		}

        /// <summary>
        /// Shows or hides three location-restriction combos tied to the checkbox. Their names come
        /// from replacing the CheckLocationRestrictionForTProfile part of the sender's name. For a
        /// checkbox named CheckLocationRestrictionForTProfile2, the combos are
        /// ComboScheduleLocRestriction12, ComboScheduleLocRestriction22 and
        /// ComboScheduleLocRestriction32.
        /// </summary>
        private void OnCheckboxStatusChangedCheckLocationRestrictionForTProfile(object Sender, ItemStatus senderstatus) {

			senseListCtrl.BeginUpdate();
			SensePanelComboItem tempitem = null;
			SensePanelMoreItem tempCtrl = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
			string senderName = (Sender as SensePanelCheckboxItem).Name;
			string tempName = senderName.Replace("CheckLocationRestrictionForTProfile", "ComboScheduleLocRestriction1");
			// Each derived name must match exactly one child, or Single throws.
			tempitem = tempCtrl.Children.Single(i => i.Name == tempName) as SensePanelComboItem;
			if (senderstatus == ItemStatus.On)
			{
				// A shown combo takes the form's combo_height. A hidden one is also set to height
				// 0, not only made invisible.
				tempitem.Height = combo_height;
				tempitem.Visible = true;
			}
			else
			{
				tempitem.Visible = false;
				tempitem.Height = 0;
			}
			tempName = senderName.Replace("CheckLocationRestrictionForTProfile", "ComboScheduleLocRestriction2");
			tempitem = tempCtrl.Children.Single(i => i.Name == tempName) as SensePanelComboItem;
			if (senderstatus == ItemStatus.On)
			{
				tempitem.Height = combo_height;
				tempitem.Visible = true;
			}
			else
			{
				tempitem.Visible = false;
				tempitem.Height = 0;
			}
			tempName = senderName.Replace("CheckLocationRestrictionForTProfile", "ComboScheduleLocRestriction3");
			tempitem = tempCtrl.Children.Single(i => i.Name == tempName) as SensePanelComboItem;
			if (senderstatus == ItemStatus.On)
			{
				tempitem.Height = combo_height;
				tempitem.Visible = true;
			} else
			{
				tempitem.Visible = false;
				tempitem.Height = 0;
			}
			senseListCtrl.EndUpdate();

		}

        /// <summary>
        /// Follows the same pattern for the ButtonCopyMoFr and ButtonCopyMoSu buttons. They get
        /// timebutton_height and become visible when the checkbox is on, and become invisible with
        /// height 0 when it is off.
        /// </summary>
        void OnCheckboxStatusChangedShowOptions(object Sender, ItemStatus senderstatus)
        {
			senseListCtrl.BeginUpdate();
			SensePanelButtonItem tempitem = null;
			SensePanelMoreItem tempCtrl = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
			string senderName = (Sender as SensePanelCheckboxItem).Name;
			// For example, a checkbox named CheckShowSpecialScheduleOptions3 maps to
			// ButtonCopyMoFr3 and ButtonCopyMoSu3.
			string tempName = senderName.Replace("CheckShowSpecialScheduleOptions", "ButtonCopyMoFr");
			tempitem = tempCtrl.Children.Single(i => i.Name == tempName) as SensePanelButtonItem;
			if (senderstatus == ItemStatus.On)
			{
				tempitem.Height = timebutton_height;
				tempitem.Visible = true;
			}
			else
			{
				tempitem.Visible = false;
				tempitem.Height = 0;
			}
			tempName = senderName.Replace("CheckShowSpecialScheduleOptions", "ButtonCopyMoSu");
			tempitem = tempCtrl.Children.Single(i => i.Name == tempName) as SensePanelButtonItem;
			if (senderstatus == ItemStatus.On)
			{
				tempitem.Height = timebutton_height;
				tempitem.Visible = true;
			}
			else
			{
				tempitem.Visible = false;
				tempitem.Height = 0;
			}
			// EndUpdate closes the batch opened at the start, after both buttons have been
			// changed.
			senseListCtrl.EndUpdate();
		}
    }
}
