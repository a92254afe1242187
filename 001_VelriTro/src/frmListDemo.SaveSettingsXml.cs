/*
 * Writes the program's settings to an XML file whose folder is read from HKCU\Software\VelriTro,
 * after first checking the card location through testeSDKarte. One method walks a fixed list of
 * setting names and hands each one, together with a shared XmlTextWriter, to
 * SaveCHTSSettingsOneItem or SaveCHTSSettingsNurChildOneItem. The file is grouped into sections
 * under a CHTS root: Child, RunMode, Settings, LocationEvents, then one section per profile code.
 * The old file is copied to a .sich backup first, and any exception shows the user an error code
 * and copies that backup back. The local errorID doubles as a progress marker, so the returned
 * number tells how far the write got.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using ISenseListItem = StedySoft.SenseSDK.SenseListControl.ISenseListItem;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
 /// <summary>
 /// Returns 0 after a complete write and 900 when the card check fails or throws. Otherwise it
 /// returns the errorID stage that was reached when an exception hit, plus 1000 when the backup
 /// could not be copied back. Example: an exception while the Settings section is written leaves
 /// errorID at 23. If restoring CHTSSettings.xml.sich then also fails, the caller gets 1023.
 /// </summary>
 int SaveCHTSSettingsMain(ref object sender)
 {
  // Starts at 0 so the backup and write blocks can tell whether the registry phase succeeded. From
  // the writer setup onward it holds the number of the stage in progress, and its final value is
  // what the catch block shows and returns.
  int errorID = 0;
  // Stays empty if the registry phase throws before the path is built. The backup step is then
  // skipped, and the restore copies to an empty destination, which throws, so that case ends as
  // 1007.
  String CHTSSettingsXmlPath = "";
  // Assigned right before every helper call, so it never reaches a call unset. The value is passed
  // through unchanged and is never examined in this method.
  int HilfsvariableIntegersave;
  // Holds the registry key path only until the key is opened. Afterwards the same variable is
  // reused as the fifth argument of most helper calls, and as the item name for assigned location
  // entries. Its starting value therefore matters only for the registry lookup.
  string HilfDatenbankpath = "Software\\VelriTro";
  // Declared outside every try block and set to null so the catch block can tell whether a writer
  // was ever created and close it before restoring the backup.
  XmlTextWriter xmlDoc = null;
   // Registry phase. Any exception here, apart from the two card-check paths that return 900,
   // lands in the catch below and sets errorID to 7. Both later blocks use that value to skip
   // straight to failure handling.
   try
  {
   // CreateSubKey opens the key and creates it if it does not exist, so values that are absent
   // read back as null instead of throwing. Every exit below closes this key first, because there
   // is no finally to release it.
   RegistryKey rootKey = Registry.CurrentUser.CreateSubKey(HilfDatenbankpath);
   // Any exception from reading the SDCard value or from the card test is treated like a failed
   // check and leads to return 900.
   try
   {
    // The cast throws InvalidCastException if SDCard holds a non-string value such as a DWORD.
    // That exception is caught just below and turned into 900.
    string HilfSDCardPath = (string)rootKey.GetValue("SDCard");
    // A result of 0 from testeSDKarte stops the save before any file is touched: no backup is made
    // and no XML is written.
    if (testeSDKarte(HilfSDCardPath, false) == 0)
    {
     // Closed here because the return skips the Close on the normal path.
     rootKey.Close();
     // 900 lies outside the stage values this method sets, so a caller can tell a failed card
     // check from a failed write.
     return 900;
    }
   }
   catch
    { rootKey.Close(); return 900; }
   // The file name is appended to whatever SDCardCHTSPath holds. If that value is missing,
   // concatenation treats null as empty and the path becomes just \CHTSSettings.xml. A non-string
   // value makes the cast throw, which is reported as error 7 and leaves the path empty.
   CHTSSettingsXmlPath = (string)rootKey.GetValue("SDCardCHTSPath") + "\\CHTSSettings.xml";
   // Normal-path close of the key; the card-check exits close it themselves before returning.
   rootKey.Close();
  }
  catch
   { errorID = 7; }
   // Backup step: copies the current settings file to the same name with .sich appended,
   // overwriting any older copy. The catch at the end of the method can then put it back if the
   // new write fails.
   try
   {
    // This throw only works as a jump. The empty catch swallows it, so a failed registry phase
    // skips the backup instead of copying from an empty path.
    if (errorID != 0) throw new IOException();
    try
    {
     // A failure here is swallowed and the write goes ahead without a fresh backup. One example is
     // a first save, where no settings file exists yet and File.Copy throws FileNotFoundException.
     File.Copy(CHTSSettingsXmlPath, CHTSSettingsXmlPath + ".sich", true);
    }
    catch { }
   }
   catch { }
   // Write phase: everything from creating the writer to closing it runs in one try. An exception
   // at any item abandons the rest of the file and drops into the restore logic, with errorID
   // naming the section.
   try
   {
    // Unlike the throw in the backup step, this one reaches the real catch below. A registry
    // failure is therefore reported to the user as error 7, and no writer is ever created.
    if (errorID != 0) throw new IOException();
    // Set before the constructor so that a failure to create the file, for example because its
    // folder does not exist, is reported as 12. The value stays 12 while the root and Child start
    // tags are written.
    errorID = 12;
    // The XmlTextWriter constructor creates the file or truncates an existing one. From here on
    // the old content exists only in the .sich copy. UnicodeEncoding makes the output UTF-16.
    xmlDoc = new XmlTextWriter(CHTSSettingsXmlPath, new UnicodeEncoding());
    // Indentation of four spaces per level changes only the layout of the text, not the element
    // structure.
    xmlDoc.Formatting = Formatting.Indented;
    xmlDoc.Indentation = 4;
    // Emits the XML declaration. It must come before the first element, and WriteEndDocument at
    // the end pairs with it.
    xmlDoc.WriteStartDocument();
    // Root element. Every section below is written inside it, and it stays open until the explicit
    // WriteEndElement after the profile loop.
    xmlDoc.WriteStartElement("CHTS");
    // Twenty-two profile codes: thirteen named ones followed by SPECIAL1 to SPECIAL9. The array
    // drives two loops, the Child schedule items and the per-profile sections. In the second loop
    // each code is also written as an element name.
    string[] HilfAlleProfile = {"SAVEMYDAY","GOODNITE","SPARETIME","WORK4ME","WAKEMEUP","GOODMORNING",
     "AFTERNOON","BONAPETIT","GOODEVENING","ONTHEROAD","LETSGETLOUD","ENJOYTHESILENCE","NODATA",
     "SPECIAL1","SPECIAL2","SPECIAL3","SPECIAL4","SPECIAL5","SPECIAL6","SPECIAL7","SPECIAL8","SPECIAL9"};
    // Holds the item name for the next helper call. It is overwritten before each call, so the
    // empty starting value is never passed on.
    string HilfString0;
    HilfString0 = "";
    // Opens the Child section. Its items go through SaveCHTSSettingsNurChildOneItem rather than
    // SaveCHTSSettingsOneItem, and the matching WriteEndElement follows the schedule loop.
    xmlDoc.WriteStartElement("Child");
    // From here until the RunMode section starts, any exception is reported as 15.
    errorID = 15;
    // Fourth argument shared by the three mode items. The same variable is later reassigned to
    // each section name, so it has to be set before each block that relies on it.
    string ChangeForChildren1stArt = "Mode";
    // The three mode items share the fourth and fifth arguments and the integer 2; only their
    // names differ.
    HilfString0 = "AutomaticMode";
    HilfDatenbankpath = "Child"; HilfsvariableIntegersave = 2;
    // The writer is passed by ref, so the helper writes through the same variable that the catch
    // block later closes.
    SaveCHTSSettingsNurChildOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "HalfAutomaticMode";
    HilfDatenbankpath = "Child"; HilfsvariableIntegersave = 2;
    SaveCHTSSettingsNurChildOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "ManualMode";
    HilfDatenbankpath = "Child"; HilfsvariableIntegersave = 2;
    SaveCHTSSettingsNurChildOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // Writes one schedule switch per profile, in array order, so the section gets 22 such items.
    // For GOODNITE the name becomes ChildGOODNITEScheduleOnOff, with GOODNITE as the fourth
    // argument, Child as the fifth and 3 as the integer.
    foreach (string tmpProfilCode in HilfAlleProfile) { HilfString0 = "Child" + tmpProfilCode + "ScheduleOnOff"; HilfDatenbankpath = "Child"; HilfsvariableIntegersave = 3; SaveCHTSSettingsNurChildOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, tmpProfilCode, HilfDatenbankpath); }
    // Closes Child. Each section's start and end calls must stay paired, otherwise the following
    // sections would nest inside the wrong parent.
    xmlDoc.WriteEndElement();
    // Stage 17 covers the RunMode section, including a failure while its start tag is written.
    errorID = 17;
    xmlDoc.WriteStartElement("RunMode");
    // Every RunMode item passes RunMode as both the fourth and the fifth argument.
    ChangeForChildren1stArt = "RunMode";
    HilfString0 = "RunModeComboSettingsCurrentRunMode";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 66;
    // The combo for the current run mode is passed 66. The thirteen check box entries that follow
    // all pass 10.
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxDayNight";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxSubProfiles";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxSpecialSubProfiles";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxLocEvents";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxLayout";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxWalls";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxSense";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxInitData";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxPermData";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxBacklightPower";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxSystemWide";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxExecute";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "RunModeCheckBoxThirdParty";
    HilfDatenbankpath = "RunMode"; HilfsvariableIntegersave = 10;
    SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // Closes RunMode after its fourteen entries.
    xmlDoc.WriteEndElement();
    // Stage 23 covers the longest single section. An error in any of its entries reports 23, so
    // the number alone does not show which item failed.
    errorID = 23;
    xmlDoc.WriteStartElement("Settings");
    // Every Settings entry passes Settings as the fourth argument. The fifth argument groups the
    // entries (ProfileNames, Folders, Connections, IgnoreSomeLayoutKeys, Appearance,
    // TimeoutedMessagebox, SwitchOptions, Powering, Misc). The integer varies from item to item.
    ChangeForChildren1stArt = "Settings";
    // This is the only on/off entry in the ProfileNames group, and it comes before the per-profile
    // name texts.
    HilfString0 = "OnOffSettingsShowProfileNameInFirstLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // SaveMyDay and GoodNite get two text entries each, first line and second line. Unlike the
    // later profiles, they have no visibility check entry.
    HilfString0 = "SettingsTextProfileNameSaveMyDay"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "SettingsTextProfileNameSaveMyDay2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "SettingsTextProfileNameGoodNite"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "SettingsTextProfileNameGoodNite2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // From SPARETIME on, each profile has a visibility check (10) followed by its two name lines
    // (5). The check names use the upper-case code while the text names use mixed case, so both
    // spellings must be kept exactly as written.
    HilfString0 = "SettingsCheckVisibleProfileSPARETIME"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "SettingsTextProfileNameSpareTime"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0 = "SettingsTextProfileNameSpareTime2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileWORK4ME"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameWork4Me"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameWork4Me2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileWAKEMEUP"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameWakeMeUp"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameWakeMeUp2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileGOODMORNING"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameGoodMorning"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameGoodMorning2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // BonApetit is written before AfterNoon here, the reverse of their order in HilfAlleProfile.
    // The Settings block follows its own fixed order, not the array.
    HilfString0= "SettingsCheckVisibleProfileBONAPETIT"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameBonApetit"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameBonApetit2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileAFTERNOON"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameAfterNoon"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameAfterNoon2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileGOODEVENING"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameGoodEvening"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameGoodEvening2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileONTHEROAD"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameOnTheRoad"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameOnTheRoad2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileLETSGETLOUD"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameLetsGetLoud"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameLetsGetLoud2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileENJOYTHESILENCE"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameEnjoyTheSilence"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameEnjoyTheSilence2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileNODATA"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameNoData"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameNoData2ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // The nine SPECIAL profiles repeat the same three-entry pattern. In the second-line name the
    // digit runs straight into 2ndLine, for example SettingsTextProfileNameSpecial12ndLine for
    // SPECIAL1.
    HilfString0= "SettingsCheckVisibleProfileSPECIAL1"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial1"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial12ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileSPECIAL2"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial2"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial22ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileSPECIAL3"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial3"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial32ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileSPECIAL4"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial4"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial42ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileSPECIAL5"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial5"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial52ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileSPECIAL6"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial6"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial62ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileSPECIAL7"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial7"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial72ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileSPECIAL8"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial8"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial82ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsCheckVisibleProfileSPECIAL9"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial9"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "SettingsTextProfileNameSpecial92ndLine"; HilfDatenbankpath = "ProfileNames"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // Folders group: the two file combos and the wall-width combo pass 66, and the on/off folder
    // switches pass 3.
    HilfString0= "ComboSettingsLimitAFiles"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "ComboSettingsWildcardAFiles"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsAudioFolder1"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsAudioFolder2"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsAudioFolder3"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "ComboSettingsPreferDefaultWallWidth"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsWallFolderPortrait"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsWallFolderWidePortrait"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsWallFolderVeryWidePortrait"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsWallFolderLandscape"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsWallFolderForelayer"; HilfDatenbankpath = "Folders"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // Connections group: for each of BTHidden, BT, GPRS and Wifi, one combo (66) is followed by
    // three text entries (5) whose names end in Exe, On and Off.
    HilfString0= "ComboSettingsWayBTHidden"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayBTHiddenExe"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayBTHiddenOn"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayBTHiddenOff"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "ComboSettingsWayBT"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayBTExe"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayBTOn"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayBTOff"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "ComboSettingsWayGPRS"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayGPRSExe"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayGPRSOn"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayGPRSOff"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "ComboSettingsWayWifi"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayWifiExe"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayWifiOn"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "TextSettingsWayWifiOff"; HilfDatenbankpath = "Connections"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // Six on/off entries in the IgnoreSomeLayoutKeys group, all passed 3.
    HilfString0= "OnOffSettingsIgnoreProximity"; HilfDatenbankpath = "IgnoreSomeLayoutKeys"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsIgnoreWalls"; HilfDatenbankpath = "IgnoreSomeLayoutKeys"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsIgnoreTitlebaroutfit"; HilfDatenbankpath = "IgnoreSomeLayoutKeys"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsIgnoreCHTSIcons"; HilfDatenbankpath = "IgnoreSomeLayoutKeys"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsIgnoreOPName"; HilfDatenbankpath = "IgnoreSomeLayoutKeys"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsIgnoreCHTSIconStyle"; HilfDatenbankpath = "IgnoreSomeLayoutKeys"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // The Appearance group mixes on/off entries (3) with one numeric minutes entry passed 7.
    HilfString0= "OnOffSettingsShowCHTSIcons"; HilfDatenbankpath = "Appearance"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsShowProfileInOPName"; HilfDatenbankpath = "Appearance"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsForceIconChangeWhileProfileChange"; HilfDatenbankpath = "Appearance"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsRestartSenseForEachProfile"; HilfDatenbankpath = "Appearance"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "NumSettingsMinimumMinutesForSenseRestart"; HilfDatenbankpath = "Appearance"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsReloadProfileAfterSoftReset"; HilfDatenbankpath = "Appearance"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsExtendedMessaging"; HilfDatenbankpath = "Appearance"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsSDCardMustBeRemoveable"; HilfDatenbankpath = "Appearance"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // TimeoutedMessagebox group: three numeric entries (7) sit between the on/off switches.
    HilfString0= "OnOffSettingsMessageChange"; HilfDatenbankpath = "TimeoutedMessagebox"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsMessageChangeOnlyIfDisplayOn"; HilfDatenbankpath = "TimeoutedMessagebox"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "NumSettingsMessageChangePostpone"; HilfDatenbankpath = "TimeoutedMessagebox"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "NumSettingsMessageChangeToutToYes"; HilfDatenbankpath = "TimeoutedMessagebox"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "NumSettingsVibrateFrequencyIfMessageBox"; HilfDatenbankpath = "TimeoutedMessagebox"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsMessageExtraChangeLayout"; HilfDatenbankpath = "TimeoutedMessagebox"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsMessageNotForGoodNite"; HilfDatenbankpath = "TimeoutedMessagebox"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsMessageNotOutOfGoodNite"; HilfDatenbankpath = "TimeoutedMessagebox"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // SwitchOptions group: eight entries, two of them numeric (7) and the rest on/off (3).
    HilfString0= "OnOffSettingsChangeWhileLocked"; HilfDatenbankpath = "SwitchOptions"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsChangeWhileLockedButNoLayout"; HilfDatenbankpath = "SwitchOptions"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "NumSettingsFactorPercentProfileRestart"; HilfDatenbankpath = "SwitchOptions"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "NumSettingsVibrateFrequencyIfLocked"; HilfDatenbankpath = "SwitchOptions"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsDontChangeAroundAlarm"; HilfDatenbankpath = "SwitchOptions"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsDontSwitchQuicklinks"; HilfDatenbankpath = "SwitchOptions"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsDontSwitchOnlyQuicklinks"; HilfDatenbankpath = "SwitchOptions"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsDeleteSenseIconCache"; HilfDatenbankpath = "SwitchOptions"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // Powering group: seven on/off entries, all passed 3.
    HilfString0= "OnOffSettingsMessageVerySmoothPowerOn"; HilfDatenbankpath = "Powering"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsMessageSmoothPowerOn"; HilfDatenbankpath = "Powering"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsProfileChangeRegularPowerOn"; HilfDatenbankpath = "Powering"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsProfileChangePowerOn"; HilfDatenbankpath = "Powering"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsBacklightOffSwitchProfile"; HilfDatenbankpath = "Powering"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsMessageRegularPowerOn"; HilfDatenbankpath = "Powering"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsMessagePowerOn"; HilfDatenbankpath = "Powering"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // Misc is the last group in Settings: on/off switches plus one numeric vibrate entry (7).
    HilfString0= "OnOffSettingsCHTSLogging"; HilfDatenbankpath = "Misc"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsCHTSLayoutLogging"; HilfDatenbankpath = "Misc"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsBetaMode"; HilfDatenbankpath = "Misc"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsForceWallpaperSwitchSuspend"; HilfDatenbankpath = "Misc"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsForceWallpaperSwitchLock"; HilfDatenbankpath = "Misc"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "NumSettingsVibrateFrequencyIfCHTSGPRSChangedSomething"; HilfDatenbankpath = "Misc"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsReapplySoundSettingsAfterSenseStart"; HilfDatenbankpath = "Misc"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    HilfString0= "OnOffSettingsEnableAudioInSleepMode"; HilfDatenbankpath = "Misc"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stArt, HilfDatenbankpath);
    // Closes Settings.
    xmlDoc.WriteEndElement();
    // Stage 24 covers the LocationEvents start tag and its fixed options.
    errorID = 24;
    xmlDoc.WriteStartElement("LocationEvents");
    // Separate variable holding the section name for every location entry. This includes the
    // assigned entries written later, which also pass LocationEvents as the fourth argument.
    string ChangeForChildren1stLocationEventArt = "LocationEvents";
    // The fixed options all pass Options as the fifth argument. Seven of them pass 3.
    HilfString0 = "OnOffLocationAwarenessGenerally"; HilfDatenbankpath = "Options"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, HilfDatenbankpath);
    HilfString0 = "OnOffLocationEventsToutedMessageboxAssumesNo"; HilfDatenbankpath = "Options"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, HilfDatenbankpath);
    HilfString0 = "OnOffLocationEventsUseADefaultProfile"; HilfDatenbankpath = "Options"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, HilfDatenbankpath);
    // The default-profile combo is passed 99, the same code the per-profile location restriction
    // combos and tone file combos use.
    HilfString0 = "ComboLocoDefaultProfileNames"; HilfDatenbankpath = "Options"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, HilfDatenbankpath);
    HilfString0 = "OnOffLocationInAssignedLocNoTProfile"; HilfDatenbankpath = "Options"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, HilfDatenbankpath);
    HilfString0 = "OnOffLocationExceptGoodNiteInAssignedLocNoTProfile"; HilfDatenbankpath = "Options"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, HilfDatenbankpath);
    HilfString0 = "OnOffLocationSwitchToTProfileInKnownButUnassignedLoc"; HilfDatenbankpath = "Options"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, HilfDatenbankpath);
    HilfString0 = "OnOffLocationSwitchToTProfileInUnknownLoc"; HilfDatenbankpath = "Options"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, HilfDatenbankpath);
    // Stage 25 covers the lookup of the MainLocationEvents list item and the registry cleanup
    // after it. An exception from an unguarded DeleteValue below is reported as 25.
    errorID = 25;
    // Three holders for the same list walk: the panel item, the current child as a generic list
    // item, and that child as an on/off item.
    SensePanelMoreItem HilfList1 = null;
    ISenseListItem HilfList2 = null;
    SensePanelOnOffItem HilfList3 = null;
    // The indexer lookup is wrapped so that a failing lookup counts as no list. The as-cast gives
    // null when the item exists but has another type. In both cases control goes to the registry
    // branch.
    try
    { HilfList1 = senseListCtrl["MainLocationEvents"] as SensePanelMoreItem; }
    catch { HilfList1 = null; }
    // The UI list is used as the source only when it has at least two children. With no list, or a
    // list of exactly one child, the else branch reads the assigned entries from the registry
    // instead.
    if (HilfList1 != null && HilfList1.Children.Count > 1)
    {
     // CreateSubKey returns the key opened for writing, which DeleteValue below needs, and creates
     // it if absent.
     RegistryKey rootKeyHS = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\LocationEvents");
     // The names are fetched up front, so deleting values inside the loop does not disturb the
     // enumeration.
     string[] HilfValueNamesHS = rootKeyHS.GetValueNames();
     // Removes assignment values from the registry before the list is saved. Net effect: every
     // name beginning OnOffLocationassigned is deleted, and so is every name beginning assigned
     // except those beginning assignedaliasloc. The four tests are arranged so no name matches two
     // of them; a second DeleteValue on an already removed value would throw.
     foreach (string HilfValueNameHS in HilfValueNamesHS)
     {
      // Matches OnOffLocationassigned names other than the assignedtoloc ones, which the separate
      // test below handles. A delete error here is ignored.
      if (HilfValueNameHS.StartsWith("OnOffLocationassigned") && !HilfValueNameHS.StartsWith("OnOffLocationassignedtoloc"))
      {
       try { rootKeyHS.DeleteValue(HilfValueNameHS); }
       catch { }
      }
      // There is no try here, so a failure deleting an assignedtoloc value escapes to the outer
      // catch and aborts the save as error 25.
      if (HilfValueNameHS.StartsWith("assignedtoloc")) { rootKeyHS.DeleteValue(HilfValueNameHS); }
      // Example: OnOffLocationassignedtoloc3 is deleted here and by no other test. As with the
      // previous test, an exception here aborts the save.
      if (HilfValueNameHS.StartsWith("OnOffLocationassignedtoloc")) { rootKeyHS.DeleteValue(HilfValueNameHS); }
      // Catches the remaining assigned names. Names starting assignedaliasloc survive the cleanup,
      // and assignedtoloc names are excluded because the earlier test already removed them.
      if (HilfValueNameHS.StartsWith("assigned") && !HilfValueNameHS.StartsWith("assignedaliasloc") && !HilfValueNameHS.StartsWith("assignedtoloc"))
      {
       try { rootKeyHS.DeleteValue(HilfValueNameHS); }
       catch { }
      }
     }
     // Closed before the list walk, which reads only the UI list and no longer touches the
     // registry.
     rootKeyHS.Close();
     // From here, an exception while walking the list is reported as 26. That includes a child
     // whose Name is null, because StartsWith is then called on null.
     errorID = 26;
     // The count is read once, so the loop relies on the list not changing while the XML is
     // written.
     int CountHilfList = HilfList1.Children.Count;
     for (int i = 0; i < CountHilfList; i ++)
     {
      // ElementAt comes from System.Linq. A failing lookup leaves the child null, and the null
      // check below skips it.
      try { HilfList2 = HilfList1.Children.ElementAt(i); }
      catch { HilfList2 = null; }
      // Only children whose Name starts with OnOffLocationassignedtoloc are saved; other children
      // of the location panel are not written.
      if (HilfList2 != null && HilfList2.Name.StartsWith("OnOffLocationassignedtoloc"))
      {
       // The as-cast yields null for a child of another type, and reading Name on null then
       // throws. Every child with this prefix therefore has to be a SensePanelOnOffItem for the
       // save to finish.
       HilfList3 = HilfList2 as SensePanelOnOffItem;
       // Here the item's own name goes second and the fixed text LocationEventsAssigned goes
       // fifth. These entries are keyed by the list item's name rather than a literal, and pass 3.
       HilfDatenbankpath = HilfList3.Name; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfDatenbankpath, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, "LocationEventsAssigned");
      }
     }
    }
    else
    {
     // Stage 28 is set only on this branch, so a report of 28 means the list was absent or had
     // fewer than two children.
     errorID = 28;
     // Opened with CreateSubKey, so a missing key is created empty and the loop finds nothing to
     // export.
     RegistryKey rootKeyHS = Registry.CurrentUser.CreateSubKey("Software\\VelriTro\\LocationEvents");
     string[] HilfValueNamesHS = rootKeyHS.GetValueNames();
     foreach (string HilfValueNameHS in HilfValueNamesHS)
     {
      // Only OnOffLocationassignedtoloc values are exported. The other assigned names that the
      // list branch deletes are neither removed nor saved on this branch.
      if (HilfValueNameHS.StartsWith("OnOffLocationassignedtoloc"))
      {
       // The registry value name takes the place of the list item name, giving the same argument
       // layout as the list branch.
       HilfDatenbankpath = HilfValueNameHS; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfDatenbankpath, HilfsvariableIntegersave, ChangeForChildren1stLocationEventArt, "LocationEventsAssigned");
      }
     }
     rootKeyHS.Close();
    }
    // Closes LocationEvents. Both branches write their assigned entries inside it.
    xmlDoc.WriteEndElement();
    // Stage 29 spans all 22 per-profile sections, so the number alone does not show which profile
    // failed.
    errorID = 29;
    // Writes one element per profile code, in array order, each holding the same item list. The
    // profile code is the fourth argument of every item inside, and it is the only thing that
    // tells the otherwise identical item names apart.
    foreach (string tmpProfilCode in HilfAlleProfile)
    {
     // The element name is the profile code itself, so elements such as SAVEMYDAY and SPECIAL9 sit
     // directly under the root.
     xmlDoc.WriteStartElement(tmpProfilCode);
     // Per-profile copy of the code used as the fourth argument for every item in this section.
     string ChangeActeltoHilfAlleProfiles = tmpProfilCode;
     // The Schedule group comes first: a location restriction check (10), three restriction combos
     // (99), then for each weekday an on/off switch (3) with a start and an end time (4).
     HilfString0 = "CheckLocationRestrictionForTProfile"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboScheduleLocRestriction1"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboScheduleLocRestriction2"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboScheduleLocRestriction3"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Weekdays are numbered 01 to 07 from Monday, so StartTimeItem01 and EndTimeItem01 follow
     // OnOffMonday and the 07 items follow OnOffSunday.
     HilfString0 = "OnOffMonday"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "StartTimeItem01"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "EndTimeItem01"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffTuesday"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "StartTimeItem02"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "EndTimeItem02"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWednesday"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "StartTimeItem03"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "EndTimeItem03"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffThursday"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "StartTimeItem04"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "EndTimeItem04"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffFriday"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "StartTimeItem05"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "EndTimeItem05"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSaturday"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "StartTimeItem06"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "EndTimeItem06"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSunday"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "StartTimeItem07"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "EndTimeItem07"; HilfDatenbankpath = "Schedule"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // ComboExistingSaves is the only item in the method passed 9.
     HilfString0 = "ComboExistingSaves"; HilfDatenbankpath = "TORRERO"; HilfsvariableIntegersave = 9; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Wallpaper is the largest per-profile group. It holds four check boxes (10), an initial set
     // and a directory set of on/off entries (3), one time entry, and order combos (66) with
     // filter texts (5).
     HilfString0 = "CheckWallpaperNoChange"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckWallpaperInitial"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckWallpaperScheduled"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckWallpaperWeather"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialPortrait"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialPortraitWide"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialPortraitVeryWide"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialLandscape"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialLockscreen"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialAllTabsPortrait"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialAllTabsLandscape"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialPortraitForelayer"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialPortraitToday"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialPortraits2u2"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperInitialLandscapes2u2"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // TimeWallpaper is passed 4, the same code as the schedule times.
     HilfString0 = "TimeWallpaper"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 4; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirPortrait"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirPortraitWide"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirPortraitVeryWide"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirLandscape"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirLockscreen"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirAllTabsPortrait"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirAllTabsLandscape"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirPortraitForelayer"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirPortraitToday"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirPortraits2u2"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperDirLandscapes2u2"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckShowAdditionalWallpaperOptions"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Order combos and filter texts alternate in pairs. Their names do not always mirror each
     // other; for example, ComboWallpaperDirLandscapeAddFileOrder is followed by
     // TextWallpaperDirAllTabsLandscapeAddFilter. Each literal must therefore be kept as written.
     HilfString0 = "ComboWallpaperDirPortraitAddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirPortraitAddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirPortraitWideAddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirPortraitWideAddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirPortraitVeryWideAddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirPortraitVeryWideAddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirLockscreenAddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirLockscreenAddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirAllTabsPortraitAddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirAllTabsPortraitAddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirLandscapeAddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirAllTabsLandscapeAddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirForelayerAddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirPortraitForelayerAddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirPortraitTodayAddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirPortraitTodayAddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirPortraits2u2AddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirPortraits2u2AddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboWallpaperDirLandscapes2u2AddFileOrder"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TextWallpaperDirLandscapes2u2AddFilter"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 5; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Two radio entries (2), each followed by five on/off entries (3) for its picture set.
     HilfString0 = "RadioWallpaperWeather9pics"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 2; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather9picsPortrait"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather9picsPortraitWide"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather9picsLockscreen"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather9picsForelayer"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather9picsPortraits2u2"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "RadioWallpaperWeather44pics"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 2; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather44picsPortrait"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather44picsPortraitWide"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather44picsLockscreen"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather44picsForelayer"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWallpaperWeather44picsPortraits2u2"; HilfDatenbankpath = "Wallpaper"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Sense group: an overall switch (3), four update-rate combos passed 6, and four on/off
     // entries passed 33 rather than 3.
     HilfString0 = "SenseOnOffAtAll"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboSenseWeatherUpdateRate"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 6; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboSenseStockUpdateRate"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 6; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboSenseQuickGPSUpdateRate"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 6; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboSenseStateIconUpdateTout"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 6; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSenseShowWeatherAnimation"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSenseLockProximity"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSenseStateProximity"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSenseStateProximityRelight"; HilfDatenbankpath = "Sense"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Data group: the group switch is passed 3, and every connection switch after it is passed
     // 33.
     HilfString0 = "DataOnOffAtAll"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffGPRS"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWIFI"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffBluetoothHidden"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffBluetooth"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOff3G"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffNetwork"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffFlightmode"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffPhone"; HilfDatenbankpath = "Data"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Data_Part2 mixes 3 and 33 from item to item, plus one numeric entry (7). The code belongs
     // to the individual item, not to the group.
     HilfString0 = "DataPermanentOnOffAtAll"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffNetworkModeIfRoaming"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffNoGPRSIfRoaming"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffAskMeIfRoaming"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffGPRSAllowed"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffGPRSAlwaysOn"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWIFIAllowed"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffDisconnectGPRSifWIFI"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWifiNoStandby"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffWifiNoStandbyOnACPower"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffIdleDataDisconnectGPRS"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "NumIdleDataDisconnect"; HilfDatenbankpath = "Data_Part2"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Power group: the backlight percentages are track items passed 8, and the timeouts are
     // combos passed 66.
     HilfString0 = "PowerOnOffAtAll"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckChangeBrightnessAllowed"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffAutoSensor"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TrackItemBacklightPercentBattery"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 8; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TrackItemBacklightPercentAc"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 8; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "NumHWKeysEnlightTout"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 7; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboPowerBattBacklightOffTout"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboPowerBattDeviceOffTout"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboPowerAcBacklightOffTout"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboPowerAcDeviceOffTout"; HilfDatenbankpath = "Power"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // System group: an overall switch (3), four radio entries (2), three track items (8), five
     // tone file combos (99), a notification combo (66) and four on/off entries passed 33.
     HilfString0 = "SystemOnOffAtAll"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "RadioProfileNormal"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 2; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "RadioProfileVibrate"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 2; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "RadioProfileMuted"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 2; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "RadioProfileAutomatic"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 2; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffOneVolume"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TrackItemProfile01"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 8; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TrackItemProfile02"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 8; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "TrackItemProfile03"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 8; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboRingToneFile"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboRemindToneFile"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboSMSToneFile"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboEmailToneFile"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboVoicemailToneFile"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboSystemPopupNotifications"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSystemHTCBePolite"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSystemHTCEnablePktMode"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSystemHTCConnectingVibration"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "OnOffSystemHTCReduceNoiseInCall"; HilfDatenbankpath = "System"; HilfsvariableIntegersave = 33; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // The Execute group holds six check entries, all passed 10.
     HilfString0 = "CheckItemTORREROQuicklinks1"; HilfDatenbankpath = "Execute"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckItemTORREROQuicklinks2"; HilfDatenbankpath = "Execute"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckItemTORREROQuicklinks3"; HilfDatenbankpath = "Execute"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckItemTORREROQuicklinksKill1"; HilfDatenbankpath = "Execute"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckItemTORREROQuicklinksKill2"; HilfDatenbankpath = "Execute"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "CheckItemTORREROQuicklinksKill3"; HilfDatenbankpath = "Execute"; HilfsvariableIntegersave = 10; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // ThirdParty is the last group in each profile section. The profile element is closed after
     // its service combos (66).
     HilfString0 = "ThirdPartyOnOffAtAll"; HilfDatenbankpath = "ThirdParty"; HilfsvariableIntegersave = 3; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboItemThirdPartyEmailSync1"; HilfDatenbankpath = "ThirdParty"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboItemThirdPartyEmailSync2"; HilfDatenbankpath = "ThirdParty"; HilfsvariableIntegersave = 99; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboItemThirdPartyServiceWMLL"; HilfDatenbankpath = "ThirdParty"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboItemThirdPartyServiceMachCell"; HilfDatenbankpath = "ThirdParty"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     HilfString0 = "ComboItemThirdPartyServiceWindowsLiveSync"; HilfDatenbankpath = "ThirdParty"; HilfsvariableIntegersave = 66; SaveCHTSSettingsOneItem(ref xmlDoc, HilfString0, HilfsvariableIntegersave, ChangeActeltoHilfAlleProfiles, HilfDatenbankpath);
     // Ends the current profile element. Without it, each following profile would nest inside the
     // previous one.
     xmlDoc.WriteEndElement();
    }
    // Stage 30 covers closing the root, the document and the file.
    errorID = 30;
    // Closes CHTS, the root opened before the Child section.
    xmlDoc.WriteEndElement();
    // WriteEndDocument would also close any element still open, but by this point every start tag
    // has been matched.
    xmlDoc.WriteEndDocument();
    // Flush pushes buffered output to the file before Close. A write error at this point is still
    // caught and reported as 30.
    xmlDoc.Flush();
    // Releases the file. On this success path the .sich backup stays next to the new file.
    xmlDoc.Close();
    // 0 is returned only after the whole document has been written and closed.
    return 0;
   }
      catch
   {
    // Builds the message from localized texts, with errorID in the middle. After a failure in the
    // RunMode section, for example, the number shown is 17.
    string HilfStringmsgbox = lang.Get("ICM_SETTINGSCOULDNTSAVED") + ". " + lang.Get("ICM_ERROR") + ": " + errorID.ToString() + "." + lang.Get("ICM_PLZREPORTXDADEVS");
    // The dialog appears before the restore is attempted. It therefore shows errorID as it stood
    // at the failure, never the value with 1000 added that may be returned.
    SenseMessageBox.Show(HilfStringmsgbox, "CHTS - " + lang.Get("ICM_ERROR"), SenseMessageBoxButtons.OK); // fail
    try
    {
     // The writer is closed first because it still holds the partly written file open, and copying
     // the backup over it would otherwise fail. When the failure came before the writer existed,
     // xmlDoc is null and nothing is closed.
     if (xmlDoc != null) xmlDoc.Close();
    }
    catch { }
    try
    {
     // Copies the backup over the partial file. If no backup was made during this call, whatever
     // .sich file already exists at that path is what gets copied.
     File.Copy(CHTSSettingsXmlPath + ".sich", CHTSSettingsXmlPath, true);
    }
    catch
    {
     // A failed restore adds 1000 to the stage, which gives 1007 to 1030. In those cases the
     // settings file may be left partial or empty.
     errorID = 1000 + errorID;
    }
    // A nonzero value always reaches the caller from here. errorID is already 7, or at least 12,
    // before anything in the write phase can throw.
    return errorID;
   }
 }
    }
}
