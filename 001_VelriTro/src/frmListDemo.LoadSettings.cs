/*
 * Loads the CHTS settings file from the storage card into the registry under Software\VelriTro. It
 * also builds the lists of files that the widget and theme layouts need. LoadCHTSSettingsMain
 * walks the XML, opens one subkey per element and passes each attribute to WriteAttributeToReg,
 * which picks the value name and value type. After that it drops location assignments whose alias
 * is no longer among the subkeys of Software\WeldeLio\Names. CreateTempLocationAssignments copies
 * the remaining assignments into working "zacass_" values. FillFromManilaXML reads the layout XML
 * files in \windows and fills either panel items or the file-name lists kept in form fields.
 */
#define TIMER

#pragma warning disable CS1720

using Ionic.Zip;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.PocketOutlook.Collections;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

// Analysis disable UnusedUsing

namespace VelriTro
{
    partial class frmListDemo
    {
        // Analysis disable UnusedParameter // also for sender
        // Analysis disable InconsistentNaming
        int LoadCHTSSettingsMain(ref object sender)
        {
            // returnint is a progress code: each stage stores its number before it runs, so after
            // an exception the value shows which step failed. It is set to 0 only once the whole
            // XML read has finished, and that value is what the method returns.
            int returnint = 0;
            // These counters are added to returnint in the error message. 500 means an attribute
            // could not be written and 100 means walking an element's attributes failed. The name4
            // strings carry the element involved.
            int i500counter = 0;
            int as100counter = 0;
            string name4as100 = "";
            string name4i500 = "";
            string theFileLine = "", attrVal = "", shortname = "", attrName = "", foldername = "";
            const string backFolderName = @"Software\VelriTro";
            string subFolderName = "";
            RegistryKey TryKey;
            XmlTextReader xmlReader = null;
            try
            {
                returnint = 105;
                // CreateSubKey opens the key or creates it, so the reads below work on a first run
                // too; a missing value comes back as null.
                TryKey = Registry.CurrentUser.CreateSubKey(backFolderName);
                try
                {
                    // The method returns 900 at once when testeSDKarte reports 0 for the stored
                    // card folder, and also when reading, casting or testing that value throws. In
                    // both cases the key is closed first.
                    string SDFolderName = (string)TryKey.GetValue("SDCard");
                    if (testeSDKarte(SDFolderName, false) == 0) { TryKey.Close(); return 900; }
                }
                catch { TryKey.Close(); return 900; }
                // InstallDir is read now because the key is closed before the fallback copy below
                // needs it.
                theFileLine = (string)TryKey.GetValue("InstallDir");
                // The settings file always sits in the folder named by SDCardCHTSPath under the
                // fixed name CHTSSettings.xml.
                foldername = (string)TryKey.GetValue("SDCardCHTSPath");
                foldername = foldername + "\\CHTSSettings.xml";
                if (TryKey != null) TryKey.Close();
                returnint = 111;
                // When the card has no settings file, the copy shipped in the install folder is
                // used. If that is missing too, SaveCHTSSettingsMain is called, and the file is
                // then opened at the same card path.
                if (!System.IO.File.Exists(foldername))
                {
                    theFileLine = theFileLine + @"\CHTSSettings.xml";
                    if (System.IO.File.Exists(theFileLine))
                        System.IO.File.Copy(theFileLine, foldername, true);
                    else
                        SaveCHTSSettingsMain(ref sender);
                }
                returnint = 120;
                // The file is opened as a stream; the reader is closed on the success path and in
                // the outer catch.
                xmlReader = new XmlTextReader(System.IO.File.OpenRead(foldername));
                // A null resolver stops the reader from fetching any external resource that the
                // file refers to.
                xmlReader.XmlResolver = null;
                bool found = false;
                returnint = 121;
                try
                {
                    // Nodes are skipped until the CHTS element is reached. Read() is evaluated
                    // before found, so the exit check also advances the reader one node past the
                    // CHTS start tag.
                    while (xmlReader.Read() && !found)
                    {
                        if (xmlReader.Name != "CHTS")
                            xmlReader.Skip();
                        else
                            found = true;
                    }
                }
                catch
                {
                    // If the scan throws, SetPowerRequirement is called for "DSK1:" with these
                    // arguments. The reader is then closed, the code waits one second, reopens the
                    // file by its trimmed, lower-cased path and scans again.
                    try
                    {
                        returnint = 122;
                        IntPtr returnptr = SetPowerRequirement("DSK1:", 0, 2, IntPtr.Zero, 0);
                        try
                        {
                            try
                            {
                                xmlReader.Close();
                            }
                            catch
                            {
                            }
                            Thread.Sleep(1000);
                            try
                            {
                                // If reopening throws, xmlReader still refers to the closed
                                // reader, so the Read below throws and sets code 124.
                                xmlReader = new XmlTextReader(foldername.Trim().ToLower());
                                xmlReader.XmlResolver = null;
                            }
                            catch
                            {
                            }

                            // Errors in this retry only set 124 or 125 and are not rethrown, so
                            // the main loop still runs on whatever state the reader is in.
                            found = false;
                            while (xmlReader.Read() && !found)
                            {
                                if (xmlReader.Name != "CHTS")
                                    xmlReader.Skip();
                                else
                                    found = true;
                            }
                        }
                        catch { returnint = 124; }
                    }
                    catch { returnint = 125; }
                }
                returnint = 130;
                found = false;
                // It starts as true so the loop is still tried when the first Read throws (code
                // 131).
                bool boolFinishdRead = true;
                try
                {
                    boolFinishdRead = xmlReader.Read();
                }
                // Analysis disable EmptyGeneralCatchClause
                catch { returnint = 131; }
                // Analysis restore EmptyGeneralCatchClause
                while (boolFinishdRead && !found)
                {
                    // found is never set inside this loop, so every node after the CHTS start is
                    // visited until Read() returns false.
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            returnint = 132;
                            // Each element gets its own key; the key of the previous element is
                            // closed before the next one is opened.
                            if (TryKey != null) TryKey.Close();
                            shortname = xmlReader.Name;
                            string txt = xmlReader.Value;
                            // Example: an element named Child is written to
                            // HKCU\Software\VelriTro\Child.
                            subFolderName = backFolderName + @"\" + shortname;
                            TryKey = Registry.CurrentUser.CreateSubKey(subFolderName);
                            try
                            {
                                // Every attribute of the element becomes one registry value; the
                                // element's text is read but not stored.
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    attrName = xmlReader.Name;
                                    attrVal = xmlReader.Value;

                                    // The per-attribute catch lets the remaining attributes still
                                    // be written when one conversion or write throws; only the
                                    // last failure is kept for the message.
                                    try
                                    {
                                        WriteAttributeToReg(ref TryKey, shortname, attrName, attrVal);
                                    }
                                    catch
                                    {
                                        name4i500 = shortname + " " + attrName + " " + attrName;
                                        i500counter = 500;
                                    }
                                }
                            }
                            catch
                            {
                                // This catch is reached only when moving through the attributes
                                // fails. Failures inside WriteAttributeToReg are caught one level
                                // lower.
                                name4as100 = shortname;
                                as100counter = 100;
                            };
                            break;

                        case XmlNodeType.Text:
                            returnint = 133;
                            break;

                        case XmlNodeType.EndElement:
                            returnint = 134;
                            break;

                        default:
                            break;
                    }
                    // A Read that throws here leaves the loop and goes to the outer catch with the
                    // last stage code still set.
                    boolFinishdRead = xmlReader.Read();
                }
                if (TryKey != null) TryKey.Close();
                xmlReader.Close();
                // Success is reported as 0 even when some attributes failed; those failures only
                // show in a message when a later exception occurs.
                returnint = 0;
            }
            // Analysis disable EmptyGeneralCatchClause
            catch
            {
                // The outer catch closes the reader, shows a localized message and keeps the stage
                // code as the return value. Any error while building or showing the message is
                // swallowed.
                try
                {
                    if (xmlReader != null) xmlReader.Close();
                    string msg4loadingsettings = "";
                    // Codes 120 to 129 cover opening and scanning the file, so that message names
                    // the file path; other codes ask the user to save again.
                    if ((returnint > 119) && (returnint < 130))
                    {
                        // Example: an attribute write fails (500) while element Child is
                        // processed, then a later Read throws at stage 132. The message shows 632,
                        // which lies outside 120 to 129, so the save-again text is appended.
                        msg4loadingsettings = lang.Get("ICM_SETTINGSNOTLOADABLE") + " " + (returnint + i500counter + as100counter).ToString() + "(" + name4i500 + "-" + name4as100 + "): " + foldername;
                    }
                    else
                    {
                        msg4loadingsettings = lang.Get("ICM_SETTINGSNOTLOADABLE") + " " + (returnint + i500counter + as100counter).ToString() + "(" + name4i500 + "-" + name4as100 + ")." + lang.Get("ICM_TRYTOSAVEAGAIN");
                    };
                    SenseAPIs.SenseMessageBox.Show(msg4loadingsettings, "CHTS - " + lang.Get("ICM_ERROR"), SenseMessageBoxButtons.OK);
                }
                catch { }
            }
            // Analysis restore EmptyGeneralCatchClause
            // Analysis restore InconsistentNaming
            // delete assignments to location names that do not exist any more
            try
            {
                // This cleanup runs whether or not loading succeeded. Its own catch swallows every
                // failure, so it never changes the return value.
                RegistryKey regKey = Registry.CurrentUser.CreateSubKey(backFolderName + "\\LocationEvents");
                // The subkey names under Software\WeldeLio\Names are the aliases that count as
                // existing.
                RegistryKey regKeyLocoAliasNames = Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio" + "\\Names");

                string[] valueNames = regKey.GetValueNames();
                string[] LocoAliasArray = regKeyLocoAliasNames.GetSubKeyNames();
                string zwAliasString = "";
                string assoziierter_Alias = "";
                bool IsInLocoAliasArray = false;


                foreach (string s in valueNames)
                {

                    // The part of the value name after "assignedaliasloc" links the alias value to
                    // its OnOffLocationassignedtoloc partner. Example: assignedaliasloc3 pairs
                    // with OnOffLocationassignedtoloc3.
                    if (s.StartsWith("assignedaliasloc")) // is assigned to a location alias
                    {
                        zwAliasString = s.Replace("assignedaliasloc", "");
                        assoziierter_Alias = (string)regKey.GetValue(s, ""); // the name of the alias
                        if (assoziierter_Alias.Length > 0)
                        {
                            // Empty aliases and aliases that begin with "?" are left untouched.
                            if (!assoziierter_Alias.StartsWith("?"))
                            {
                                IsInLocoAliasArray = false;
                                foreach (string loc in LocoAliasArray)
                                {

                                    // The alias is compared with each existing name without regard
                                    // to case.
                                    if (string.Compare(loc, assoziierter_Alias, true) == 0)
                                    {
                                        IsInLocoAliasArray = true;
                                        break;
                                    }
                                }
                                if (!IsInLocoAliasArray) // assoziierter_Alias does not exist any more
                                {
                                    // delete all settings for nonexistent Alias
                                    try
                                    {
                                        // Example: assignedaliasloc3 = "Office" with no Office
                                        // subkey deletes assignedaliasloc3,
                                        // OnOffLocationassignedtoloc3, zacass_assignedOffice and
                                        // zacass_OnOffLocationassignedOffice. With false as the
                                        // second argument, DeleteValue does not throw when a value
                                        // is absent.
                                        regKey.DeleteValue(s, false);
                                        regKey.DeleteValue("OnOffLocationassignedtoloc" + zwAliasString, false);
                                        regKey.DeleteValue("zacass_assigned" + assoziierter_Alias, false);
                                        regKey.DeleteValue("zacass_OnOffLocationassigned" + assoziierter_Alias, false);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
                try
                {
                    regKey.Close();
                    regKeyLocoAliasNames.Close();
                }
                catch { }

            }
            catch { }

            // The result is 0 on success, 900 when the card check fails, or the stage code of the
            // step that threw.
            return returnint;
        }

        // Analysis disable EmptyGeneralCatchClause
        private void WriteAttributeToReg(ref RegistryKey regkey, string shortname, string attrName, string attrValue)
        {
            // Writes one XML attribute into the element's key, choosing the value name (plain or
            // prefixed with the element name) and the type (string or integer) from the element
            // and attribute names. "--NULL--" marks an empty value: it becomes "0", and only Child
            // elements go on to store it.
            if (attrValue == "--NULL--")
            {
                // we have an empty attribute or child node value
                attrValue = "0";
                if (shortname != "Child")
                    return; // if we had an empty value, get the next element out of the attribute
            }
            // For LocationEvents, assignment values are written only when Software\WeldeLio\Names
            // can be read. Otherwise they fall through to the branches below, where a name
            // starting with "assigned" or "OnOffLocationassigned" in LocationEvents is not written
            // at all.
            if (shortname == "LocationEvents")
            {
                bool WeldeLioIsLoaded = true;
                if (attrName.StartsWith("assignedtoloc") || attrName.StartsWith("assignedaliasloc") || (attrName.StartsWith("OnOffLocationassignedtoloc")))
                {
                    try
                    {
                        // OpenSubKey returns null for a missing key. GetSubKeyNames then throws,
                        // and the catch marks the names as unavailable.
                        RegistryKey regKeyLocoNames = Registry.CurrentUser.OpenSubKey(@"Software\WeldeLio" + "\\Names");
                        string[] LocoNamesArray = regKeyLocoNames.GetSubKeyNames();
                        regKeyLocoNames.Close();
                        WeldeLioIsLoaded = true;
                    }
                    catch
                    {
                        WeldeLioIsLoaded = false;
                    }
                }
                else
                    if (attrName.StartsWith("assigned") || attrName.StartsWith("OnOffLocationassigned"))
                    {
                        // Other assignment names, such as OnOffLocationassignedaliasloc..., are
                        // never stored through this block.
                        WeldeLioIsLoaded = false;
                    }
                if (WeldeLioIsLoaded)
                {
                    // Names starting with "assigned" are stored as strings under the bare
                    // attribute name.
                    if (attrName.StartsWith("assigned")) // string values can be read directly -> to location names and aliases
                    {
                        regkey.SetValue(attrName, attrValue);
                        return;
                    }
                    else
                    if (attrName.StartsWith("OnOffLocationassignedtoloc"))
                    {
                        // The on/off flag of a location assignment is stored as an integer.
                        regkey.SetValue(attrName, Convert.ToInt32(attrValue));
                        return;
                    }
                }

            }
            // Child values are always integers; Convert.ToInt32 throws on text, and the caller
            // records that as a 500 failure.
            if ((shortname == "Child"))
            {
                if ((attrName.Contains("AutomaticMode")) || (attrName.Contains("HalfAutomaticMode")) || (attrName.Contains("ManualMode")))
                {
                    // When that panel item is not shown, a mode value already in the registry is
                    // kept. The file value is written only when the read returns the default 98,
                    // which means the value is absent.
                    if (isCurrentModeMoreItemShown == false)
                    {
                        int storedValue = 98;
                        storedValue = (int)regkey.GetValue(attrName, 98);
                        if (storedValue == 98)
                        {
                            regkey.SetValue(attrName, Convert.ToInt32(attrValue));
                        }

                    }
                    else
                    {
                        regkey.SetValue(attrName, Convert.ToInt32(attrValue));
                    }
                }
                else
                {
                    regkey.SetValue(attrName, Convert.ToInt32(attrValue));
                }
                // for child values -> behind each child a main value is available carrying the same value, which we have to set, too
                if (attrName.Contains("Child"))
                {
                    // A Child value is mirrored into the Main key. Example: ChildScheduleOnOffMon
                    // becomes MainScheduleOnOffMon, and removing ScheduleOnOff gives MainMon.
                    string zw = attrName;
                    const string zw_Path = @"Software\VelriTro" + "\\" + "Main";
                    zw = zw.Replace("Child", "Main");
                    string zw1 = zw.Replace("ScheduleOnOff", "");
                    RegistryKey zwkKey = Registry.CurrentUser.CreateSubKey(zw_Path);
                    if (zwkKey != null)
                    {
                        zwkKey.SetValue(zw1, Convert.ToInt32(attrValue));
                        zwkKey.Close();
                        return;
                    }
                }
            }
            else
            {
                bool bool_new_is_sparetime = false;
                // The test ignores case, so names containing SpareTime or SPARETIME are both
                // excluded from the time rule below.
                if (attrName.ToUpper().Contains("SPARETIME"))
                {
                    bool_new_is_sparetime = true;
                }
                else
                {
                    bool_new_is_sparetime = false;
                }
                // Names matching any of these patterns are stored as strings. All other attributes
                // fall to the integer branch at the end.
                if ((attrName.Contains("_2nd")) || (attrName.Contains("ComboExistingSaves")) || (attrName.Contains("ComboScheduleLocRestriction")) || (attrName.Contains("ComboLocoDefaultProfileNames")) || (attrName.Contains("Combo") && attrName.Contains("ToneFile")) || (attrName.Contains("ComboItemThirdPartyEmailSync")) || (attrName.Contains("Time") && (bool_new_is_sparetime == false)) || (attrName.Contains("Text") || (attrName.Contains("List"))))
                {
                    // A time is an hhmm number: it must parse as an integer, and anything above
                    // 2359 is reset to "1200". Example: "2500" becomes "1200". It is still stored
                    // as a string.
                    if (attrName.Contains("Time") && (bool_new_is_sparetime == false))
                    {
                        int ZEITh100;
                        ZEITh100 = Convert.ToInt32(attrValue);
                        if (ZEITh100 > 2359) attrValue = "1200";
                        // Settings and RunMode values keep the bare name; every other element gets
                        // its name put in front.
                        if (shortname == "Settings" || shortname == "RunMode")
                        {
                            regkey.SetValue(attrName, attrValue);
                            return;
                        }

                        if (shortname == "Settings" || shortname == "RunMode")
                        {
                            regkey.SetValue(attrName, attrValue);
                            return;
                        }
                        else
                        {
                            // Example: attribute StartTime of element Alarm is stored as
                            // AlarmStartTime.
                            regkey.SetValue(shortname + attrName, attrValue);
                            return;
                        }
                    }
                    else
                    {
                        // Settings, RunMode and LocationEvents keep the bare attribute name for
                        // string values.
                        if (shortname == "Settings" || shortname == "RunMode" || shortname == "LocationEvents")
                        {
                            // A profile name is replaced by its localized default only when both
                            // the file value and the stored value look like placeholders, meaning
                            // they start with "0" and are shorter than three characters.
                            if (attrName.Contains("SettingsTextProfileName"))
                            {
                                if (attrValue.StartsWith("0") && (attrValue.Length < 3))
                                {
                                    string oldValue = (string)regkey.GetValue(attrName, "0");
                                    if (oldValue.StartsWith("0") && (oldValue.Length < 3))
                                    {
                                        string res = "";
                                        if (attrName.Contains("2ndLine"))
                                        {
                                            // Example: SettingsTextProfileName2ndLine3 becomes
                                            // IDP_DEFAULT_2NDLINE_2ndLine3. Removing "2ndLine"
                                            // leaves IDP_DEFAULT_2NDLINE_3; the upper-case prefix
                                            // is not touched because Replace is case-sensitive.
                                            res = attrName.Replace("SettingsTextProfileName", "IDP_DEFAULT_2NDLINE_");
                                            res = res.Replace("2ndLine", "");
                                            res = res.ToUpper();
                                        }
                                        else
                                        {
                                            // Example: SettingsTextProfileName3 looks up
                                            // IDP_DEFAULT_1STLINE_3.
                                            res = attrName.Replace("SettingsTextProfileName", "IDP_DEFAULT_1STLINE_");
                                            res = res.ToUpper();
                                        }
                                        // The looked-up text is stored in place of the
                                        // placeholder.
                                        attrValue = lang.Get(res);
                                        regkey.SetValue(attrName, attrValue);
                                        return;
                                    }
                                    else
                                    {
                                        regkey.SetValue(attrName, attrValue);
                                        return;
                                    }
                                }
                                else
                                {
                                    regkey.SetValue(attrName, attrValue);
                                    return;
                                }
                            }
                            else
                            {
                                regkey.SetValue(attrName, attrValue);
                                return;
                            }
                        }
                        else
                        {
                            // String values of any other element are stored with the element name
                            // in front.
                            regkey.SetValue(shortname + attrName, attrValue);
                            return;
                        }
                    }
                }
                else
                {

                    // The remaining attributes are integers; Convert.ToInt32 throws on non-numeric
                    // text.
                    if (shortname == "Settings" || shortname == "RunMode" || shortname == "LocationEvents")
                    {
                        // In these three elements, assignment names are skipped here because only
                        // the LocationEvents block above may write them.
                        if (!attrName.StartsWith("assigned") && !attrName.StartsWith("OnOffLocationassigned"))
                        {
                            regkey.SetValue(attrName, Convert.ToInt32(attrValue));
                            return;
                        }
                    }
                    else
                    {
                        // Integer values of other elements are stored with the element name in
                        // front, for example element Alarm with attribute Volume becomes
                        // AlarmVolume.
                        regkey.SetValue(shortname + attrName, Convert.ToInt32(attrValue));
                    }



                }
            }
        }

        // Analysis restore EmptyGeneralCatchClause
        private void CreateTempLocationAssignments()
        {
            // In the beginning of the designer circle, we copy the assignment values to temporary registry keys so let user be able to change them without doing so in the settings registry keys
            // We only copy assignments to existing location aliases, so CHTS can't go haywire due to nonexisting locations
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(@"Software\VelriTro" + "\\" + "LocationEvents");
            // Refreshes the working copies: all existing "zacass_" values are deleted first, then
            // one pair is written for each alias assignment.
            string zw1 = "";
            string assoziierterAlias = "";
            string zws3 = "";
            Int32 zw7 = 0;
            // The names are read once. The second loop only looks at assignedaliasloc names, which
            // the deletion loop never removes, so the same list serves both loops.
            string[] valueNames = regKey.GetValueNames();
            foreach (string s in valueNames)
            {
                if (s.StartsWith("zacass_"))
                {
                    try
                    {
                        regKey.DeleteValue(s, false);
                    }
                    catch { }
                }
            }
            foreach (string s in valueNames)
            {
                if (s.StartsWith("assignedaliasloc")) // is assigned to a location alias
                {
                    // The suffix ties together assignedaliasloc<n>, assignedtoloc<n> and
                    // OnOffLocationassignedtoloc<n>.
                    zws3 = s.Replace("assignedaliasloc", "");
                    zw1 = (string)regKey.GetValue(s, ""); // the name of the actual alias
                    assoziierterAlias = (string)regKey.GetValue("assignedtoloc" + zws3, ""); // the name of the location alias
                    // A missing on/off value counts as 1.
                    zw7 = (Int32)regKey.GetValue("OnOffLocationassignedtoloc" + zws3, 1); // on/off of the assignement
                    // The pair is keyed by the alias text, not the suffix. Example: alias Office
                    // with assignedtoloc3 = "Home" writes zacass_assignedOffice = "Home" and
                    // zacass_OnOffLocationassignedOffice as a DWord.
                    if (assoziierterAlias.Length > 0)
                    {
                        regKey.SetValue("zacass_OnOffLocationassigned" + zw1, zw7, RegistryValueKind.DWord);
                        regKey.SetValue("zacass_assigned" + zw1, assoziierterAlias, RegistryValueKind.String);
                    }
                }
            }

            try
            {
                regKey.Close();
            }
            catch { }
        }
        // Analysis restore UnusedParameter

        private void SaveCHTSSettingsTimeItem( ref System.Xml.XmlWriter settingsWriter, string objektname)
        {
            StedySoft.SenseSDK.SenseListControl.ISenseListItem senseListItem = senseListCtrl["SAVEMYDAYStartTimeItem01"];
        }

        private void FillFromManilaXML(ref SensePanelMoreItem itmMore, string shortname, int prepare4shareFillMode, bool addAlsoFullTheme)
        {
            /* hamburger button: 
            * prepare4shareFillMode == 0 -> use the manila UI
            * prepare4shareFillMode == 1 -> only list available files in ManilaFilesArray 
            * prepare4shareFillMode == 2 -> prepare4share only, then read all necessary content to prepare4shareManilaFilesArray without any UI
            */

            if (prepare4shareFillMode == 2)
            {
                // Only the lists of the chosen mode are cleared, so a mode 2 run leaves
                // ManilaFilesArray and xmlnames4reg as they were. Outside mode 2, Quicklinks is
                // always the first registry name.
                prepare4shareManilaFilesArray.Clear();
                prepare4sharexmlnames4reg.Clear();
            }
            else
            {
                ManilaFilesArray.Clear();
                xmlnames4reg.Clear();
                xmlnames4reg.Add("Quicklinks");
            }
            bool regeditFolder = true; // handles ComboLayoutSourcesPrepare4Share.SelectedValue = regedit or windows
            string theFileLine = "", elementName = "";
            string lastLayout = "unsinnig";

            const string backFolderName = @"Software\VelriTro";
            string zwstring = "";
            // InstallDir supplies the shipped basic widget and registry files, which are copied
            // into \windows below.
            RegistryKey TryKey = Registry.CurrentUser.CreateSubKey(backFolderName);
            theFileLine = (string)TryKey.GetValue("InstallDir");
            zwstring = theFileLine + @"\CHTReg_Basic.txt";
            theFileLine = theFileLine + @"\CHTWidget_Basic.xml";
            if (TryKey != null) TryKey.Close();

            // Copy some special files to root dir
            string CHTbasedir = "\\windows";
            string CHTbasedir_TORREROBasicFile = System.IO.Path.Combine(CHTbasedir, "TORREROWidget_Basic.xml");
            string CHTbasedir_TORREROReg_Basic = @"\windows\TORREROReg_Basic.txt";

            // Each file is copied only when \windows does not already hold it, so an existing copy
            // is never overwritten. A missing directory is recorded in LastError; other copy
            // errors propagate to the caller.
            if (!System.IO.File.Exists(CHTbasedir_TORREROBasicFile))
            {
                if (System.IO.File.Exists(theFileLine))
                {
                    try
                    {
                        System.IO.File.Copy(theFileLine, CHTbasedir_TORREROBasicFile, true);
                    }
                    catch (DirectoryNotFoundException)
                    {
                        TryKey = Registry.CurrentUser.CreateSubKey(backFolderName);
                        if (TryKey != null)
                        {
                            TryKey.SetValue("LastError", "10: could not copy to" + CHTbasedir_TORREROBasicFile);
                            TryKey.Close();
                        }
                    }
                }
            }
            if (!System.IO.File.Exists(CHTbasedir_TORREROReg_Basic))
            {
                if (System.IO.File.Exists(zwstring))
                {
                    try
                    {
                        System.IO.File.Copy(zwstring, CHTbasedir_TORREROReg_Basic, true);
                    }
                    catch (DirectoryNotFoundException)
                    {
                        TryKey = Registry.CurrentUser.CreateSubKey(backFolderName);
                        if (TryKey != null)
                        {
                            TryKey.SetValue("LastError", "11: could not copy to" + CHTbasedir_TORREROReg_Basic);
                            TryKey.Close();
                        }
                    }
                }
            }
            // End of special files
            SensePanelCheckboxItem checkboxItem;
            string[] widgetFiles = null;
            string[] themeFiles = null;
            string[] allFiles = null;

            int anzWidget = 0;
            int anzTheme = 0;
            // Without \windows nothing can be listed, so the method shows a message and returns
            // before any UI or list is filled.
            if (!System.IO.Directory.Exists(CHTbasedir))
            {
                string zws1 = lang.Get("ICM_COULDNTFINDDIR") + " " + CHTbasedir;
                SenseAPIs.SenseMessageBox.Show(zws1, lang.Get("ICM_FILEIOERROR"), SenseMessageBoxButtons.OK);
                return;
            }
            if (prepare4shareFillMode == 2)
            {
                // fillOnlyArray turns off every UI branch of the file loop below; it is reset at
                // the end of mode 2.
                fillOnlyArray = true;
                // Single throws unless exactly one child carries this name.
                SenseListControl.ISenseListItem item = itmMore.Children.Single(child => child.Name == "ComboLayoutSourcesPrepare4Share");
                SensePanelComboItem combo_ComboLayoutSourcesPrepare4Share = item as SensePanelComboItem;
                // Only the "windows" choice adds Quicklinks and sets regeditFolder, which later
                // adds layout names to prepare4sharexmlnames4reg. Any other choice instead adds
                // the three Reg*.txt names at the end.
                if (combo_ComboLayoutSourcesPrepare4Share.SelectedValue as string == "windows")
                {
                    regeditFolder = true;
                    prepare4sharexmlnames4reg.Add("Quicklinks");
                }
                else
                {
                    regeditFolder = false;
                }
                // run the following part without UI in prepare4shareFillMode==2, just filling the list prepare4shareManilaFilesArray
                SenseListControl.ISenseListItem xitem = null;
                SensePanelCheckboxItem check4prepare4shareFiles = null;
                // now we have to loop through the list of all widgets that are (probably) to be copied
                int anzahl = itmMore.Children.Count;
                int ii = 0;
                ArrayList zwlist = new ArrayList();
                for (ii = 0; ii < anzahl; ii++)
                {
                    try
                    {
                        xitem = itmMore.Children.ElementAt(ii);
                    }
                    catch
                    {
                        xitem = null;
                    }
                    if (xitem != null)
                    {
                        // Mode 2 reads back the checkboxes that mode 1 created; their
                        // SecondaryText holds the file name, which is joined to \windows.
                        if (xitem.Name.StartsWith("checkPrepare4ShareXML"))
                        {
                            check4prepare4shareFiles = xitem as SensePanelCheckboxItem;
                            if (check4prepare4shareFiles.Status == ItemStatus.Checked)
                            {
                                zwlist.Add(System.IO.Path.Combine(CHTbasedir, check4prepare4shareFiles.SecondaryText));
                            }
                        }
                    }
                }
                widgetFiles = (string[])zwlist.ToArray(typeof(string));
                anzWidget = widgetFiles.Length;
                anzTheme = 0;
            }
            else
            {
                // Outside mode 2, every widget and theme layout in \windows is listed.
                widgetFiles = System.IO.Directory.GetFiles(CHTbasedir, "TORREROWidget_*");
                themeFiles = System.IO.Directory.GetFiles(CHTbasedir, "TORREROTheme_*");
                anzWidget = widgetFiles.Length;
                anzTheme = themeFiles.Length;
            }
            string dummy_type = widgetFiles.GetType().GetElementType().ToString();
            if (addAlsoFullTheme)
            {
                if (System.IO.File.Exists("\\windows\\chtfulltheme_fullthemebasic.xml") == false)
                {
                    string msg2 = lang.Get("ICM_FULLTHEMEXMLNOTFOUND");
                    SenseAPIs.SenseMessageBox.Show(msg2, "VelriTro", SenseMessageBoxButtons.OK);
                    return;
                }
                // Widgets come first, themes next and the full theme file last. Example: 3
                // widgets, 2 themes and the full theme give 6 entries, with the full theme at
                // index 5.
                allFiles = new string[anzWidget + anzTheme + 1];
            }
            else
            {
                allFiles = new string[anzWidget + anzTheme];
            }
            if (anzWidget != 0)
            {
                widgetFiles.CopyTo(allFiles, 0);
            }
            if (anzTheme != 0)
            {
                themeFiles.CopyTo(allFiles, anzWidget);
            }
            if (addAlsoFullTheme)
            {
                ArrayList zw222 = new ArrayList();
                zw222.Add("\\windows\\chtfulltheme_fullthemebasic.xml");
                string[] zwarray = (string[])zw222.ToArray(typeof(string));
                zwarray.CopyTo(allFiles, anzWidget + anzTheme);
            }
            XmlTextReader xmlReader = null;
            string folder = "";
            string folder2 = "";
            int zwlength = allFiles.Length;
            int i = 0;
            int j = 1;
            int nichtGeladen = 0;
            string nichtGeladeneWidgets = "";
            // Positions matter: any index below anzWidget is a widget, which selects the divider
            // text and the moment the widget file count is recorded.
            for (i = 0; i < zwlength; i++)
            {
                try
                {
                    // Resetting lastLayout to a per-file value makes sure the first element of
                    // every file is treated as a new layout.
                    lastLayout = "unsinnigst" + i.ToString();
                    theFileLine = allFiles[i];
                    // The label is the text after the first underscore in the path. Example:
                    // \windows\TORREROWidget_Clock.xml gives Clock.xml, and cutting the last four
                    // characters gives Clock.
                    folder = allFiles[i].Substring(allFiles[i].IndexOf('_') + 1);
                    if (!fillOnlyArray)
                    {
                        if (prepare4shareFillMode == 0)
                        {
                            if (i < anzWidget)
                            {
                                itmMore.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDCM_STANDARD") + ":" + folder));
                            }
                            else
                            {
                                itmMore.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDCM_EXTENDEDONLY") + ":" + folder));
                            }
                        }
                        else
                            if (prepare4shareFillMode == 1)
                            {
                                try
                                {
                                    folder2 = System.IO.Path.GetFileName(theFileLine);
                                }
                                catch
                                {
                                    folder2 = theFileLine;
                                }
                                // The name prefix checkPrepare4ShareXML is what mode 2 looks for
                                // when it collects the checked files.
                                checkboxItem = new SensePanelCheckboxItem("checkPrepare4ShareXML" + Convert.ToString(j)) { ButtonAnimation = _buttonAnimation, Status = ItemStatus.Checked, ProcessEntireButton = _processEntireButton };
                                try
                                {
                                    checkboxItem.PrimaryText = folder.Substring(0, folder.Length - 4);
                                }
                                catch
                                {
                                    checkboxItem.PrimaryText = folder;
                                }
                                checkboxItem.SecondaryText = folder2;
                                itmMore.Children.Add(checkboxItem);
                            }
                    }
                    // Files that are missing or fail to read are counted and named in one message
                    // at the end.
                    if (!System.IO.File.Exists(theFileLine))
                    {
                        nichtGeladen = nichtGeladen + 1;
                        nichtGeladeneWidgets = nichtGeladeneWidgets + " " + folder;
                    }
                    else
                    {
                        if (prepare4shareFillMode == 2)
                        {
                            // In mode 2, layout names are recorded only for the "windows" choice;
                            // the other modes always record them.
                            if (regeditFolder)
                            {
                                prepare4sharexmlnames4reg.Add(folder.Substring(0, folder.Length - 4));
                            }
                        }
                        else
                        {
                            xmlnames4reg.Add(folder.Substring(0, folder.Length - 4));
                        }
                        xmlReader = new XmlTextReader(System.IO.File.OpenRead(theFileLine));
                        xmlReader.XmlResolver = null;

                        bool found = false;
                        // Nodes are skipped until the CHTSMANILA element is reached, as in the
                        // settings scan.
                        while (xmlReader.Read() && !found)
                        {
                            if (xmlReader.Name != "CHTSMANILA")
                                xmlReader.Skip();
                            else
                                found = true;
                        }
                        found = false;
                        while (xmlReader.Read() && !found)
                        {
                            switch (xmlReader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    elementName = xmlReader.Name;
                                    string txt = xmlReader.Value;
                                    // Only an element whose name differs from the one just handled
                                    // is read, so consecutive elements with the same name count
                                    // once.
                                    if (lastLayout != elementName)
                                    {
                                        lastLayout = elementName;
                                        // The first attribute gives the layout name (without
                                        // ".xml") and the second its secondary text; in mode 0
                                        // they become a disabled, checked checkbox.
                                        xmlReader.MoveToNextAttribute();
                                        string zws = xmlReader.Name;
                                        string zws1 = xmlReader.Value;
                                        xmlReader.MoveToNextAttribute();
                                        zws = xmlReader.Name;
                                        string zws2 = xmlReader.Value;
                                        if (!fillOnlyArray)
                                        {
                                            if (prepare4shareFillMode == 0)
                                            {
                                                checkboxItem = new SensePanelCheckboxItem(shortname + "CheckItemManila" + Convert.ToString(j)) { ButtonAnimation = _buttonAnimation, ProcessEntireButton = _processEntireButton };
                                                try
                                                {
                                                    zws = zws1.Replace(".xml", "");
                                                }
                                                catch
                                                {
                                                    zws = zws1;
                                                }
                                                checkboxItem.PrimaryText = zws;
                                                checkboxItem.Enabled = false;
                                                if (i < anzWidget)
                                                {
                                                    checkboxItem.Status = ItemStatus.Checked;
                                                }
                                                else
                                                {
                                                    checkboxItem.Status = ItemStatus.Checked;
                                                }
                                                checkboxItem.SecondaryText = zws2;
                                                itmMore.Children.Add(checkboxItem);
                                            }
                                        }
                                        j = j + 1;
                                        // Every further attribute is a file the layout needs. Each
                                        // name goes into the mode's list at most once.
                                        while (xmlReader.MoveToNextAttribute())
                                        {
                                            zws = xmlReader.Name;
                                            zws1 = xmlReader.Value;
                                            string dateiname = "";
                                            // Names containing '*' are expanded against \windows
                                            // and each match is added. If the lookup fails, a
                                            // message is shown and the loop moves to the next
                                            // attribute.
                                            if (zws1.Contains("*"))
                                            {
                                                try
                                                {
                                                    string[] wildcardFiles = System.IO.Directory.GetFiles(@"\windows", zws1);
                                                    foreach (string ss1 in wildcardFiles)
                                                    {
                                                        dateiname = Path.GetFileName(ss1);
                                                        if (prepare4shareFillMode == 2)
                                                        {
                                                            if (!prepare4shareManilaFilesArray.Contains(dateiname))
                                                            {
                                                                prepare4shareManilaFilesArray.Add(dateiname);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (!ManilaFilesArray.Contains(dateiname))
                                                            {
                                                                ManilaFilesArray.Add(dateiname);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    string msg2 = folder + ": " + lang.Get("ICM_WILDCARDCOULDNTBEREAD") + ": " + zws1;
                                                    SenseAPIs.SenseMessageBox.Show(msg2, "CHTS", SenseMessageBoxButtons.OK);
                                                }
                                                continue;
                                            }
                                            else
                                            {
                                                if (prepare4shareFillMode == 2)
                                                {
                                                    if (!prepare4shareManilaFilesArray.Contains(zws1))
                                                    {
                                                        prepare4shareManilaFilesArray.Add(zws1);
                                                    }
                                                }
                                                else
                                                {

                                                    if (!ManilaFilesArray.Contains(zws1))
                                                    {
                                                        ManilaFilesArray.Add(zws1);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;

                                case XmlNodeType.Text:
                                    break;

                                case XmlNodeType.EndElement:
                                    break;

                                default:
                                    break;
                            }
                        }
                        if (TryKey != null) TryKey.Close();
                        xmlReader.Close();
                    }
                }
                // Analysis disable EmptyGeneralCatchClause
                catch
                {
                    // Any failure while reading a file marks only that file as not loaded; the
                    // loop goes on with the next one.
                    if (xmlReader != null) xmlReader.Close();
                    nichtGeladen = nichtGeladen + 1;
                    nichtGeladeneWidgets = nichtGeladeneWidgets + " " + folder;
                }
                // Analysis restore EmptyGeneralCatchClause
                if (i == anzWidget - 1)
                {
                    // Once the last widget file is done, the current ManilaFilesArray count
                    // separates widget entries from those added later for themes. When there are
                    // no widgets this is never set.
                    positionWoWidgetsInManilaFilesArrayAufhoeren = ManilaFilesArray.Count;
                }
            }

            // The collected failures are shown only when is2ShowExtendedMessaging is 1.
            if ((is2ShowExtendedMessaging == 1) && (nichtGeladen > 0))
            {
                string msg2 = lang.Get("ICM_SOMEWIDGETFILESCOULDNTBEREAD") + ": " + nichtGeladeneWidgets;
                SenseAPIs.SenseMessageBox.Show(msg2, "CHTS", SenseMessageBoxButtons.OK);
            }
            // finally fill the reg filenames in
            if (prepare4shareFillMode == 2)
            {
                // fillOnlyArray is cleared so later calls in modes 0 and 1 build their UI again.
                fillOnlyArray = false;
                if (!regeditFolder)
                {
                    // For the non-"windows" choice the registry export files are shared instead of
                    // the layout names.
                    prepare4shareManilaFilesArray.Add("RegSettings.txt");
                    prepare4shareManilaFilesArray.Add("RegQuicklinks.txt");
                    prepare4shareManilaFilesArray.Add("RegAddOn.txt");
                }

            }
        }
    }
}
