using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Xunit;
using static CHTS.Tests.TestSupport;

namespace CHTS.Tests
{
    // VelriTro's profile pages (Main<PROFILE> -> Child<PROFILE><Section>): a user changes an item and Save & Apply
    // writes it for that profile (CHTSSettings.xml, then HKCU\Software\VelriTro\<PROFILE>).
    public class VelriTroProfileTests : ProgramTest
    {
        /// <summary>
        /// The form is built on the first Open and reused by later ones in the same test.
        /// </summary>
        VelriTro.frmListDemo form;
        SenseListControl list;

        public VelriTroProfileTests()
        {
            // a machine that has run VelriTro before: storage card folder and install folder on this machine
            Installed();
        }

        // boxes answered as a user going on would; the settings are saved, not handed to TORREROMaster
        protected override DialogResult Answer(string text, SenseMessageBoxButtons buttons)
        {
            // Only a question starting with this text gets No; an OK message with the same start
            // still gets OK.
            return buttons != SenseMessageBoxButtons.OK && text.StartsWith("The settings were saved") ? DialogResult.No : base.Answer(text, buttons);
        }

        public override void Dispose()
        {
            if (form != null) form.Dispose();
            base.Dispose();
        }

        // starts VelriTro as Main does and opens a profile's page from the main list
        T Open<T>(string profile, string page, string item) where T : class
        {
            if (form == null)
            {
                form = new VelriTro.frmListDemo(new string[0]);
                form.Show();
                Application.DoEvents();
                list = ListOf(form);
            }
            // The profile's entry is opened from the main list, then the page.
            list.PerformClick(list["Main" + profile]);
            list.PerformClick(list["Child" + profile + page]);
            // A wrong page name fails here, not later as a null item.
            Assert.Equal("Child" + profile + page, list.ParentFocusedItem.Name);
            // Items are named profile + item; "as T" gives null when the item is of another type.
            return list[profile + item] as T;
        }

        // Menu > Save & Apply Settings
        void SaveAndApply()
        {
            MenuItem save = form.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>()).Single(m => m.Text == "Save & Apply Settings");
            save.PerformClick();
            Application.DoEvents();
            Assert.Empty(errors);
            // A save failure shows as a message box, not an exception, so the recorded texts are
            // checked too.
            Assert.DoesNotContain(asked, t => t.Contains("could not be saved"));
        }

        // what Save & Apply wrote: an element (a profile, Child...) of <SDCardCHTSPath>\CHTSSettings.xml
        string Saved(string element, string attr)
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            // "sd/_VelriTro\CHTSSettings.xml" is one file name inside the sd folder under Mono.
            using (FileStream f = File.OpenRead(Path.Combine(work, "sd/_VelriTro\\CHTSSettings.xml")))
                xml.Load(f);
            // The first child element with that name is used; GetAttribute returns "" for a
            // missing attribute, never null.
            return ((System.Xml.XmlElement)xml.DocumentElement[element]).GetAttribute(attr);
        }

        // the Tree dialog the code opened: the user walks down to <path> and taps OK
        string ChooseInTree(string path)
        {
            // This runs pending messages, so the dialog opened by the click is there.
            Application.DoEvents();
            VelriTro.Tree tree = Application.OpenForms.OfType<VelriTro.Tree>().Single();
            TreeNode node = tree.Controls.OfType<TreeView>().Single().Nodes[0];
            // Splitting on '/' with empty entries dropped means the leading "/" of an absolute
            // path adds no step; each node is expanded before its children are searched.
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == part);
            }
            node.TreeView.SelectedNode = node;
            // The first menu item is OK.
            tree.Menu.MenuItems[0].PerformClick();
            Application.DoEvents();
            return path;
        }

        [Fact]
        public void WallpaperFileAndFolderChosenInTheTreeExcludeEachOther()
        {
            Directory.CreateDirectory(Path.Combine(work, "pics"));
            File.WriteAllText(Path.Combine(work, "pics/sea.jpg"), "");
            // notes.txt is not a picture, so it is not listed beside sea.jpg.
            File.WriteAllText(Path.Combine(work, "pics/notes.txt"), "");

            SensePanelCheckboxItem initial = Open<SensePanelCheckboxItem>("GOODNITE", "Wallpaper", "CheckWallpaperInitial");
            SensePanelOnOffItem portrait = list["GOODNITEOnOffWallpaperInitialPortrait"] as SensePanelOnOffItem;
            Assert.False(portrait.Visible);
            list.PerformClick(initial);
            Assert.True(portrait.Visible);
            // Checking the initial wallpaper leaves "no change" off.
            Assert.Equal(ItemStatus.Off, (list["GOODNITECheckWallpaperNoChange"] as SensePanelCheckboxItem).Status);

            // the picture for the initial portrait wallpaper, chosen in the Tree dialog (it lists only pictures)
            list.PerformClick(portrait);
            ChooseInTree(Path.Combine(work, "pics/sea.jpg"));
            // GetFullPath is used because the item may show the path written differently.
            Assert.Equal(Path.Combine(work, "pics/sea.jpg"), Path.GetFullPath(portrait.SecondaryText));

            // a scheduled folder for the same screen switches the initial picture off
            list.PerformClick(list["GOODNITECheckWallpaperScheduled"]);
            SensePanelOnOffItem dir = list["GOODNITEOnOffWallpaperDirPortrait"] as SensePanelOnOffItem;
            list.PerformClick(dir);
            ChooseInTree(Path.Combine(work, "pics"));
            Assert.Equal(ItemStatus.Off, portrait.Status);

            // additional options of the folder
            SensePanelComboItem order = list["GOODNITEComboWallpaperDirPortraitAddFileOrder"] as SensePanelComboItem;
            // The folder's order option stays hidden until the additional options are shown.
            Assert.False(order.Visible);
            list.PerformClick(list["GOODNITECheckShowAdditionalWallpaperOptions"]);
            Assert.True(order.Visible);
            order.SelectedIndex = 1;

            SaveAndApply();
            Assert.Equal("1", Saved("GOODNITE", "CheckWallpaperInitial"));
            // Switched off, the portrait value is saved as "0" while its path is still kept in
            // _2nd.
            Assert.Equal("0", Saved("GOODNITE", "OnOffWallpaperInitialPortrait"));
            Assert.Equal(portrait.SecondaryText, Saved("GOODNITE", "OnOffWallpaperInitialPortrait_2nd"));
            Assert.Equal("1", Saved("GOODNITE", "OnOffWallpaperDirPortrait"));
            Assert.Equal(Path.Combine(work, "pics"), Path.GetFullPath(Saved("GOODNITE", "OnOffWallpaperDirPortrait_2nd")));
            Assert.Equal("1", Saved("GOODNITE", "ComboWallpaperDirPortraitAddFileOrder"));
        }

        [Fact]
        public void WallpaperUnchangedSwitchesTheOtherWaysOff()
        {
            // A profile's values are read from HKCU\Software\VelriTro\<PROFILE> when the form is
            // built, so they are set before Open.
            Set("Software\\VelriTro\\SPECIAL1", "SPECIAL1CheckWallpaperNoChange", 0);
            Set("Software\\VelriTro\\SPECIAL1", "SPECIAL1CheckWallpaperScheduled", 1);
            SensePanelCheckboxItem noChange = Open<SensePanelCheckboxItem>("SPECIAL1", "Wallpaper", "CheckWallpaperNoChange");
            // With scheduled on, the folder items are visible at first.
            SensePanelItemVisible(true, "SPECIAL1OnOffWallpaperDirLandscape");

            list.PerformClick(noChange);
            Assert.Equal(ItemStatus.Off, (list["SPECIAL1CheckWallpaperScheduled"] as SensePanelCheckboxItem).Status);
            SensePanelItemVisible(false, "SPECIAL1OnOffWallpaperDirLandscape");
            SensePanelItemVisible(false, "SPECIAL1TimeWallpaper");
        }

        void SensePanelItemVisible(bool visible, string name)
        {
            Assert.Equal(visible, ((SenseListItemBase)list[name]).Visible);
        }

        [Fact]
        public void SoundProfileVolumesAndToneAreSaved()
        {
            Directory.CreateDirectory(Path.Combine(work, "rings"));
            File.WriteAllText(Path.Combine(work, "rings/bell.wav"), "");
            // The audio folder is set before the start, so the ring-tone combo lists its files.
            Set("Software\\VelriTro\\Settings", "OnOffSettingsAudioFolder1_2nd", Path.Combine(work, "rings"));

            SensePanelRadioItem vibrate = Open<SensePanelRadioItem>("SPARETIME", "System", "RadioProfileVibrate");
            list.PerformClick(vibrate);
            Assert.Equal(ItemStatus.Off, (list["SPARETIMERadioProfileNormal"] as SensePanelRadioItem).Status);

            // one volume for ring and notifications: the notification trackbar takes the ring one along
            list.PerformClick(list["SPARETIMEOnOffOneVolume"]);
            (list["SPARETIMETrackItemProfile02"] as SensePanelTrackbarItem).Value = 5;
            // With one volume on, setting 02 moves 01 to the same value.
            Assert.Equal(5, (list["SPARETIMETrackItemProfile01"] as SensePanelTrackbarItem).Value);

            // a ring tone of the audio folder
            SensePanelComboItem ring = list["SPARETIMEComboRingToneFile"] as SensePanelComboItem;
            ring.SelectedIndex = ring.Items.FindIndex(i => i.Text == "bell.wav");
            // The label ends with " : " and the chosen file's full path.
            Assert.EndsWith(" : " + Path.Combine(work, "rings/bell.wav"), ring.LabelText);

            SaveAndApply();
            Assert.Equal("1", Saved("SPARETIME", "RadioProfileVibrate"));
            Assert.Equal("0", Saved("SPARETIME", "RadioProfileNormal"));
            Assert.Equal("1", Saved("SPARETIME", "OnOffOneVolume"));
            Assert.Equal("5", Saved("SPARETIME", "TrackItemProfile01"));
            Assert.Equal(Path.Combine(work, "rings/bell.wav"), Saved("SPARETIME", "ComboRingToneFile"));
        }

        [Fact]
        public void ARingToneNoLongerInTheAudioFolderLeavesTheListRepainting()
        {
            Directory.CreateDirectory(Path.Combine(work, "rings"));
            Set("Software\\VelriTro\\Settings", "OnOffSettingsAudioFolder1_2nd", Path.Combine(work, "rings"));
            Set("Software\\VelriTro\\SPARETIME", "SPARETIMEComboRingToneFile", Path.Combine(work, "rings/bell.wav")); // chosen once, deleted since

            SensePanelComboItem ring = Open<SensePanelComboItem>("SPARETIME", "System", "ComboRingToneFile");
            // No entry matches the saved file, so nothing is selected (-1) and the list is not
            // left in update mode.
            Assert.Equal(-1, ring.SelectedIndex);
            Assert.False(list.IsUpdating);
        }

        [Fact]
        public void AudioFolderIsChosenThroughTheTree()
        {
            string rings = Path.Combine(work, "rings");
            Directory.CreateDirectory(rings);
            Open<SensePanelOnOffItem>("SPARETIME", "System", "OnOffOneVolume");
            while (list.ParentFocusedItem != null) list.ShowParent();
            list.PerformClick(list["MainSettings"]);
            list.PerformClick(list["SettingsFolders"]);
            SensePanelOnOffItem folder = list["OnOffSettingsAudioFolder1"] as SensePanelOnOffItem;
            list.PerformClick(folder);
            ChooseInTree(rings);
            // rings is already absolute, so the shown text is compared as it is.
            Assert.Equal(rings, folder.SecondaryText);

            SaveAndApply();
            Assert.Equal(rings, Saved("Settings", "OnOffSettingsAudioFolder1_2nd"));
        }

        [Fact]
        public void ConnectionTogglesAnd3GWithoutWMLongLife()
        {
            // Wi-Fi set to "on" before; 3G left as it is
            Set("Software\\VelriTro\\NODATA", "NODATAOnOffWIFI", 1);
            // Both the value and its _33oo value start at 1.
            Set("Software\\VelriTro\\NODATA", "NODATAOnOffWIFI_33oo", 1);
            SensePanelOnOffItem atAll = Open<SensePanelOnOffItem>("NODATA", "Data", "DataOnOffAtAll");
            list.PerformClick(atAll);

            // tapping Wi-Fi's name: left as it is from now on
            SensePanelOnOffItem wifi = list["NODATAOnOffWIFI"] as SensePanelOnOffItem;
            // A leading space in the text marks an item left as it is; tapping the name adds it.
            Assert.False(wifi.SecondaryText.StartsWith(" "));
            list.PerformClick(wifi);
            Assert.StartsWith(" ", wifi.SecondaryText);

            // 3G needs WMLongLife (HKLM\Services\WMLongLife), which this machine has not
            SensePanelOnOffItem g3 = list["NODATAOnOff3G"] as SensePanelOnOffItem;
            list.PerformClick(g3);
            Assert.Contains("WMLongLife is not installed.", asked);
            Assert.Equal(ItemStatus.Off, g3.Status);

            SaveAndApply();
            Assert.Equal("1", Saved("NODATA", "DataOnOffAtAll"));
            // The tap turned the _33oo value from 1 to 0.
            Assert.Equal("0", Saved("NODATA", "OnOffWIFI_33oo"));
            Assert.Equal("0", Saved("NODATA", "OnOff3G"));
            Assert.Equal("0", Saved("NODATA", "OnOff3G_33oo"));
        }

        [Fact]
        public void ProgramChosenInManilaStartsAtTheSwitchAndARunningProcessIsWhitelisted()
        {
            // Manila's program list: a shortcut of the start menu; the stand-in manila.exe beside VelriTro (README)
            Directory.CreateDirectory(Path.Combine(work, "\\Windows\\Start Menu\\Programs"));
            string lnk = Path.Combine(work, "\\Windows\\Start Menu\\Programs/Notes.lnk");
            File.WriteAllText(lnk, "22#\"\\Windows\\notes.exe\"\r\n");
            // The copy sits in the working folder, where the program's relative path finds it.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "manila.exe"), Path.Combine(work, "manila.exe"));

            SensePanelButtonItem choose = Open<SensePanelButtonItem>("AFTERNOON", "Execute", "ButtonChooseExe");
            list.PerformClick(choose);
            // The id is needed to end the process as the user leaving Manila would.
            int manila = WaitForProcess("manila.exe");

            // the user picks "Notes" in Manila (it leaves the shortcut in CHTE.Temp) and VelriTro's window is active again
            Set("Software\\HTC\\Manila", "CHTE.Temp", lnk);
            // The value is set before the process ends and the window is activated, since
            // activation is when VelriTro reads it.
            System.Diagnostics.Process.GetProcessById(manila).Kill();
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
            Assert.Equal("\\Windows\\notes.exe", (list["AFTERNOONTextExecuteApp"] as SensePanelTextboxItem).Text);
            // The value is removed once read, so a later activation does not take it again.
            Assert.Null(Get("Software\\HTC\\Manila", "CHTE.Temp"));

            list.PerformClick(list["AFTERNOONButtonAddExeTo2"]);
            Assert.Equal(ItemStatus.On, (list["AFTERNOONCheckItemTORREROQuicklinks2"] as SensePanelCheckboxItem).Status);

            // whitelist: the running programs TORREROMaster lists (31 at most); one the user runs is offered and, chosen,
            // becomes a list entry
            using (System.Diagnostics.Process sleep = System.Diagnostics.Process.Start("sleep", "60"))
            {
                list.PerformClick(list["AFTERNOONButtonRefresh"]);
                sleep.Kill();
            }
            SensePanelComboItem processes = list["AFTERNOONComboWhitelistProcess"] as SensePanelComboItem;
            Assert.Contains("sleep", processes.Items.Select(i => i.Text));
            processes.SelectedText = "sleep";
            Assert.Equal("sleep", ((SenseListItemBase)list["AFTERNOONListWhitelistProcess1"]).PrimaryText);

            SaveAndApply();
            Assert.Equal("1", Saved("AFTERNOON", "CheckItemTORREROQuicklinks2"));
            Assert.Equal("\\Windows\\notes.exe", Saved("AFTERNOON", "CheckItemTORREROQuicklinks2_2nd"));
            Assert.Equal("0", Saved("AFTERNOON", "CheckItemTORREROQuicklinks1"));
        }

        // the id of the process started with <exe> in its command line (this machine's /proc)
        static int WaitForProcess(string exe)
        {
            // 50 tries of 100 ms give it about 5 s.
            for (int wait = 0; wait < 50; wait++)
            {
                foreach (string dir in Directory.GetDirectories("/proc"))
                {
                    int id;
                    // A process can end between listing and reading cmdline; that IOException is
                    // skipped.
                    try
                    {
                        // TryParse skips the non-numeric /proc entries; Contains is a substring
                        // test, so any process whose command line includes exe matches.
                        if (int.TryParse(Path.GetFileName(dir), out id) && File.ReadAllText(dir + "/cmdline").Contains(exe))
                            return id;
                    }
                    catch (IOException) { }
                }
                Thread.Sleep(100);
            }
            throw new Exception(exe + " was not started");
        }

        [Fact]
        public void ProfilePageHeaderShowsTheNameTheUserGaveTheProfile()
        {
            // The settings name is written Work4Me while the profile is WORK4ME.
            Set("Software\\VelriTro\\Settings", "SettingsTextProfileNameWork4Me", "Office");
            Open<SensePanelOnOffItem>("WORK4ME", "Schedule", "OnOffTuesday");
            SenseHeaderControl header = form.Controls.OfType<SenseHeaderControl>().Single();
            Assert.Equal("Office", header.Text);
            // The header keeps the profile's name after going back a level.
            list.ShowParent();
            Assert.Equal("Office", header.Text);
        }

        [Fact]
        public void ScheduleDaySwitchedOffHidesItsTimesAndMondayIsCopied()
        {
            SensePanelOnOffItem tuesday = Open<SensePanelOnOffItem>("WORK4ME", "Schedule", "OnOffTuesday");
            SensePanelTimeItem start = list["WORK4MEStartTimeItem02"] as SensePanelTimeItem;
            Assert.True(start.Visible);
            list.PerformClick(tuesday);
            Assert.False(start.Visible);
            // Besides Visible, a hidden item also has Height 0.
            Assert.Equal(0, start.Height);

            // Monday 22:30 to 06:15 ends on Tuesday; options show the copy buttons, Mon-Fri takes the times
            (list["WORK4MEEndTimeItem01"] as SensePanelTimeItem).Time = new Time(6, 15);
            (list["WORK4MEStartTimeItem01"] as SensePanelTimeItem).Time = new Time(22, 30);
            // A start of 22:30 after an end of 06:15 means the end falls on the next day.
            Assert.Equal("End Tuesday", (list["WORK4MEEndTimeItem01"] as SensePanelTimeItem).PrimaryText);
            SensePanelButtonItem copy = list["WORK4MEButtonCopyMoFr"] as SensePanelButtonItem;
            Assert.False(copy.Visible);
            list.PerformClick(list["WORK4MECheckShowSpecialScheduleOptions"]);
            Assert.True(copy.Visible);
            list.PerformClick(copy);

            // the profile's schedule switch off: clock icon off
            list.ShowParent();
            SensePanelOnOffItem schedule = list["ChildWORK4MEScheduleOnOff"] as SensePanelOnOffItem;
            // This switches the schedule on if needed, then off, so it ends off whatever its first
            // state.
            if (schedule.Status == ItemStatus.Off)
                list.PerformClick(schedule);
            list.PerformClick(schedule);

            SaveAndApply();
            Assert.Equal("0", Saved("WORK4ME", "OnOffTuesday"));
            // Times are saved as four digits hhmm: 22:30 becomes "2230" and 06:15 becomes "0615".
            Assert.Equal("2230", Saved("WORK4ME", "StartTimeItem01"));
            // Copying Mon-Fri gives Friday (05) and Wednesday (03) Monday's times.
            Assert.Equal("2230", Saved("WORK4ME", "StartTimeItem05"));
            Assert.Equal("0615", Saved("WORK4ME", "EndTimeItem03"));
            // Saturday (06) is outside Mon-Fri and keeps 08:00.
            Assert.Equal("0800", Saved("WORK4ME", "StartTimeItem06"));
            // The profiles' schedule switches are saved under the "Child" element.
            Assert.Equal("0", Saved("Child", "ChildWORK4MEScheduleOnOff"));
        }
    }
}
