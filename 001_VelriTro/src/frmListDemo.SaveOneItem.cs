/*
 * Turns one setting into text and writes it as an attribute on an XmlTextWriter, taking the value
 * from a live SenseSDK list item when one can be found and otherwise from values stored under
 * HKEY_CURRENT_USER. Both methods start from the top-level item "Main"+shortname in senseListCtrl
 * and search its children by name; the first method goes one level deeper, through a sub-group
 * chosen by subshortname. The sdktyp number picks how the item's state becomes text: a status as
 * "1" or "0", a time as HHMM, a text, a combo index, text or value, or a numeric value. The first
 * method can then add companion attributes ("_2nd", "_33oo" and location-assignment values),
 * reading them from the same item or the registry and sometimes writing defaults back. The second
 * method can force an active schedule switch to "0" and store zeros when the matching profile
 * visibility is off. Each call only adds attributes, so the caller must have an element start open
 * on the writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Microsoft.Win32;

using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Methods
        /// <summary>
        /// Writes attribute objektname, then any companion attributes. shortname names both the
        /// top-level group "Main"+shortname and the registry subkey, and subshortname names the
        /// sub-group that holds the item. Example: shortname "Audio", subshortname "Tones",
        /// objektname "OnOffX" searches sub-group "ChildAudioTones" for item "AudioOnOffX", and
        /// falls back to registry value "AudioOnOffX" under the base path plus "\Audio".
        /// </summary>
        private void SaveCHTSSettingsOneItem(ref XmlTextWriter settingsWriter, string objektname, int sdktyp, string shortname, string subshortname)
        {
            int i = 0;
            bool isUnprefixed = false;
            bool isLocationAssigned = false;
            string text = "";
            string ganzobjektname = "";
            // isTyp33 can be set here from the parameter or again in case 33 below; either way it
            // turns on the "_33oo" attribute at the end.
            bool isTyp33 = false;
            bool found = false;
            if (sdktyp == 33)
            {
                isTyp33 = true;
            }
            // Items in these three groups carry no group prefix. ganzobjektname is the full child
            // name: "Settings" with "X" gives "X", while "Audio" with "X" gives "AudioX".
            if (shortname == "Settings" || shortname == "LocationEvents" || shortname == "RunMode")
            {
                isUnprefixed = true;
                ganzobjektname = objektname;
            }
            else
            {
                ganzobjektname = shortname + objektname;
            }
            // These keep the matched on/off or checkbox item so the companion blocks below can
            // read SecondaryText from it. They stay null when the value came from the registry or
            // from another item type, and the companion blocks then read the registry instead.
            StedySoft.SenseSDK.SensePanelOnOffItem sensePanelOnOffItem = null;
            StedySoft.SenseSDK.SensePanelCheckboxItem sensePanelCheckboxItem = null;
            // Every registry access in this method is under HKEY_CURRENT_USER, in this base path
            // plus "\" plus shortname.
            string regBasePath = "Software\\VelriTro";
            string regPath = "";
            Microsoft.Win32.RegistryKey registryKey = null;
            int num = 0;
            // When this lookup does not yield a SensePanelMoreItem, the as-cast gives null and the
            // whole item search is skipped, so the value comes from the registry.
            StedySoft.SenseSDK.SensePanelMoreItem sensePanelMoreItem = senseListCtrl["Main" + shortname] as StedySoft.SenseSDK.SensePanelMoreItem;
            StedySoft.SenseSDK.SensePanelMoreItem sensePanelMoreItem2 = null;
            if (sensePanelMoreItem != null)
            {
                // For these two unprefixed cases the top-level item is itself the container of the
                // setting. isLocationAssigned also enables the location-assignment block after the
                // main attribute.
                if (isUnprefixed && subshortname == "LocationEventsAssigned")
                {
                    isLocationAssigned = true;
                    sensePanelMoreItem2 = sensePanelMoreItem;
                }
                else if (isUnprefixed && subshortname == "RunMode")
                {
                    sensePanelMoreItem2 = sensePanelMoreItem;
                }
                else
                {
                    // Builds the sub-group name. Unprefixed "Settings" with "Foo" gives
                    // "SettingsFoo"; prefixed "Audio" with "Foo" gives "ChildAudioFoo". Only the
                    // local copy of subshortname changes.
                    if (isUnprefixed)
                    {
                        subshortname = shortname + subshortname;
                    }
                    else
                    {
                        subshortname = "Child" + shortname + subshortname;
                    }

                    // Counting first keeps Single from throwing when no child has the name. With
                    // two or more matching children, Single still throws.
                    i = sensePanelMoreItem.Children.Count(item => item.Name == subshortname);
                    if (i != 0)
                    {
                        StedySoft.SenseSDK.SenseListControl.ISenseListItem subItem = sensePanelMoreItem.Children.Single(item => item.Name == subshortname);
                        if (subItem != null)
                        {
                            // If the child exists but is not a SensePanelMoreItem,
                            // sensePanelMoreItem2 stays null and the value is read from the
                            // registry.
                            sensePanelMoreItem2 = subItem as StedySoft.SenseSDK.SensePanelMoreItem;
                        }
                    }
                }
                if (sensePanelMoreItem2 != null)
                {
                    i = sensePanelMoreItem2.Children.Count(item => item.Name == ganzobjektname);
                    if (i != 0)
                    {
                        // Same count-then-Single pattern, one level down, now matching the full
                        // ganzobjektname.
                        StedySoft.SenseSDK.SenseListControl.ISenseListItem senseListItem = sensePanelMoreItem2.Children.Single(item => item.Name == ganzobjektname);
                        if (senseListItem != null)
                        {
                            // found is set before the switch, so an sdktyp without a case still
                            // skips the registry fallback and writes the initial empty text.
                            found = true;
                            switch (sdktyp)
                            {
                                case 2:
                                    {
                                        // Each case casts with as and then reads a member. If
                                        // sdktyp does not match the item's real type, the cast
                                        // gives null and the member access throws, so callers must
                                        // pass the matching sdktyp.
                                        StedySoft.SenseSDK.SensePanelRadioItem sensePanelRadioItem = senseListItem as StedySoft.SenseSDK.SensePanelRadioItem;
                                        if (sensePanelRadioItem.Status == ItemStatus.On)
                                        {
                                            text = "1";
                                        }
                                        else
                                        {
                                            text = "0";
                                        }
                                        break;
                                    }
                                case 3:
                                    {
                                        // The on/off item is kept in sensePanelOnOffItem, so the
                                        // location, wallpaper and folder blocks below read its
                                        // SecondaryText.
                                        StedySoft.SenseSDK.SensePanelOnOffItem sensePanelOnOffItem2 = senseListItem as StedySoft.SenseSDK.SensePanelOnOffItem;
                                        if (sensePanelOnOffItem2.Status == ItemStatus.On)
                                        {
                                            text = "1";
                                        }
                                        else
                                        {
                                            text = "0";
                                        }
                                        sensePanelOnOffItem = sensePanelOnOffItem2;
                                        break;
                                    }
                                case 4:
                                    {
                                        StedySoft.SenseSDK.SensePanelTimeItem sensePanelTimeItem = senseListItem as StedySoft.SenseSDK.SensePanelTimeItem;
                                        StedySoft.SenseSDK.Time time = sensePanelTimeItem.Time;
                                        // If the 24-hour conversion throws, Time is read from the
                                        // item again and used as it stands.
                                        try
                                        {
                                            time.ConvertTo24HrFormat();
                                        }
                                        catch
                                        {
                                            time = sensePanelTimeItem.Time;
                                        }
                                        // Hour and minute are each padded to two digits, giving
                                        // four-digit HHMM text: 7:05 becomes "0705" and 14:30
                                        // becomes "1430".
                                        if (time.Hour < 10)
                                        {
                                            text = "0" + System.Convert.ToString(time.Hour);
                                        }
                                        else
                                        {
                                            text = System.Convert.ToString(time.Hour);
                                        }
                                        if (time.Minute < 10)
                                        {
                                            text = text + "0" + System.Convert.ToString(time.Minute);
                                        }
                                        else
                                        {
                                            text += System.Convert.ToString(time.Minute);
                                        }
                                        break;
                                    }
                                case 5:
                                    {
                                        StedySoft.SenseSDK.SensePanelTextboxItem sensePanelTextboxItem = senseListItem as StedySoft.SenseSDK.SensePanelTextboxItem;
                                        text = sensePanelTextboxItem.Text;
                                        break;
                                    }
                                case 6:
                                    {
                                        StedySoft.SenseSDK.SensePanelComboItem sensePanelComboItem = senseListItem as StedySoft.SenseSDK.SensePanelComboItem;
                                        // Type 6 stores the selected index here, while type 9
                                        // stores the selected text. The child method stores
                                        // SelectedText for type 6.
                                        text = System.Convert.ToString(sensePanelComboItem.SelectedIndex);
                                        break;
                                    }
                                case 7:
                                    {
                                        StedySoft.SenseSDK.SensePanelNumericItem sensePanelNumericItem = senseListItem as StedySoft.SenseSDK.SensePanelNumericItem;
                                        text = System.Convert.ToString(sensePanelNumericItem.Value);
                                        break;
                                    }
                                case 8:
                                    {
                                        StedySoft.SenseSDK.SensePanelTrackbarItem sensePanelTrackbarItem = senseListItem as StedySoft.SenseSDK.SensePanelTrackbarItem;
                                        text = System.Convert.ToString(sensePanelTrackbarItem.Value);
                                        break;
                                    }
                                case 9:
                                    {
                                        StedySoft.SenseSDK.SensePanelComboItem sensePanelComboItem2 = senseListItem as StedySoft.SenseSDK.SensePanelComboItem;
                                        text = System.Convert.ToString(sensePanelComboItem2.SelectedText);
                                        break;
                                    }
                                case 10:
                                    {
                                        // The checkbox item is kept for the quicklinks companion
                                        // block below.
                                        StedySoft.SenseSDK.SensePanelCheckboxItem sensePanelCheckboxItem2 = senseListItem as StedySoft.SenseSDK.SensePanelCheckboxItem;
                                        if (sensePanelCheckboxItem2.Status == ItemStatus.On)
                                        {
                                            text = "1";
                                        }
                                        else
                                        {
                                            text = "0";
                                        }
                                        sensePanelCheckboxItem = sensePanelCheckboxItem2;
                                        break;
                                    }
                                case 33:
                                    {
                                        // Reads the same way as type 3, but also marks isTyp33 so
                                        // the "_33oo" attribute is written from this item's
                                        // SecondaryText.
                                        StedySoft.SenseSDK.SensePanelOnOffItem sensePanelOnOffItem3 = senseListItem as StedySoft.SenseSDK.SensePanelOnOffItem;
                                        if (sensePanelOnOffItem3.Status == ItemStatus.On)
                                        {
                                            text = "1";
                                        }
                                        else
                                        {
                                            text = "0";
                                        }
                                        sensePanelOnOffItem = sensePanelOnOffItem3;
                                        isTyp33 = true;
                                        break;
                                    }
                                case 66:
                                    {
                                        // Types 66 and 99 are handled the same way: SelectedValue
                                        // passed through Convert.ToString.
                                        StedySoft.SenseSDK.SensePanelComboItem sensePanelComboItem3 = senseListItem as StedySoft.SenseSDK.SensePanelComboItem;
                                        text = System.Convert.ToString(sensePanelComboItem3.SelectedValue);
                                        break;
                                    }
                                case 99:
                                    {
                                        StedySoft.SenseSDK.SensePanelComboItem sensePanelComboItem4 = senseListItem as StedySoft.SenseSDK.SensePanelComboItem;
                                        text = System.Convert.ToString(sensePanelComboItem4.SelectedValue);
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            // Registry fallback. CreateSubKey opens the subkey, or creates it if it is missing.
            // The value name follows the same prefix rule as ganzobjektname.
            if (!found)
            {
                regPath = regBasePath + "\\" + shortname;
                registryKey = Registry.CurrentUser.CreateSubKey(regPath);
                if (registryKey == null)
                {
                    text = "--NULL--";
                }
                else
                {
                    string name;
                    if (isUnprefixed)
                    {
                        name = objektname;
                    }
                    else
                    {
                        name = shortname + objektname;
                    }
                    if (registryKey.GetValue(name) != null)
                    {
                        // DWORD values come back as Int32 and are written as decimal text. Any
                        // other value is cast to string.
                        if (registryKey.GetValue(name).GetType().ToString() == "System.Int32")
                        {
                            num = (int)registryKey.GetValue(name, 0);
                            text = System.Convert.ToString(num);
                        }
                        else
                        {
                            text = (string)registryKey.GetValue(name, "--NULL--");
                            // A stored profile-name text of "0", or one holding a null marker, is
                            // replaced by a localized default looked up through lang.Get and
                            // stored back. Example: "SettingsTextProfileNameWork2ndLine" gives
                            // "IDP_DEFAULT_2NDLINE_Work2ndLine", then "IDP_DEFAULT_2NDLINE_Work",
                            // then "IDP_DEFAULT_2NDLINE_WORK". The uppercase "2NDLINE" survives
                            // because Replace is case-sensitive.
                            if (sdktyp == 5 && name.StartsWith("SettingsTextProfileName") && (text == "0" || text.Contains("-NULL-")))
                            {
                                string langKey = "";
                                if (name.Contains("2ndLine"))
                                {
                                    langKey = name.Replace("SettingsTextProfileName", "IDP_DEFAULT_2NDLINE_");
                                    langKey = langKey.Replace("2ndLine", "");
                                    langKey = langKey.ToUpper();
                                }
                                else
                                {
                                    // Without "2ndLine", "SettingsTextProfileNameHome" gives
                                    // "IDP_DEFAULT_1STLINE_HOME".
                                    langKey = name.Replace("SettingsTextProfileName", "IDP_DEFAULT_1STLINE_");
                                    langKey = langKey.ToUpper();
                                }
                                text = lang.Get(langKey);
                                // If storing back fails, the error is ignored and the localized
                                // default is still written to the XML.
                                try
                                {
                                    registryKey.SetValue(name, text);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else if (name.StartsWith("SettingsCheckVisibleProfile"))
                    {
                        // A missing visibility value gets a default and is stored back as a DWORD.
                        // Names containing "SPECIAL" but none of "SPECIAL1" to "SPECIAL3" default
                        // to hidden (0). All others default to visible (1): "...SPECIAL4" gives 0,
                        // "...SPECIAL2" gives 1, and "...SPECIAL10" gives 1 because it contains
                        // "SPECIAL1".
                        if (name.Contains("SPECIAL") && (!name.Contains("SPECIAL1") && !name.Contains("SPECIAL2") && !name.Contains("SPECIAL3")))
                        {
                            text = "0";
                            try
                            {
                                registryKey.SetValue(name, 0, RegistryValueKind.DWord);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            text = "1";
                            try
                            {
                                registryKey.SetValue(name, 1, RegistryValueKind.DWord);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else if (name.StartsWith("SettingsTextProfileName"))
                    {
                        // With no stored profile name, text is set to "0", so the condition below
                        // holds and the localized default is used and stored, as in the
                        // stored-value case above.
                        text = "0";
                        if (text == "0" || text.Contains("-NULL-"))
                        {
                            string langKey = "";
                            if (name.Contains("2ndLine"))
                            {
                                langKey = name.Replace("SettingsTextProfileName", "IDP_DEFAULT_2NDLINE_");
                                langKey = langKey.Replace("2ndLine", "");
                                langKey = langKey.ToUpper();
                            }
                            else
                            {
                                langKey = name.Replace("SettingsTextProfileName", "IDP_DEFAULT_1STLINE_");
                                langKey = langKey.ToUpper();
                            }
                            text = lang.Get(langKey);
                            try
                            {
                                registryKey.SetValue(name, text);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        // Any other missing value is written as the "--NULL--" marker.
                        text = "--NULL--";
                    }
                }
                // Closes the fallback key. A null key throws here, and the empty catch absorbs
                // that.
                try
                {
                    registryKey.Close();
                }
                catch
                {
                }
            }
            // The main attribute is written on every path, named by the bare objektname even when
            // the registry value name carries the group prefix.
            settingsWriter.WriteAttributeString(objektname, text);
            if (isLocationAssigned)
            {
                // Example: objektname "OnOffLocationassignedtolocA" gives assignedToLocName
                // "assignedtolocA" and alias value name "assignedaliaslocA".
                string assignedToLocName = "";
                assignedToLocName = objektname.Replace("OnOffLocation", "");
                string name2 = objektname.Replace("OnOffLocationassignedtoloc", "assignedaliasloc");
                regPath = regBasePath + "\\" + shortname;
                // The key is opened again whether or not a live item was found. The alias
                // attribute is written only when the stored alias is non-empty.
                registryKey = Registry.CurrentUser.CreateSubKey(regPath);
                string assignedAliasValue = (string)registryKey.GetValue(name2, "");
                if (assignedAliasValue.Length > 0)
                {
                    settingsWriter.WriteAttributeString(name2, assignedAliasValue);
                }
                // Without a live on/off item, the stored assignment is copied to the XML, or
                // "<nothing>" when it is absent.
                if (sensePanelOnOffItem == null)
                {
                    if (registryKey != null)
                    {
                        if (registryKey.GetValue(assignedToLocName) != null)
                        {
                            text = (string)registryKey.GetValue(assignedToLocName, "0");
                        }
                        else
                        {
                            text = "<nothing>";
                        }
                        try
                        {
                            registryKey.Close();
                        }
                        catch
                        {
                        }
                        settingsWriter.WriteAttributeString(assignedToLocName, text);
                    }
                }
                else
                {
                    // With a live item, text still holds the "1" or "0" status, which is stored as
                    // an int. The assignment is then the last parenthesized part of SecondaryText:
                    // "Home (Office)" gives "Office)" and then "Office". When there is no "(",
                    // neither the registry nor the XML gets an assignment.
                    registryKey.SetValue(objektname, System.Convert.ToInt32(text));
                    text = sensePanelOnOffItem.SecondaryText;
                    if (text.Contains("("))
                    {
                        text = text.Substring(text.LastIndexOf("(") + 1);
                        text = text.Replace(")", "");
                        registryKey.SetValue(assignedToLocName, text);
                        settingsWriter.WriteAttributeString(assignedToLocName, text);
                    }
                    try
                    {
                        registryKey.Close();
                    }
                    catch
                    {
                    }
                }
            }
            // The wallpaper companion "_2nd" comes from the live item's SecondaryText, or else
            // from registry value name+"_2nd". A missing value, "--NULL--" or "0" becomes
            // globCHTEDefaultWallDir.
            if (objektname.Contains("OnOffWallpaper"))
            {
                if (sensePanelOnOffItem == null)
                {
                    regPath = regBasePath + "\\" + shortname;
                    // OpenSubKey does not create the subkey. When it is missing, the result is
                    // null and no "_2nd" attribute is written.
                    registryKey = Registry.CurrentUser.OpenSubKey(regPath);
                    if (registryKey != null)
                    {
                        string name3;
                        if (isUnprefixed)
                        {
                            name3 = objektname + "_2nd";
                        }
                        else
                        {
                            name3 = shortname + objektname + "_2nd";
                        }
                        if (registryKey.GetValue(name3) != null)
                        {
                            if (registryKey.GetValue(name3).GetType().ToString() == "System.Int32")
                            {
                                num = (int)registryKey.GetValue(name3, 0);
                                text = System.Convert.ToString(num);
                            }
                            else
                            {
                                // The value exists at this point, so the default argument is not
                                // what is returned. The checks below map the marker strings to the
                                // default instead.
                                text = (string)registryKey.GetValue(name3, globCHTEDefaultWallDir);
                                if (text == "--NULL--")
                                {
                                    text = globCHTEDefaultWallDir;
                                }
                                if (text == "0")
                                {
                                    text = globCHTEDefaultWallDir;
                                }
                            }
                        }
                        else
                        {
                            text = globCHTEDefaultWallDir;
                        }
                        try
                        {
                            registryKey.Close();
                        }
                        catch
                        {
                        }
                        settingsWriter.WriteAttributeString(objektname + "_2nd", text);
                    }
                }
                else
                {
                    text = sensePanelOnOffItem.SecondaryText;
                    settingsWriter.WriteAttributeString(objektname + "_2nd", text);
                }
            }
            // Same pattern for audio folders, with the default chosen by name: "Folder1" gives
            // "\windows\rings", "Folder2" gives "\windows", and anything else gives "My
            // Documents". A name containing "Folder10" also matches "Folder1".
            if (objektname.Contains("OnOffSettingsAudioFolder"))
            {
                if (sensePanelOnOffItem == null)
                {
                    regPath = regBasePath + "\\" + shortname;
                    registryKey = Registry.CurrentUser.OpenSubKey(regPath);
                    if (registryKey != null)
                    {
                        string name4;
                        if (isUnprefixed)
                        {
                            name4 = objektname + "_2nd";
                        }
                        else
                        {
                            name4 = shortname + objektname + "_2nd";
                        }
                        if (registryKey.GetValue(name4) != null)
                        {
                            if (registryKey.GetValue(name4).GetType().ToString() == "System.Int32")
                            {
                                num = (int)registryKey.GetValue(name4, 0);
                                text = System.Convert.ToString(num);
                            }
                            else
                            {
                                text = (string)registryKey.GetValue(name4, "My Documents");
                                if (text == "--NULL--" || text == "0")
                                {
                                    if (name4.Contains("Folder1"))
                                    {
                                        text = "\\windows\\rings";
                                    }
                                    else if (name4.Contains("Folder2"))
                                    {
                                        text = "\\windows";
                                    }
                                    else
                                    {
                                        text = "My Documents";
                                    }
                                }
                            }
                        }
                        else if (name4.Contains("Folder1"))
                        {
                            text = "\\windows\\rings";
                        }
                        else if (name4.Contains("Folder2"))
                        {
                            text = "\\windows";
                        }
                        else
                        {
                            text = "My Documents";
                        }
                        try
                        {
                            registryKey.Close();
                        }
                        catch
                        {
                        }
                        settingsWriter.WriteAttributeString(objektname + "_2nd", text);
                    }
                }
                else
                {
                    text = sensePanelOnOffItem.SecondaryText;
                    settingsWriter.WriteAttributeString(objektname + "_2nd", text);
                }
            }
            // Same pattern for wall folders, but the fallback puts a backslash in front of
            // globCHTEDefaultWallDir, unlike the wallpaper block above.
            if (objektname.Contains("OnOffSettingsWallFolder"))
            {
                if (sensePanelOnOffItem == null)
                {
                    regPath = regBasePath + "\\" + shortname;
                    registryKey = Registry.CurrentUser.OpenSubKey(regPath);
                    if (registryKey != null)
                    {
                        string name5;
                        if (isUnprefixed)
                        {
                            name5 = objektname + "_2nd";
                        }
                        else
                        {
                            name5 = shortname + objektname + "_2nd";
                        }
                        if (registryKey.GetValue(name5) != null)
                        {
                            if (registryKey.GetValue(name5).GetType().ToString() == "System.Int32")
                            {
                                num = (int)registryKey.GetValue(name5, 0);
                                text = System.Convert.ToString(num);
                            }
                            else
                            {
                                text = (string)registryKey.GetValue(name5, globCHTEDefaultWallDir);
                                if (text == "--NULL--" || text == "0")
                                {
                                    text = "\\" + globCHTEDefaultWallDir;
                                }
                            }
                        }
                        else
                        {
                            text = "\\" + globCHTEDefaultWallDir;
                        }
                        try
                        {
                            registryKey.Close();
                        }
                        catch
                        {
                        }
                        settingsWriter.WriteAttributeString(objektname + "_2nd", text);
                    }
                }
                else
                {
                    text = sensePanelOnOffItem.SecondaryText;
                    settingsWriter.WriteAttributeString(objektname + "_2nd", text);
                }
            }
            // Same pattern, driven by the checkbox item from case 10. The default is the localized
            // IDE_NOTHINGCHOOSED text wrapped in angle brackets.
            if (objektname.Contains("CheckItemTORREROQuicklinks"))
            {
                if (sensePanelCheckboxItem == null)
                {
                    regPath = regBasePath + "\\" + shortname;
                    registryKey = Registry.CurrentUser.OpenSubKey(regPath);
                    if (registryKey != null)
                    {
                        string name6;
                        if (isUnprefixed)
                        {
                            name6 = objektname + "_2nd";
                        }
                        else
                        {
                            name6 = shortname + objektname + "_2nd";
                        }
                        if (registryKey.GetValue(name6) != null)
                        {
                            if (registryKey.GetValue(name6).GetType().ToString() == "System.Int32")
                            {
                                num = (int)registryKey.GetValue(name6, 0);
                                text = System.Convert.ToString(num);
                            }
                            else
                            {
                                text = (string)registryKey.GetValue(name6, "<" + lang.Get("IDE_NOTHINGCHOOSED") + ">");
                                if (text == "--NULL--")
                                {
                                    text = "<" + lang.Get("IDE_NOTHINGCHOOSED") + ">";
                                }
                                if (text == "0")
                                {
                                    text = "<" + lang.Get("IDE_NOTHINGCHOOSED") + ">";
                                }
                            }
                        }
                        else
                        {
                            text = "<" + lang.Get("IDE_NOTHINGCHOOSED") + ">";
                        }
                        try
                        {
                            registryKey.Close();
                        }
                        catch
                        {
                        }
                        settingsWriter.WriteAttributeString(objektname + "_2nd", text);
                    }
                }
                else
                {
                    text = sensePanelCheckboxItem.SecondaryText;
                    settingsWriter.WriteAttributeString(objektname + "_2nd", text);
                }
            }
            // The "_33oo" flag. A stored value is read from the registry, defaulting to "0" when
            // it is missing. From a live item, SecondaryText starting with a space gives "0", and
            // anything else gives "1": " Off" gives "0" and "Alarm" gives "1".
            if (isTyp33)
            {
                if (sensePanelOnOffItem == null)
                {
                    regPath = regBasePath + "\\" + shortname;
                    registryKey = Registry.CurrentUser.OpenSubKey(regPath);
                    if (registryKey != null)
                    {
                        string name7;
                        if (isUnprefixed)
                        {
                            name7 = objektname + "_33oo";
                        }
                        else
                        {
                            name7 = shortname + objektname + "_33oo";
                        }
                        if (registryKey.GetValue(name7) != null)
                        {
                            if (registryKey.GetValue(name7).GetType().ToString() == "System.Int32")
                            {
                                num = (int)registryKey.GetValue(name7, 0);
                                text = System.Convert.ToString(num);
                            }
                            else
                            {
                                text = (string)registryKey.GetValue(name7, "0");
                            }
                        }
                        else
                        {
                            text = "0";
                        }
                        try
                        {
                            registryKey.Close();
                        }
                        catch
                        {
                        }
                        settingsWriter.WriteAttributeString(objektname + "_33oo", text);
                    }
                }
                else
                {
                    text = sensePanelOnOffItem.SecondaryText;
                    if (text.StartsWith(" "))
                    {
                        text = "0";
                    }
                    else
                    {
                        text = "1";
                    }
                    settingsWriter.WriteAttributeString(objektname + "_33oo", text);
                }
            }
            // Closes whatever key registryKey last held. The blocks above already close their own
            // keys, and any exception here, including the one from a null key, is ignored.
            try
            {
                registryKey.Close();
            }
            catch
            {
            }
        }
        // Only saves child items
        private void SaveCHTSSettingsNurChildOneItem(ref XmlTextWriter settingsWriter, string objektname, int sdktyp, string shortname, string subshortname)
        {
            // Looks up objektname directly among the children of "Main"+shortname, with no
            // sub-group level and no name prefixing, and falls back to the fixed "Child" registry
            // subkey.
            int i = 0;
            string text = "";
            StedySoft.SenseSDK.SensePanelMoreItem sensePanelMoreItem;
            string regBasePath = "Software\\VelriTro";
            string regPath = "";
            Microsoft.Win32.RegistryKey registryKey = null;
            int num = 0;
            bool found = false;
            sensePanelMoreItem = senseListCtrl["Main" + shortname] as StedySoft.SenseSDK.SensePanelMoreItem;
            if (sensePanelMoreItem != null)
            {
                // The count guards Single against the no-match case; two or more children with the
                // same name would still make Single throw.
                i = sensePanelMoreItem.Children.Count(item => item.Name == objektname);
                if (i != 0)
                {
                    StedySoft.SenseSDK.SenseListControl.ISenseListItem senseListItem = sensePanelMoreItem.Children.Single(item => item.Name == objektname);
                    if (senseListItem != null)
                    {
                        // As in the method above, found is set before the switch, so a type
                        // without a case writes empty text and skips the registry.
                        found = true;
                        switch (sdktyp)
                        {
                            case 2:
                                {
                                    StedySoft.SenseSDK.SensePanelRadioItem sensePanelRadioItem = senseListItem as StedySoft.SenseSDK.SensePanelRadioItem;
                                    if (sensePanelRadioItem.Status == ItemStatus.On)
                                    {
                                        text = "1";
                                    }
                                    else
                                    {
                                        text = "0";
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    StedySoft.SenseSDK.SensePanelOnOffItem sensePanelOnOffItem = senseListItem as StedySoft.SenseSDK.SensePanelOnOffItem;
                                    if (sensePanelOnOffItem.Status == ItemStatus.On)
                                    {
                                        text = "1";
                                    }
                                    else
                                    {
                                        text = "0";
                                    }
                                    break;
                                }
                            case 4:
                                {
                                    StedySoft.SenseSDK.SensePanelTimeItem sensePanelTimeItem = senseListItem as StedySoft.SenseSDK.SensePanelTimeItem;
                                    StedySoft.SenseSDK.Time time = sensePanelTimeItem.Time;
                                    try
                                    {
                                        time.ConvertTo24HrFormat();
                                    }
                                    catch
                                    {
                                        time = sensePanelTimeItem.Time;
                                    }
                                    // The "00" format pads each part to two digits, so 9:05
                                    // becomes "0905".
                                    text = time.Hour.ToString("00") + time.Minute.ToString("00");
                                    break;
                                }
                            case 5:
                                {
                                    StedySoft.SenseSDK.SensePanelTextboxItem sensePanelTextboxItem = senseListItem as StedySoft.SenseSDK.SensePanelTextboxItem;
                                    text = sensePanelTextboxItem.Text;
                                    break;
                                }
                            case 6:
                                {
                                    StedySoft.SenseSDK.SensePanelComboItem sensePanelComboItem = senseListItem as StedySoft.SenseSDK.SensePanelComboItem;
                                    // Here type 6 stores the selected text, not the index. Types
                                    // without a case here, such as 9, 10, 33, 66 and 99, fall to
                                    // default and write empty text.
                                    text = sensePanelComboItem.SelectedText;
                                    break;
                                }
                            case 7:
                                {
                                    StedySoft.SenseSDK.SensePanelNumericItem sensePanelNumericItem = senseListItem as StedySoft.SenseSDK.SensePanelNumericItem;
                                    text = System.Convert.ToString(sensePanelNumericItem.Value);
                                    break;
                                }
                            case 8:
                                {
                                    StedySoft.SenseSDK.SensePanelTrackbarItem sensePanelTrackbarItem = senseListItem as StedySoft.SenseSDK.SensePanelTrackbarItem;
                                    text = System.Convert.ToString(sensePanelTrackbarItem.Value);
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                }
            }
            if (!found)
            {
                // The fallback always reads value objektname from the "Child" subkey, whatever
                // shortname is. A missing value becomes "--NULL--".
                regPath = regBasePath + "\\Child";
                registryKey = Registry.CurrentUser.CreateSubKey(regPath);
                if (registryKey == null)
                {
                    text = "--NULL--";
                }
                else
                {
                    if (registryKey.GetValue(objektname) != null)
                    {
                        if (registryKey.GetValue(objektname).GetType().ToString() == "System.Int32")
                        {
                            num = (int)registryKey.GetValue(objektname, 0);
                            text = System.Convert.ToString(num);
                        }
                        else
                        {
                            text = (string)registryKey.GetValue(objektname, "--NULL--");
                        }
                    }
                    else
                    {
                        text = "--NULL--";
                    }
                    registryKey.Close();
                }
            }

            // Schedule switches that are on ("1") are checked against the profile's visibility,
            // except for shortnames containing "SAVEMYDAY" or "GOODNITE". Example:
            // "ChildWorkScheduleOnOff" becomes "SettingsCheckVisibleProfileWorkScheduleOnOff" and
            // then "SettingsCheckVisibleProfileWork".
            if (objektname.Contains("ScheduleOnOff"))
            {
                if (text == "1")
                {
                    if (!shortname.Contains("SAVEMYDAY"))
                    {
                        if (!shortname.Contains("GOODNITE"))
                        {
                            // 99 means the visibility is not yet known. The checkbox under
                            // globalItmMoreSettingsProfileNames sets it to 0 (Off) or 1
                            // (otherwise) when that list exists.
                            int recodeisvisible = 99;
                            string tempcheckvisible = objektname.Replace("Child", "SettingsCheckVisibleProfile");
                            tempcheckvisible = tempcheckvisible.Replace("ScheduleOnOff", "");
                            if (globalItmMoreSettingsProfileNames != null)
                            {
                                StedySoft.SenseSDK.SenseListControl.ISenseListItem senseListItem2 = globalItmMoreSettingsProfileNames.Children.Single((StedySoft.SenseSDK.SenseListControl.ISenseListItem item) => item.Name == tempcheckvisible);
                                if (senseListItem2 != null)
                                {
                                    StedySoft.SenseSDK.SensePanelCheckboxItem checkboxItem = senseListItem2 as StedySoft.SenseSDK.SensePanelCheckboxItem;
                                    if (checkboxItem.Status == ItemStatus.Off)
                                    {
                                        recodeisvisible = 0;
                                    }
                                    else
                                    {
                                        recodeisvisible = 1;
                                    }
                                }
                            }
                            // If no checkbox gave an answer, the stored DWORD under the "Settings"
                            // subkey is used. A missing value, a non-int value or any other error
                            // leaves 99, which changes nothing below.
                            if (recodeisvisible == 99)
                            {
                                try
                                {
                                    regPath = regBasePath + "\\" + "Settings";
                                    registryKey = Registry.CurrentUser.CreateSubKey(regPath);
                                    recodeisvisible = (int)registryKey.GetValue(tempcheckvisible, 99);
                                    registryKey.Close();
                                }
                                catch
                                {
                                }
                            }
                            // For a hidden profile the written value becomes "0", and 0 is stored
                            // as "Main"+shortname under "Main" and as objektname under "Child".
                            // Each write has its own try, so one failing does not stop the other.
                            if (recodeisvisible == 0)
                            {
                                text = "0";
                                try
                                {
                                    regPath = regBasePath + "\\" + "Main";
                                    registryKey = Registry.CurrentUser.CreateSubKey(regPath);
                                    registryKey.SetValue("Main" + shortname, 0);
                                    registryKey.Close();
                                }
                                catch
                                {
                                }
                                try
                                {
                                    regPath = regBasePath + "\\" + "Child";
                                    registryKey = Registry.CurrentUser.CreateSubKey(regPath);
                                    registryKey.SetValue(objektname, 0);
                                    registryKey.Close();
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            // The attribute is written on every path, holding the item value, the registry value,
            // "--NULL--" or the forced "0".
            settingsWriter.WriteAttributeString(objektname, text);
        }
        #endregion
    }
}
