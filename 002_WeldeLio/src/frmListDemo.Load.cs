/*
 * Sets up the main list form on load: it wires the list's child-panel events and scroll tuning,
 * loads menu captions through the language object, and opens the WeldeLio and related registry
 * keys that the rest of the class shares as fields. It then reads stored settings and current
 * location state, asks the user a few setup questions, and turns bit-coded mode values into the
 * ComboCellMode and ComboWifiMode settings. It also publishes localized quick-link captions and
 * program paths to regkeyManila, and checks the device type once after a new install. Last, it
 * fills senseListCtrl between BeginUpdate and EndUpdate and, for the -onlylocoreminder argument,
 * opens the reminder panel at once.
 */
using System;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using static VelriTro.frmListDemo;
using WeldeLio_Language = VelriTro.VelriTro_Language;

namespace WeldeLio
{
    public partial class frmListDemo : System.Windows.Forms.Form
    {
		/// <summary>
		/// Runs once when the form loads. Nearly every later step reads fields set here, so the
		/// order matters: lang must exist before any caption, the registry keys before any setting,
		/// and BeginUpdate must come before the first AddItem.
		/// </summary>
		private void frmListDemo_Load(object sender, System.EventArgs e)
		{
			// The three child-panel handlers are attached before any item is added, so the
			// ShowChildren call at the end of this method is already routed through them.
			senseListCtrl.OnBeforeShowItemChildren += new SenseListControl.BeforeShowItemChildrenHandler(OnBeforeShowItemChildren);
			senseListCtrl.OnShowItemChildren += new SenseListControl.ShowItemChildrenHandler(OnShowItemChildren);
			senseListCtrl.OnHideItemChildren += new SenseListControl.HideItemChildrenHandler(OnHideItemChildren);
			senseListCtrl.MinimumMovement = 12;
			senseListCtrl.ThreadSleep = 100;
            senseListCtrl.Velocity = (float)0.85;
            senseListCtrl.Springback = (float)0.35;
			senseListCtrl.BeginUpdate();
			// Every caption and message below comes from this object, so it has to be created
			// before the first lang.Get call.
			lang = new WeldeLio_Language();
			string tmp_s = "";
			tmp_s = lang.Get("IDLC_EXIT");
			// A result that still begins with "IDLC_" is treated as untranslated, so the existing
			// menu text and the nameLang field keep their values. The three menu texts set just
			// after this are assigned without that check.
			if (tmp_s.StartsWith("IDLC_") == false)
			{
				nameLangExit = tmp_s;
				mnuExit.Text = nameLangExit;
			}
			tmp_s = lang.Get("IDLC_MENU");
			if (tmp_s.StartsWith("IDLC_") == false)
			{
				nameLangMenu = tmp_s;
				mnuMenu.Text = nameLangMenu;
			}
			mnuBackupRestoreSettings.Text = lang.Get("IDLC_BACKUPRESTORESETTINGS");
			mnuXCellList.Text = lang.Get("IDLC_XCELLLIST");
			mnuLocoReminder.Text = lang.Get("IDLC_LOCOREMINDER");
			// Only the first argument is looked at. If it is exactly "-onlylocoreminder", the
			// logging prompt further down is skipped and the reminder panel is opened at the end
			// of the method.
			if (copyargs.Length > 0)
			{
				if (copyargs[0] == "-onlylocoreminder")
				{
					isParameterOnlyLocoReminder = true;
				}
			}
			// CreateSubKey opens each key or creates it when it is missing. These keys stay open
			// as fields, because later code in this method and other handlers read and write
			// through them.
			regkeyWeldeLio = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WeldeLio");
			regkeyWeldeLioLocation = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\Location");
			regkeyWeldeLioRecord = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\Record");
			regkeyWeldeLioNames = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\Names");
			regkeyWeldeLioSettings = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WeldeLio\\Settings");
			regkeyCHTS = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
			regkeyManila = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");
			regkeyWeldeLioCurrentWlan = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\CurrentWlan");
			regkeyWeldeLioLocationWlan = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\LocationWlan");
			regkeyWeldeLioXCell = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\XCell");
            regkeyWeldeLioLocoReminder = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\LocoReminder");
			// If no InstallDir value is stored, the default path is used. instDir is later used to
			// build the callLoco program path.
			instDir = (string)regkeyCHTS.GetValue("InstallDir", "\\program files\\VelriTro");
			int AskForCHTSError = 0;
			try
			{
				// The cast is wrapped in try because a stored value that is not a DWORD would
				// throw. Any failure counts as 0, which skips the whole check below.
				AskForCHTSError = (int)regkeyWeldeLio.GetValue("AskForCHTSError", 0);
			}
			catch
			{
				AskForCHTSError = 0;
			}
			if (AskForCHTSError == 1)
			{
				bool NoError = false;
				int ManilaState_HomeTabIsActive = 99;
				try
				{
					// 99 is the default returned when the value is absent, so any other value
					// proves the value exists and sets NoError.
					ManilaState_HomeTabIsActive = (int)regkeyManila.GetValue("CHTI.ManilaState.HomeTabIsActive", 99);
					if (ManilaState_HomeTabIsActive != 99)
					{
						NoError = true;
					}
				}
				catch
				{ }
				if (NoError == false)
				{
					try
					{
						string msgtext = lang.Get("IDLC_NOCHTFOUND");
						// Yes closes the program: the list control is disposed, Application.Exit
						// is called, and the return keeps the rest of Load from running. No clears
						// the flag so the question is not asked again. Any exception from the
						// dialog is swallowed and loading goes on.
						DialogResult returnbutton = SenseAPIs.SenseMessageBox.Show(msgtext, "WeldeLio", SenseMessageBoxButtons.YesNo);
						if (returnbutton == DialogResult.No)
						{
							regkeyWeldeLio.SetValue("AskForCHTSError", 0);
						}
						else
						{
							this.senseListCtrl.Dispose();
							Application.Exit();
							return;
						}
					}
					catch
					{ }
				}
				// The second check runs even if the user answered No above, so one load can show
				// both questions.
				bool NoError2 = false;
				try
				{
					string chtsVersion = "";
					// "gibbetnet" is only a sentinel default. It means no Version value exists,
					// and any other stored string counts as found.
					chtsVersion = (string)regkeyCHTS.GetValue("Version", "gibbetnet");
					if (chtsVersion != "gibbetnet")
					{
						NoError2 = true;
					}
				}
				catch
				{ }
				if (NoError2 == false)
				{
					try
					{
						string msgtext = lang.Get("IDLC_NOCHTSFOUND");
						DialogResult returnbutton = SenseAPIs.SenseMessageBox.Show(msgtext, "WeldeLio", SenseMessageBoxButtons.YesNo);
						if (returnbutton == DialogResult.No)
						{
							regkeyWeldeLio.SetValue("AskForCHTSError", 0);
						}
						else
						{
							this.senseListCtrl.Dispose();
							Application.Exit();
							return;
						}
					}
					catch
					{ }
				}
				// The flag is cleared silently only when both checks passed. If either one failed
				// and the user answered No, it was already cleared inside that branch.
				if (NoError == true)
				{
					if (NoError2 == true)
					{
						try
						{
							regkeyWeldeLio.SetValue("AskForCHTSError", 0);
						}
						catch
						{ }
					}
				}
			}
			// These settings are read without a try. The defaults (1, 0, 0, 60, 25, 45 and 1900)
			// apply only when a value is absent.
			setNewRecordStarted = (int)regkeyWeldeLio.GetValue("set.NewRecordStarted", 1);
			setRecordEndHigh = (int)regkeyWeldeLio.GetValue("set.RecordEndHigh", 0);
			setRecordEndLow = (int)regkeyWeldeLio.GetValue("set.RecordEndLow", 0);
			setRecordEndTimeout = (int)regkeyWeldeLio.GetValue("set.RecordEndTimeout", 60);
            setRecordCellTimeout = (int)regkeyWeldeLio.GetValue("set.RecordCellTimeout", 25);
            saveCellTimeout = (int)regkeyWeldeLio.GetValue("save.CellTimeout", 45);
            saveCellTimeoutIdle = (int)regkeyWeldeLio.GetValue("save.CellTimeoutIdle", 1900);
			// The location mode read here is decoded as bit flags further down into the cell
			// lookup and record states.
			curLocationMode = (int)regkeyManila.GetValue("CHTI.CHTL.Mode", 0);
			curLocationName = (string)regkeyManila.GetValue("CHTI.CHTL.Location", "?");
			curLocationIcon = (string)regkeyManila.GetValue("CHTI.CHTL.LocationIcon", "\\windows\\weldelio_unknown.png");
			curLocationTowerId = (string)regkeyManila.GetValue("CHTI.State.Cell", "?");
			curStateCellMinimumTimeout = (int)regkeyManila.GetValue("TORRERO.State.CellMinimumTimeout", 0);
			curStateTimeout = (int)regkeyManila.GetValue("CHTI.State.Timeout", 0);
			curStateTimeoutIdle = (int)regkeyManila.GetValue("CHTI.State.TimeoutIdle", 0);
            // A stored or default value of 2 is treated as not yet set. It is rewritten as 1 in
            // both the registry and the field, so the question below only appears when the value
            // is exactly 0.
            curLocationActivation = (int)regkeyManila.GetValue("CHTI.CHTL.LocationActivation", 2);
			if (curLocationActivation == 2)
			{
				regkeyManila.SetValue("CHTI.CHTL.LocationActivation", 1);
				curLocationActivation = 1;
			}
            curGoodNiteMode = (int)regkeyWeldeLio.GetValue("locostate.GoodNiteModeActive", 0);
            curLocaLogging = (int)regkeyWeldeLioSettings.GetValue("OnOffLogLocChanges", 0);
            curWifiLocationMode = (int)regkeyManila.GetValue("CHTI.CHTL.WifiMode", 0);
            curIdentifyReason = (int)regkeyWeldeLio.GetValue("identifyreason", 0);
            bytecurIdentifyReason = (Byte)curIdentifyReason;
			try
			{
				// When activation is 0, the user is asked. Yes turns it on in both keys, No only
				// records 0 in OnOffLocationActivation. Any other value records 1. The prompt's
				// text is the localized string with "?" added.
				if ( curLocationActivation == 0 )
				{
					string msgtext = lang.Get("IDLC_LOCACTTEXT") + "?";
					DialogResult returnbutton = SenseAPIs.SenseMessageBox.Show(msgtext, "WeldeLio", SenseMessageBoxButtons.YesNo);
					if (returnbutton == DialogResult.Yes)
					{
                        regkeyWeldeLioSettings.SetValue("OnOffLocationActivation", 1);
						regkeyManila.SetValue("CHTI.CHTL.LocationActivation", 1);
					}
                    else
                    {
                        regkeyWeldeLioSettings.SetValue("OnOffLocationActivation", 0);
                    }
				}
                else
                {
                    regkeyWeldeLioSettings.SetValue("OnOffLocationActivation", 1);
                }
			}
			catch
			{ }
			// The logging prompt is skipped in reminder-only mode. Otherwise, when location-change
			// logging is on, Yes writes 0 to switch it off, and No leaves it on.
			if (isParameterOnlyLocoReminder == false)
			{
				try
				{
					if (curLocaLogging != 0)
					{
						string msgtext = lang.Get("IDLC_LOGGINGACTIVESWITCHOFF");
						DialogResult returnbutton = SenseAPIs.SenseMessageBox.Show(msgtext, "WeldeLio", SenseMessageBoxButtons.YesNo);
						{
							if (returnbutton == DialogResult.Yes)
							{
								regkeyWeldeLioSettings.SetValue("OnOffLogLocChanges", 0);
							}
						}
					}
				}
				catch
				{ }
			}
			// curIsLookup and curIsRecord are used again when the cell mode list item is built
			// further down.
			bool curIsLookup = false;
			bool curIsRecord = false;
			// The cast keeps only the low 8 bits of curLocationMode, and only bits 1 and 8 are
			// tested.
			Byte curIsLookupbyte = (byte)curLocationMode;
			if (curLocationMode == 0)// off
			{
				try
				{
					regkeyWeldeLioSettings.SetValue("ComboCellMode", 0);
				}
				catch
				{ }
			}
			else
			{
				byte curIsLookupbyteVergleich = 1;
				// Example: a mode of 9 has both bit 1 and bit 8 set, so lookup and record are both
				// true. Record wins, and ComboCellMode becomes 2. A mode of 1 gives 1, and a mode
				// of 4 has neither bit, so it gives 0.
				if ((curIsLookupbyte & curIsLookupbyteVergleich) != 0)
				{
					curIsLookup = true;
				}
				curIsLookupbyteVergleich = 8;
				if ((curIsLookupbyte & curIsLookupbyteVergleich) != 0)
				{
					curIsRecord = true;
				}
				if ( curIsRecord == true )
				{
					try
					{
						regkeyWeldeLioSettings.SetValue("ComboCellMode", 2);
					}
					catch
					{ }
				}
				else if ( curIsLookup == true )
				{
					try
					{
						regkeyWeldeLioSettings.SetValue("ComboCellMode", 1);
					}
					catch
					{ }
				}
				else
				{
					try
					{
						regkeyWeldeLioSettings.SetValue("ComboCellMode", 0);
					}
					catch
					{ }
				}
			}
			bool curIsWifiLookup = false;
			bool curIsWifiLookupIfXCell = false;
			// This is decoded the same way as the cell mode, but bit 2 marks wifi lookup only in
			// an XCell. Example: 3 sets both flags, and the XCell flag wins, giving ComboWifiMode
			// 2. A mode of 1 gives 1, and a mode of 4 gives 0.
			Byte curIsWifiLookupbyte = (byte)curWifiLocationMode;
			if (curWifiLocationMode == 0)// off
			{
				try
				{
					regkeyWeldeLioSettings.SetValue("ComboWifiMode", 0);
				}
				catch
				{ }
			}
			else
			{
				byte curIsLookupbyteVergleich = 1;
				if ((curIsWifiLookupbyte & curIsLookupbyteVergleich) != 0)
				{
					curIsWifiLookup = true;
				}
				curIsLookupbyteVergleich = 2;
				if ((curIsWifiLookupbyte & curIsLookupbyteVergleich) != 0)
				{
					curIsWifiLookupIfXCell = true;
				}
				if ( curIsWifiLookupIfXCell == true )
				{
					try
					{
						regkeyWeldeLioSettings.SetValue("ComboWifiMode", 2);
					}
					catch
					{ }
				}
				else if ( curIsWifiLookup == true )
				{
					try
					{
						regkeyWeldeLioSettings.SetValue("ComboWifiMode", 1);
					}
					catch
					{ }
				}
				else
				{
					try
					{
						regkeyWeldeLioSettings.SetValue("ComboWifiMode", 0);
					}
					catch
					{ }
				}
			}
			// Each subkey under Names is one location description. Names starting with "?" are
			// left out, the same marker the current location name uses for an unknown location.
			string[] locoNames = regkeyWeldeLioNames.GetSubKeyNames();
			foreach (string item in locoNames)
			{
				if (item.StartsWith("?") == false)
				{
					locoNameList.Add(item);
				}
			}
			try
			{
				// Sorting sets the order of the location items added at the end of the method. A
				// sorting error is ignored and the registry order is kept.
				locoNameList.Sort();
			}
			catch
			{ }
            SensePanelMoreItem tmpSensePanelMoreItem;
            int locoNameActive;
            {
                string msgtext = "";
                // A null or very short value (under 4 characters) counts as unset and is replaced
                // by the default program path, which is stored back. A longer existing path is
                // kept.
                msgtext = (string)regkeyManila.GetValue("CHTI.CHTL.callLoco", "");
				if (msgtext == null) { msgtext = ""; }
				if (msgtext.Length < 4)
				{
					msgtext = instDir + "\\WeldeLio.exe";
					regkeyManila.SetValue("CHTI.CHTL.callLoco",msgtext);
				}
                msgtext = (string)regkeyManila.GetValue("CHTI.CHTL.callLoca", "");
				if (msgtext == null) { msgtext = ""; }
				if (msgtext.Length < 4)
				{
					msgtext = @"\windows\chtloca.exe";
					regkeyManila.SetValue("CHTI.CHTL.callLoca",msgtext);
				}
                // Each caption below falls back to an English default if the translation is
                // missing (it still begins with "IDLC_") or is shorter than 2 characters. It is
                // then written to the registry, so the stored text is never empty.
                msgtext = lang.Get("IDLC_CLOSETHISREMINDER");
				if ((msgtext.StartsWith("IDLC_")) || (msgtext.Length < 2))
				{
					msgtext = "Close";
				}
                regkeyWeldeLio.SetValue("zLangCloseThisReminder",msgtext);
                msgtext = lang.Get("IDLC_KEEPREMINDER");
				if ((msgtext.StartsWith("IDLC_")) || (msgtext.Length < 2))
				{
					msgtext = "Keep Reminder?";
				}
                regkeyWeldeLio.SetValue("zLangKeepReminder",msgtext);
                msgtext = lang.Get("IDLC_LOCATION");
				if ((msgtext.StartsWith("IDLC_")) || (msgtext.Length < 2))
				{
					msgtext = "Location";
				}
                regkeyManila.SetValue("CHTI.CHTL.QL_CURRENTLOCATION",msgtext);
                msgtext = lang.Get("IDLC_UPDATELOCATION");
				if ((msgtext.StartsWith("IDLC_")) || (msgtext.Length < 2))
				{
					msgtext = "Update Location";
				}
                regkeyManila.SetValue("CHTI.CHTL.QL_UPDATELOCATION",msgtext);
                msgtext = lang.Get("IDLC_LOCOREMINDER");
				if ((msgtext.StartsWith("IDLC_")) || (msgtext.Length < 2))
				{
					msgtext = "LocoReminder";
				}
                regkeyManila.SetValue("CHTI.CHTL.QL_LOCOREMINDER",msgtext);
                msgtext = lang.Get("IDLC_LOCATIONACTIVATION");
				if ((msgtext.StartsWith("IDLC_")) || (msgtext.Length < 2))
				{
					msgtext = "Location activation";
				}
                regkeyManila.SetValue("CHTI.CHTL.QL_LOCATIONACTIVATION",msgtext);
                // The three quick-link icon paths are written on every load, replacing whatever
                // was stored before.
                regkeyManila.SetValue("CHTI.CHTL.UpdateLocationIcon",@"\windows\chtslocoquicklink_updatelocation.png");
                regkeyManila.SetValue("CHTI.CHTL.LocoReminderIcon",@"\windows\chtslocoquicklink_locoreminder.png");
                regkeyManila.SetValue("CHTI.CHTL.LocationActivationIcon",@"\windows\chtslocoswitch_Locationactivation.png");
            }
            {
                Microsoft.Win32.RegistryKey tmpregkeyMachCell;
                try
                {
                    tmpregkeyMachCell = null;
                    try
                    {
                        // MachCell counts as installed only if its service key exists under
                        // LocalMachine. The key is opened read-only and closed right away, because
                        // only its existence matters. Any error counts as not installed.
                        tmpregkeyMachCell = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Services\MachCell", false);
                        if (tmpregkeyMachCell != null)
                        {
                            isMachCellInstalled = true;
                            try
                            {
                                tmpregkeyMachCell.Close();
                            }
                            catch { }
                        }
                        else
                        {
                            isMachCellInstalled = false;
                        }
                    }
                    catch
                    {
                        isMachCellInstalled = false;
                    }
                }
                catch
                {
                    isMachCellInstalled = false;
                }
            }
            {
                // first, we check if CDMA Services enabled
                {
                    int zNewInstalled = 0;
                    int ComboGSMCDMAService = 0;
                    try
                    {
                        // zNewInstalled keeps the value read here for the rest of this block, even
                        // after the registry value is reset below. That local value decides
                        // whether the backup dialog opens.
                        zNewInstalled = (int)regkeyWeldeLio.GetValue("zNewInstalled", 0);
                        ComboGSMCDMAService = (int)regkeyWeldeLioSettings.GetValue("ComboGSMCDMAService", 0);
                        //
                        // before showing the backup settings dialog
                        // because there may be settings from the previous used software version
                        // we do a check for CDMA/MachCell
                        if (zNewInstalled == 1)
                        {
                            try
                            {
                                regkeyWeldeLio.SetValue("zNewInstalled", 0);
                            }
                            catch
                            {
                            }
                            try
                            {
                                Microsoft.Win32.RegistryKey tmpregkeyCheckIsCDMADevice;
                                tmpregkeyCheckIsCDMADevice = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"ControlPanel\Phone", false);
                                int FeaturesRegValue = 0;
                                string tmpTextMessage = "";
                                try
                                {
                                    try
                                    {
                                        // The Features value decides the branch by exact match
                                        // only. A missing or unreadable value becomes 0, which
                                        // falls into the unknown-device branch.
                                        FeaturesRegValue = (int)tmpregkeyCheckIsCDMADevice.GetValue("Features", 0);
                                    }
                                    catch
                                    {
                                        FeaturesRegValue = 0;
                                    }
                                    // The code's own comments class these two values as GSM, and
                                    // for them nothing is changed and no message is shown.
                                    if ( (FeaturesRegValue == 33998808) ||
                                         (FeaturesRegValue == 4372536) )
                                    {
                                        // GSM
                                        // everything normal
                                    }
                                    else
                                    {
                                        if ( (FeaturesRegValue == 178208) ||
                                             (FeaturesRegValue == 105301976) )
                                        {
                                            // CDMA
                                            try
                                            {
                                                // For the two values the code marks as CDMA, the
                                                // cell minimum timeout is set to 0 and
                                                // ComboGSMCDMAService to 10 whether or not MachCell
                                                // is installed. Only the text added to the message
                                                // differs.
                                                regkeyManila.SetValue("TORRERO.State.CellMinimumTimeout", 0);
                                            }
                                            catch
                                            {}
                                            tmpTextMessage = lang.Get("IDLC_CDMADETECTED");
                                            if (isMachCellInstalled == true)
                                            {
                                                tmpTextMessage += lang.Get("IDLC_LOCOSWITCHEDTOMACHCELLSERVICE");
                                                try
                                                {
                                                    regkeyWeldeLioSettings.SetValue("ComboGSMCDMAService", 10);
                                                }
                                                catch
                                                { }
                                            }
                                            else
                                            {
                                                tmpTextMessage += lang.Get("IDLC_YOUNEEDMACHCELLSERVICE") + lang.Get("IDLC_PLZLOOKINTOLOCOTHREAD");
                                                try
                                                {
                                                    regkeyWeldeLioSettings.SetValue("ComboGSMCDMAService", 10);
                                                }
                                                catch
                                                { }
                                            }
                                        }
                                        else
                                        {
                                            // not sure, as unknown device
                                            tmpTextMessage = lang.Get("IDLC_NOTSUREWHATSYOURDEVICE");
                                            // For an unknown device, a service setting of 0 is
                                            // changed to 5, and the message says so. Any other
                                            // existing value is kept, and the message says the
                                            // former settings are used.
                                            if (ComboGSMCDMAService == 0)
                                            {
                                                tmpTextMessage += lang.Get("IDLC_LOCOSWITCHTOORIGINALGSMWAYFORLOCALIZATION");
                                                try
                                                {
                                                    regkeyWeldeLioSettings.SetValue("ComboGSMCDMAService", 5);
                                                }
                                                catch
                                                { }
                                            }
                                            else
                                            {
                                                tmpTextMessage += lang.Get("IDLC_LOCOUSESYOURFORMERSETTINGS");
                                            }
                                        }
                                        // and now show
                                        try
                                        {
                                            // Every non-GSM branch reaches this one OK box, which
                                            // shows the text built above.
                                            SenseAPIs.SenseMessageBox.Show(tmpTextMessage, "WeldeLio", SenseMessageBoxButtons.OK);
                                        }
                                        catch
                                        {}
                                    }
                                }
                                catch
                                {}
                                try
                                {
                                    tmpregkeyCheckIsCDMADevice.Close();
                                }
                                catch
                                {}
                            }
                            catch
                            {}
                        }
                        try
                        {
                            // and now checking for installed software version
                            if (zNewInstalled != 0)
                            {
                                // The backup settings dialog opens for any nonzero value read at
                                // the start of this block, not only 1. If it throws, the stored
                                // flag is cleared so the dialog does not come back on the next
                                // start.
                                OnClickBackupSettings(null);
                            }
                        }
                        catch
                        {
                            try
                            {
                                regkeyWeldeLio.SetValue("zNewInstalled", 0);
                            }
                            catch { }
                        }
                    }
                    catch
                    {
                        try
                        {
                            regkeyWeldeLio.SetValue("zNewInstalled", 0);
                        }
                        catch { }
                    }
                }
                {
				bool LocoUrlhistory = false;
				string msgtext = "";
				// This builds the reason shown in the first divider. Deactivation and good-night
				// mode take priority. After that, the reason comes from the bits of the stored
				// identifyreason value.
				if (curLocationActivation == 0)
				{
					msgtext = lang.Get("IDLC_LASTLOCBEFOREDEACTIVATION");
				}
				else if (curGoodNiteMode == 1)
				{
					msgtext = lang.Get("IDLC_LASTLOCBEFOREGOODNITE");
				}
				else
				{
					byteIdentifyReasonvergleich = 16;
					// Without bit 16, the text is the last-identification wording. Example: 1
					// gives "last identification". With bit 16, bits 1, 2 and 4 are checked in
					// that order, so the first one set chooses cell, wifi, or wifi in XCell.
					if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
					{
						LocoUrlhistory = true;
					}
					if (LocoUrlhistory == false)
					{
						msgtext = msgtext + lang.Get("IDLC_LAST") + " " + lang.Get("IDLC_IDENTIFICATION");
					}
					else
					{
						byteIdentifyReasonvergleich = 1;
						if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
						{
							// Bit 32 chooses "current" over "last" for the cell case, while the
							// two wifi cases use bit 64. Example: 49 (16+1+32) gives "current
							// cell", and 18 (16+2) gives "last wifi".
							byteIdentifyReasonvergleich = 32;
							if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
							{
								msgtext = msgtext + lang.Get("IDLC_CURRENT") + " ";
							}
							else
							{
								msgtext = msgtext + lang.Get("IDLC_LAST") + " ";
							}
							msgtext = msgtext + lang.Get("IDLC_CELL");
						}
						else
						{
							byteIdentifyReasonvergleich = 2;
							if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
							{
								byteIdentifyReasonvergleich = 64;
								if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
								{
									msgtext = msgtext + lang.Get("IDLC_CURRENT") + " ";
								}
								else
								{
									msgtext = msgtext + lang.Get("IDLC_LAST") + " ";
								}
								msgtext = msgtext + lang.Get("IDLC_WIFI");
							}
							else
							{
								byteIdentifyReasonvergleich = 4;
								if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
								{
									byteIdentifyReasonvergleich = 64;
									if ((bytecurIdentifyReason & byteIdentifyReasonvergleich) != 0)
									{
										msgtext = msgtext + lang.Get("IDLC_CURRENT") + " ";
									}
									else
									{
										msgtext = msgtext + lang.Get("IDLC_LAST") + " ";
									}
									msgtext = msgtext + lang.Get("IDLC_WIFI") + " " + lang.Get("IDLC_IN") + " " + lang.Get("IDLC_XCELL");
								}
								else
								{
									// Bit 16 set with none of bits 1, 2 or 4 gives the
									// current-identification wording.
									msgtext = msgtext + lang.Get("IDLC_CURRENT") + " " + lang.Get("IDLC_IDENTIFICATION");
								}
							}
						}
					}
				}
				// The divider heading wraps the reason in brackets after the localized Location
				// label.
				topDividerItem1 = new SensePanelDividerItem("DividerItemMainTop1", lang.Get("IDLC_LOCATION") + " (" + lang.Get("IDLC_BECAUSEOF") + " " + msgtext + ")");
				senseListCtrl.AddItem(topDividerItem1);

                {
                    //an invisible panel to not show the keyboard while having focus
                    itmMainInvisibleBackupRestoreSettings = new SensePanelMoreItem("MainInvisibleBackupRestoreSettings");
                    itmMainInvisibleBackupRestoreSettings.ButtonAnimation = _buttonAnimation;
                    itmMainInvisibleBackupRestoreSettings.ProcessEntireButton = _processEntireButton;
                    itmMainInvisibleBackupRestoreSettings.PrimaryText = "INVISIBLE";
                    itmMainInvisibleBackupRestoreSettings.Height = 0;
                    itmMainInvisibleBackupRestoreSettings.Visible = false;
                    itmMainInvisibleBackupRestoreSettings.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                    senseListCtrl.AddItem(itmMainInvisibleBackupRestoreSettings);
                }
                {
                    //an invisible panel to not show the keyboard while having focus
                    itmMainInvisibleXCell = new SensePanelMoreItem("MainInvisibleXCell");
                    itmMainInvisibleXCell.ButtonAnimation = _buttonAnimation;
                    itmMainInvisibleXCell.ProcessEntireButton = _processEntireButton;
                    itmMainInvisibleXCell.PrimaryText = "INVISIBLE XCell";
                    itmMainInvisibleXCell.Height = 0;
                    itmMainInvisibleXCell.Visible = false;
                    itmMainInvisibleXCell.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                    senseListCtrl.AddItem(itmMainInvisibleXCell);
                }
                {
                    //an invisible panel to not show the keyboard while having focus
                    itmMainInvisibleLocoReminder = new SensePanelMoreItem("MainInvisibleLocoReminder");
                    itmMainInvisibleLocoReminder.ButtonAnimation = _buttonAnimation;
                    itmMainInvisibleLocoReminder.ProcessEntireButton = _processEntireButton;
                    itmMainInvisibleLocoReminder.PrimaryText = "INVISIBLE Loco Reminder";
                    itmMainInvisibleLocoReminder.Height = 0;
                    itmMainInvisibleLocoReminder.Visible = false;
                    itmMainInvisibleLocoReminder.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                    senseListCtrl.AddItem(itmMainInvisibleLocoReminder);
                }
                    {
                        tmpSensePanelMoreItem = new SensePanelMoreItem("MainLocoLocation");
                        // The height is read from a freshly made item before anything changes it,
                        // so globalMoreHeight holds the default height of a list item.
                        globalMoreHeight = tmpSensePanelMoreItem.Height;
                        tmpSensePanelMoreItem.ButtonAnimation = _buttonAnimation;
                        tmpSensePanelMoreItem.ProcessEntireButton = _processEntireButton;
                        // A name starting with "?" marks an unknown location. It is shown with the
                        // localized unknown text and the "unknown" icon set instead of its own
                        // name.
                        if (curLocationName.StartsWith("?"))
                        {
                            tmpSensePanelMoreItem.PrimaryText = lang.Get("IDLC_UNKNOWN");
                        }
                        else
                        {
                            tmpSensePanelMoreItem.PrimaryText = curLocationName;
                        }
						string curComboIconFiles = "";
						{
							try
							{
								if (curLocationName.StartsWith("?"))
								{
									curComboIconFiles = "unknown";
								}
								else
								{
									// The icon set is read from the location's own subkey under
									// Names. CreateSubKey creates that subkey if it is missing,
									// and then the default "unknown" is used. Any error also falls
									// back to "unknown".
									Microsoft.Win32.RegistryKey tmpregkeyLocationName = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Names\" + curLocationName);
									curComboIconFiles = (string)tmpregkeyLocationName.GetValue("ComboIconFiles", "unknown");
									tmpregkeyLocationName.Close();
								}
							}
							catch
							{
								curComboIconFiles = "unknown";
							}
							temp_img = GetSmallerCHTLAppImage(curComboIconFiles);
							tmpSensePanelMoreItem.Thumbnail = temp_img;
						}
                        tmpSensePanelMoreItem.SecondaryText = lang.Get("IDLC_CURRENTLOCATION");
                        tmpSensePanelMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                        senseListCtrl.AddItem(tmpSensePanelMoreItem);
                        // globalMainMoreItemList collects each visible main item in the order
                        // added: the current location, the two modes, settings, and then each
                        // named location. The hidden items are not in it.
                        globalMainMoreItemList.Add(tmpSensePanelMoreItem);
                    }
					{
						string tmpXCell;
						try
						{
							// A non-empty value under the current tower id in the XCell key labels
							// the id as an XCell, and an empty or missing value labels it as a
							// cell. If reading fails, the label is left out.
							tmpXCell = (string)regkeyWeldeLioXCell.GetValue(curLocationTowerId, "");
							if (tmpXCell == "")
							{
								topDividerItem2 = new SensePanelDividerItem("DividerItemMainTop2", lang.Get("IDLC_MODES") + " (" + lang.Get("IDLC_CURRENT") + " " + lang.Get("IDLC_CELLUPPER") + ": " + curLocationTowerId + ")");
							}
							else
							{
								topDividerItem2 = new SensePanelDividerItem("DividerItemMainTop2", lang.Get("IDLC_MODES") + " (" + lang.Get("IDLC_CURRENT") + " " + lang.Get("IDLC_XCELL") + ": " + curLocationTowerId + ")");
							}
						}
						catch
						{
							topDividerItem2 = new SensePanelDividerItem("DividerItemMainTop2", lang.Get("IDLC_MODES") + " (" + lang.Get("IDLC_CURRENT") + ": " + curLocationTowerId + ")");
						}
						senseListCtrl.AddItem(topDividerItem2);
					}
                    {
                            tmpSensePanelMoreItem = new SensePanelMoreItem("MainLocoModeCell");
                            tmpSensePanelMoreItem.ButtonAnimation = _buttonAnimation;
                            tmpSensePanelMoreItem.ProcessEntireButton = _processEntireButton;
                            // The same rule as ComboCellMode applies here: record goes before
                            // lookup, and anything else shows as off.
                            if (curIsRecord == true)
                            {
                                tmpSensePanelMoreItem.PrimaryText = lang.Get("IDLC_CELLRECORD");
                                temp_img = GetCHTLAppImage("recordon");
                            }
                            else if (curIsLookup == true)
                            {
                                tmpSensePanelMoreItem.PrimaryText = lang.Get("IDLC_CELLLOOKUP");
                                temp_img = GetCHTLAppImage("lookupon");
                            }
                            else
                            {
                                tmpSensePanelMoreItem.PrimaryText = lang.Get("IDLC_CELLOFF");
                                temp_img = GetCHTLAppImage("alloff");
                            }
                            tmpSensePanelMoreItem.Thumbnail = temp_img;
                            tmpSensePanelMoreItem.SecondaryText = lang.Get("IDLC_CURRENTMODE");
                            tmpSensePanelMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                            senseListCtrl.AddItem(tmpSensePanelMoreItem);
		                    {
		                        // 99 only means the value is absent. It is saved as 1 (enabled),
		                        // so the item is hidden only after the setting is explicitly 0. A
		                        // hidden item gets zero height as well, so it takes up no room in
		                        // the list.
		                        int zOnOffEnableAtAllCell = (int)regkeyWeldeLioSettings.GetValue("OnOffEnableAtAllCell", 99);
		                        if (zOnOffEnableAtAllCell == 99)
		                        {
		                            regkeyWeldeLioSettings.SetValue("OnOffEnableAtAllCell", 1);
		                            zOnOffEnableAtAllCell = 1;
		                        }
		                        if (zOnOffEnableAtAllCell == 0)
		                        {
		                            tmpSensePanelMoreItem.Height = 0;
		                            tmpSensePanelMoreItem.Visible = false;
		                        }
		                    }
                            globalMainMoreItemList.Add(tmpSensePanelMoreItem);
                        }
                    {
                            tmpSensePanelMoreItem = new SensePanelMoreItem("MainLocoModeWifi");
                            tmpSensePanelMoreItem.ButtonAnimation = _buttonAnimation;
                            tmpSensePanelMoreItem.ProcessEntireButton = _processEntireButton;
                            // The wifi in XCell mode goes before plain wifi lookup, as in
                            // ComboWifiMode. Both use the same "lookupon" icon and differ only in
                            // text.
                            if (curIsWifiLookupIfXCell == true)
                            {
                                tmpSensePanelMoreItem.PrimaryText = lang.Get("IDLC_WIFILOOKUPIFXCELL");
                                temp_img = GetCHTLAppImage("lookupon");
                            }
                            else if (curIsWifiLookup == true)
                            {
                                tmpSensePanelMoreItem.PrimaryText = lang.Get("IDLC_WIFILOOKUP");
                                temp_img = GetCHTLAppImage("lookupon");
                            }
                            else
                            {
                                tmpSensePanelMoreItem.PrimaryText = lang.Get("IDLC_WIFIOFF");
                                temp_img = GetCHTLAppImage("alloff");
                            }
                            tmpSensePanelMoreItem.Thumbnail = temp_img;
                            tmpSensePanelMoreItem.SecondaryText = lang.Get("IDLC_CURRENTWIFIMODE");
                            tmpSensePanelMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
		                    {
		                        // This follows the same rule as the cell item: a missing value is
		                        // saved as 1, and only 0 hides the wifi mode item.
		                        int zOnOffEnableAtAllWifi = (int)regkeyWeldeLioSettings.GetValue("OnOffEnableAtAllWifi", 99);
		                        if (zOnOffEnableAtAllWifi == 99)
		                        {
		                            regkeyWeldeLioSettings.SetValue("OnOffEnableAtAllWifi", 1);
		                            zOnOffEnableAtAllWifi = 1;
		                        }
		                        if (zOnOffEnableAtAllWifi == 0)
		                        {
		                            tmpSensePanelMoreItem.Height = 0;
		                            tmpSensePanelMoreItem.Visible = false;
		                        }
		                    }
                            senseListCtrl.AddItem(tmpSensePanelMoreItem);
                            globalMainMoreItemList.Add(tmpSensePanelMoreItem);
                        }
                    {
                        tmpSensePanelMoreItem = new SensePanelMoreItem("MainLocoSettings");
                        tmpSensePanelMoreItem.ButtonAnimation = _buttonAnimation;
                        tmpSensePanelMoreItem.ProcessEntireButton = _processEntireButton;
                        tmpSensePanelMoreItem.PrimaryText = lang.Get("IDLC_SETTINGS");
                        temp_img = GetCHTLAppImage("settings");
                        tmpSensePanelMoreItem.Thumbnail = temp_img;
                        tmpSensePanelMoreItem.SecondaryText = lang.Get("IDLC_GENERALSETTINGS");
                        tmpSensePanelMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                        senseListCtrl.AddItem(tmpSensePanelMoreItem);
                        globalMainMoreItemList.Add(tmpSensePanelMoreItem);
                    }
                    {
                        // The divider name takes the next counter value formatted with at least
                        // two digits. Example: a counter of 3 gives "DividerItem03", and
                        // _itmCounter is then 4.
                        senseListCtrl.AddItem(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDLC_LOCATIONDESCRIPTIONS")));
                        string curComboIconFiles;
                        string locoComment;
                        foreach (string s_LangLocationName in locoNameList)
                        {
                            tmpSensePanelMoreItem = new SensePanelMoreItem("MainLocoName" + s_LangLocationName);
                            tmpSensePanelMoreItem.ButtonAnimation = _buttonAnimation;
                            tmpSensePanelMoreItem.ProcessEntireButton = _processEntireButton;
                            tmpSensePanelMoreItem.PrimaryText = s_LangLocationName;

                            // Each location is assumed active unless its subkey stores OnOffActive
                            // as 0. Inactive locations get the localized not-active text in
                            // brackets before their comment.
                            locoNameActive = 1;
                            {
                                try
                                {
                                    // Icon set, comment and active flag come from the location's
                                    // subkey. If reading fails, the "unknown" icon set and an
                                    // empty comment are used.
                                    Microsoft.Win32.RegistryKey tmpregkeyLocationName = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WeldeLio\Names\" + s_LangLocationName);
                                    curComboIconFiles = (string)tmpregkeyLocationName.GetValue("ComboIconFiles", "unknown");
                                    locoComment = (string)tmpregkeyLocationName.GetValue("TextLocoComment", "");
									locoNameActive = (int)tmpregkeyLocationName.GetValue("OnOffActive", 1);
                                    tmpregkeyLocationName.Close();
                                }
                                catch
                                {
                                    curComboIconFiles = "unknown";
                                    locoComment = "";
                                }
                                temp_img = GetSmallerCHTLAppImage(curComboIconFiles);
								tmpSensePanelMoreItem.Thumbnail = temp_img;
								if (locoNameActive == 0)
								{
									locoComment = "(" + lang.Get("IDLC_NOTACTIVE") + ") " + locoComment;
								}
								tmpSensePanelMoreItem.SecondaryText = locoComment;
                            }

                            // Every location item shares OnClickShowKind with the other main
                            // items. The item name, "MainLocoName" plus the location name, tells
                            // the items apart.
                            tmpSensePanelMoreItem.OnClick += new SensePanelMoreItem.ClickEventHandler(OnClickShowKind);
                            senseListCtrl.AddItem(tmpSensePanelMoreItem);
                            globalMainMoreItemList.Add(tmpSensePanelMoreItem);
                        }
                    }
                    // EndUpdate ends the batch begun near the top, after the last item has been
                    // added.
                    senseListCtrl.EndUpdate();
                    // The keyboard panel is enabled for the list only now that the list is filled.
                    // Its EnabledChanged event is then sent to sip_EnabledChanged.
                    SIP.Enable(senseListCtrl.Handle);
                    sip.EnabledChanged += new EventHandler(sip_EnabledChanged);
					try
					{
						// In reminder-only mode, the hidden reminder item gets the focus and its
						// children are opened through the handlers wired at the start of Load,
						// without a tap. Any error here is ignored.
						if (isParameterOnlyLocoReminder == true)
						{
							this.senseListCtrl.FocusedItem = this.itmMainInvisibleLocoReminder;
							this.senseListCtrl.ShowChildren();
						}
					}
					catch
					{ }
                }
            }
        }
	}
}
