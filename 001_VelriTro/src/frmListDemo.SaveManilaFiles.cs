/*
 * Saves the current layout files to a directory on the storage card. The mode comes from shared
 * form flags that callers set before calling: saveBaselineNow, saveLayoutLikeBaselineNow,
 * isFullSense2Save and isFullTheme2Save. The tapped button also matters: the Prepare4Share button,
 * or a named slot button when no flag is set. The method checks the card, asks for confirmation
 * and works out a directory name, then creates or purges the target directory. It then writes
 * registry exports, quicklinks, add-ons and icons, optionally zips the *_manila files, and copies
 * every entry of ManilaFilesArray or prepare4shareManilaFilesArray. At the end it reports counts,
 * writes layout_description.txt and clears the mode flags, which most early returns also do.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.UITheme;
using ISenseListItem = StedySoft.SenseSDK.SenseListControl.ISenseListItem;
using Microsoft.Win32;
using StedySoft.SenseSDK.Controls;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.Utilities;
using System.Xml.Serialization;
using Microsoft.WindowsMobile.PocketOutlook;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.IO.Compression;
using Ionic.Zip;
using VelriTro.Properties;
using Drawing = System.Drawing;
using System.Drawing.Imaging;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
	/// <summary>
	/// Sender is the tapped SensePanelButtonItem. Its Name picks Prepare4Share or a slot, and its
	/// Text and LabelText are used as the progress display while files are copied.
	/// </summary>
	private void OnClickSaveManilaFiles(object Sender)
	{
	    SensePanelButtonItem mySPButtonItem = null;
	    SensePanelMoreItem mySPMoreItem = null;
	    // True when the target directory already existed and was kept. Then existing target files
	    // are deleted and copies overwrite. False after the directory is newly created or fully
	    // purged; then a file already present in the target is skipped.
	    bool directoryExistsReset = true;
	    bool isSaveCurrentIconData = false;
	    int iconCount = 0;
	    bool zipErrors = false;
	    // These two hold the button's Text and LabelText before they are replaced by progress
	    // messages, so both can be restored when saving ends or is cancelled.
	    string myLabelStr = "Save me :)";
	    string myLabelStr2 = "Save me :)";
	    bool isSaveButtonPrepare4Share = false;
	    bool isSourceWindows = true;
	    string sourceLayoutPath = "";
	    string targetLayoutPath = "";
	    // Reads the card path under the current-user key. If testeSDKarte returns 0, or anything
	    // here throws, the save is cancelled and the mode flags are cleared before returning.
	    RegistryKey rkk = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
	    try
	    {
		string sdkarte = (string)rkk.GetValue("SDCard");
		rkk.Close();
		int sdkarteok = testeSDKarte(sdkarte, false);
		if (sdkarteok == 0)
		{
		    saveBaselineNow = false;
		    saveLayoutLikeBaselineNow = false;
		    isFullSense2Save = false;
		    isFullTheme2Save = false;
		    return;
		}
	    }
	    catch
	    {
		saveBaselineNow = false;
		saveLayoutLikeBaselineNow = false;
		isFullSense2Save = false;
		return;
	    }

	    //generell
	    try
	    {
		// With a null Sender the cast yields null and reading Name throws. The empty catch
		// swallows that, so isSaveButtonPrepare4Share simply stays false.
		if ((Sender as SensePanelButtonItem).Name == "ButtonSavePrepare4Share")
		{
		    isSaveButtonPrepare4Share = true;
		    saveLayoutLikeBaselineNow = true;
		    
		    SensePanelMoreItem spmContainer = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
		    // FillFromManilaXML runs before the combo lookup. Single throws unless exactly one
		    // child has the name "ComboLayoutSourcesPrepare4Share", and the catch below then keeps
		    // only the flags already set.
		    FillFromManilaXML(ref spmContainer, "prepare4share", 2, false);
		    ISenseListItem firstElementOfCurrentDisplayedXmlLayout = spmContainer.Children.Single(i => i.Name == "ComboLayoutSourcesPrepare4Share");
		    SensePanelComboItem tmpSPComboItemSource = firstElementOfCurrentDisplayedXmlLayout as SensePanelComboItem;
		    // The value "windows" means files are taken from \windows. Any other choice points at
		    // a saved layout. For example, card "\Storage Card\" and selected text "Work" give
		    // "\Storage Card\_VelriTro\CHTSLayout_Work\".
		    if ((tmpSPComboItemSource.SelectedValue as string) == "windows")
		    {
			isSourceWindows = true;
		    }
		    else
		    {
			isSourceWindows = false;
			RegistryKey rkks = Registry.CurrentUser.CreateSubKey("Software\\VelriTro");
			sourceLayoutPath = (string)rkks.GetValue("SDCard", "\\Storage Card\\");
			sourceLayoutPath += "_VelriTro" + "\\" + "CHTSLayout_";

			try
			{
			    sourceLayoutPath += tmpSPComboItemSource.SelectedText;
			}
			catch { }
			
			sourceLayoutPath += "\\";
			rkks.Close();
		    }
		    saveBaselineNow = false;
		    isFullSense2Save = false;
		}
	    }
	    catch { }
	    

	    // Update mode stays open for most of the method. Every later refresh uses the sequence
	    // EndUpdate, Update, SuspendLayout, ResumeLayout, BeginUpdate, so a changed button text is
	    // painted before the long work continues.
	    senseListCtrl.BeginUpdate();
	    string neushortname = "";
	    string preparation1erster = "";
	    string layoutName = "";

	    // No mode flag and no Prepare4Share means a plain slot save, which gets its own yes/no
	    // question. Answering No closes update mode and leaves.
	    if (!saveBaselineNow && !saveLayoutLikeBaselineNow && !isFullTheme2Save && !isFullSense2Save && !isSaveButtonPrepare4Share)
	    {
		string dbmessage7 = lang.Get("ICM_DOYOUWANTSAVECURRLAYOUT");
		if (SenseAPIs.SenseMessageBox.Show(dbmessage7, "VelriTro", SenseMessageBoxButtons.YesNo) == DialogResult.No )
		{
		    senseListCtrl.EndUpdate();
		    
		    saveBaselineNow = false;
		    saveLayoutLikeBaselineNow = false;
		    isFullSense2Save = false;
		    
		    return;
		}
	    }
	    else
	    {
		// The confirmation is chosen by priority: full Sense first, then baseline, then full
		// theme. A layout-like-baseline save on its own is not asked about here.
		if (isFullSense2Save)
		{
		    string abfragestr = lang.Get("ICM_FULLSENSESAVEMESSAGE");
		    if (SenseAPIs.SenseMessageBox.Show(abfragestr, "VelriTro", SenseMessageBoxButtons.YesNo) == DialogResult.No)
		    {
			senseListCtrl.EndUpdate();
			saveBaselineNow = false;
			saveLayoutLikeBaselineNow = false;
			isFullSense2Save = false;
			return;
		    }

		}
		else if (saveBaselineNow)
		{
		    string abfragestr = lang.Get("ICM_BASELINEMESSAGE");
		    if (SenseAPIs.SenseMessageBox.Show(abfragestr, "VelriTro", SenseMessageBoxButtons.YesNo) == DialogResult.No)
		    {
			senseListCtrl.EndUpdate();
			saveBaselineNow = false;
			saveLayoutLikeBaselineNow = false;
			isFullSense2Save = false;
			return;
		    }
		}
		else if (isFullTheme2Save)
		{
		    string abfragestr = lang.Get("ICM_FULLTHEMESAVEMESSAGE");
		    if (SenseAPIs.SenseMessageBox.Show(abfragestr, "VelriTro", SenseMessageBoxButtons.YesNo) == DialogResult.No)
		    {
			senseListCtrl.EndUpdate();
			saveBaselineNow = false;
			saveLayoutLikeBaselineNow = false;
			isFullSense2Save = false;
			isFullTheme2Save = false;
			return;
		    }
		}
	    }

	    if (saveBaselineNow || saveLayoutLikeBaselineNow || isFullSense2Save || isFullTheme2Save)
	    {
		// A baseline save asks again when baseline files were already found, since the existing
		// baseline directory will be replaced.
		if (saveBaselineNow && baselineFilesFound && !isSaveButtonPrepare4Share)
		{
		    string abfragestr = lang.Get("ICM_YOUHAVEBASEREALLYOVERWRITE");
		    if (SenseAPIs.SenseMessageBox.Show(abfragestr, this.Text, SenseMessageBoxButtons.YesNo) == DialogResult.No)
		    {
			isBaselineSaved = false;
			senseListCtrl.EndUpdate();
			saveBaselineNow = false;
			saveLayoutLikeBaselineNow = false;
			isFullSense2Save = false;
			isFullTheme2Save = false;
			return;
		    }
		}

		isButtonSaveOnlyLayoutClicked = false;


		// fillOnlyArray is set only while FillFromManilaXML runs, so that method sees it during
		// this call alone. A full-theme save passes "fulltheme"; every other mode passes the
		// baseline string.
		if (!isSaveButtonPrepare4Share)
		{
		    fillOnlyArray = true;
		    if (isFullTheme2Save)
		    {
			FillFromManilaXML(ref mySPMoreItem, "fulltheme", 0, true);
		    }
		    else
		    {
			FillFromManilaXML(ref mySPMoreItem, "NurPseudoStringFuerBaseline", 0, false);
		    }
		    fillOnlyArray = false;
		}

		// The baseline directory is "Baseline." plus the Version value of the LocalMachine subkey.
		// For example, "2.5" gives "Baseline.2.5". A value shorter than three characters,
		// including the empty default, becomes "NoVersion".
		if (saveBaselineNow)
		{
		    RegistryKey rk7 = Registry.LocalMachine.CreateSubKey("Software\\HTC" + "\\" + "Manila");
		    preparation1erster = (string)rk7.GetValue("Version", "");
		    if (preparation1erster.Length < 3) { preparation1erster = "NoVersion"; }
		    neushortname = "Baseline." + preparation1erster;
		    if (rk7 != null)
		    {
			rk7.Close();
		    }
		}
		else if (saveLayoutLikeBaselineNow)
		{

		    // This mode needs the tapped button, because the layout name and notes come from the
		    // focused item and the button shows progress. Without a Sender it shows an error and
		    // clears the flags.
		    if (Sender == null)
		    {
			senseListCtrl.EndUpdate();
			try
			{
			    string dbmessage7 = lang.Get("ICM_ERRORWHILETRYINGSAVELAYOUT");
			    SenseAPIs.SenseMessageBox.Show(dbmessage7, "CHTS", SenseMessageBoxButtons.OK);
			}
			catch { }
			saveBaselineNow = false;
			saveLayoutLikeBaselineNow = false;
			isFullSense2Save = false;
			isFullTheme2Save = false;
			return;
		    }

		    
		    SensePanelTextboxItem spctb1 = null;

		    mySPMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

		    // The name, the notes and the icon checkbox are hidden children of the focused
		    // more-item. Single throws when a name is missing or duplicated, and nothing here
		    // catches that, so the exception leaves the method.
		    ISenseListItem firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "TextInvisibleLayoutName");
		    spctb1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelTextboxItem;
		    
		    layoutName = spctb1.Text;
		    
		    // Names shorter than two characters fall back to "NoName". For example, "A" produces
		    // the directory "CHTSLayout_NoName". Notes shorter than two characters become "---".
		    if (layoutName.Length < 2)
		    {
			layoutName = "NoName";
		    }
		    
		    firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "TextInvisibleLayoutNotes");
		    spctb1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelTextboxItem;
		    preparation1erster = spctb1.Text;

		    if (preparation1erster.Length < 2)
		    {
			preparation1erster = "---";
		    }


		    SensePanelCheckboxItem spctbcix1 = null;
		    firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "CheckInvisibleSaveAlsoIcons");
		    spctbcix1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelCheckboxItem;
		    if (spctbcix1.Status == ItemStatus.On) { isSaveCurrentIconData = true; }
		    else { isSaveCurrentIconData = false; }

		    neushortname = "CHTSLayout_" + layoutName;
		    // The label is saved for restoring later. Prepare4Share also saves Text here, because
		    // the earlier myLabelStr assignment skips that case.
		    myLabelStr2 = (Sender as SensePanelButtonItem).LabelText;
		    if (isSaveButtonPrepare4Share)
		    {
			myLabelStr = (Sender as SensePanelButtonItem).Text;
		    }
		    // The wait message depends on isOnlyCHTESettings2Save. In that mode the file copy loop
		    // is skipped later, so only settings are written.
		    if (isOnlyCHTESettings2Save) { (Sender as SensePanelButtonItem).Text = lang.Get("IDCM_SAVEONLYSETTINGS") + "..."; }
		    else { (Sender as SensePanelButtonItem).Text = lang.Get("ICM_PLZWAITSAVINGMUCHFILES"); }
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		    mySPButtonItem = Sender as SensePanelButtonItem;
		}
		else if (isFullSense2Save)
		{
		    // Full-Sense saves read the same hidden name, notes and icon controls as the branch
		    // above, but prefix the directory with "FULLSENSE_".
		    if (Sender == null)
		    {
			senseListCtrl.EndUpdate();
			try
			{
			    string dbmessage7 = lang.Get("ICM_ERRORWHILETRYINGSAVESENSE");
			    SenseAPIs.SenseMessageBox.Show(dbmessage7, "CHTS", SenseMessageBoxButtons.OK);
			}
			catch { }

			saveBaselineNow = false;
			saveLayoutLikeBaselineNow = false;
			isFullSense2Save = false;
			isFullTheme2Save = false;
			return;
		    }	    

		    SensePanelTextboxItem spctb1 = null;

		    mySPMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

		    ISenseListItem firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "TextInvisibleLayoutName");
		    spctb1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelTextboxItem;
		    
		    layoutName = spctb1.Text;
		    
		    if (layoutName.Length < 2)
		    {
			layoutName = "NoName";
		    }
		    
		    firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "TextInvisibleLayoutNotes");
		    spctb1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelTextboxItem;
		    preparation1erster = spctb1.Text;

		    if (preparation1erster.Length < 2)
		    {
			preparation1erster = "---";
		    }


		    SensePanelCheckboxItem spctbcix1 = null;
		    firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "CheckInvisibleSaveAlsoIcons");
		    spctbcix1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelCheckboxItem;
		    if (spctbcix1.Status == ItemStatus.On) { isSaveCurrentIconData = true; }
		    else { isSaveCurrentIconData = false; }

		    neushortname = "FULLSENSE_" + layoutName;
		    myLabelStr2 = (Sender as SensePanelButtonItem).LabelText;

		    (Sender as SensePanelButtonItem).Text = lang.Get("ICM_PLZWAITSOMEMINUTES");
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		    mySPButtonItem = Sender as SensePanelButtonItem;
		}
		else if (isFullTheme2Save)
		{
		    // Full-theme saves follow the same steps, with the prefix "FULLTHEME_" and the same
		    // wait message.
		    if (Sender == null)
		    {
			senseListCtrl.EndUpdate();
			try
			{
			    string dbmessage7 = lang.Get("ICM_ERRORWHILETRYINGSAVESENSE");
			    SenseAPIs.SenseMessageBox.Show(dbmessage7, "CHTS", SenseMessageBoxButtons.OK);
			}
			catch { }

			saveBaselineNow = false;
			saveLayoutLikeBaselineNow = false;
			isFullSense2Save = false;
			isFullTheme2Save = false;
			return;
		    }	    

		    SensePanelTextboxItem spctb1 = null;

		    mySPMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

		    ISenseListItem firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "TextInvisibleLayoutName");
		    spctb1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelTextboxItem;
		    
		    layoutName = spctb1.Text;
		    
		    if (layoutName.Length < 2)
		    {
			layoutName = "NoName";
		    }
		    
		    firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "TextInvisibleLayoutNotes");
		    spctb1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelTextboxItem;
		    preparation1erster = spctb1.Text;

		    if (preparation1erster.Length < 2)
		    {
			preparation1erster = "---";
		    }


		    SensePanelCheckboxItem spctbcix1 = null;
		    firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == "CheckInvisibleSaveAlsoIcons");
		    spctbcix1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelCheckboxItem;
		    if (spctbcix1.Status == ItemStatus.On) { isSaveCurrentIconData = true; }
		    else { isSaveCurrentIconData = false; }

		    neushortname = "FULLTHEME_" + layoutName;
		    myLabelStr2 = (Sender as SensePanelButtonItem).LabelText;

		    (Sender as SensePanelButtonItem).Text = lang.Get("ICM_PLZWAITSOMEMINUTES");
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		    mySPButtonItem = Sender as SensePanelButtonItem;
		}
	    }
	    else
	    {
		// A slot save without any baseline on the card offers to make one first. The array is
		// refilled for the baseline. Then the method calls itself with saveBaselineNow set, which
		// runs a complete baseline save. After that it goes on with the slot save.
		if (!baselineFilesFound && !isSaveButtonPrepare4Share )
		{
		    string questionStr = lang.Get("ICM_YOUNOBASEUSELAYOUTASBASE");
		    DialogResult resultBase = SenseAPIs.SenseMessageBox.Show(questionStr, lang.Get("ICM_REMINDER"), SenseMessageBoxButtons.YesNo);
		    if (resultBase == DialogResult.Yes)
		    {
			//erst den baseline-fill holen für fillbaselinetobaselinearray
			fillOnlyArray = true;

			FillFromManilaXML(ref mySPMoreItem, "NurPseudoStringFuerBaseline", 0, false);

			fillOnlyArray = false;

			saveBaselineNow = true;
			// The nested call clears saveBaselineNow at its own end. The line after it clears the
			// flag again, so the slot save below runs with no mode flag set.
			OnClickSaveManilaFiles(Sender);
			saveBaselineNow = false;
			isBaselineSaved = true;
		    }
		}

		mySPButtonItem = Sender as SensePanelButtonItem;

		// The slot comes from the first substring in this chain that the button Name contains. For
		// example, "ButtonSaveWORK4ME" gives "WORK4ME". A name with no match gives
		// "nichtgefunden", and the later control lookups then use that prefix.
		if (isSaveButtonPrepare4Share)
		{
		    neushortname = "P4S";
		}
		else if (mySPButtonItem.Name.Contains("SAVEMYDAY"))
		{
		    neushortname = "SAVEMYDAY";
		}
		else if (mySPButtonItem.Name.Contains("GOODNITE"))
		{
		    neushortname = "GOODNITE";
		}
		else if (mySPButtonItem.Name.Contains("SPARETIME"))
		{
		    neushortname = "SPARETIME";
		}
		else if (mySPButtonItem.Name.Contains("WORK4ME"))
		{
		    neushortname = "WORK4ME";
		}
		else if (mySPButtonItem.Name.Contains("WAKEMEUP"))
		{
		    neushortname = "WAKEMEUP";
		}
		else if (mySPButtonItem.Name.Contains("GOODMORNING"))
		{
		    neushortname = "GOODMORNING";
		}
		else if (mySPButtonItem.Name.Contains("BONAPETIT"))
		{
		    neushortname = "BONAPETIT";
		}
		else if (mySPButtonItem.Name.Contains("AFTERNOON"))
		{
		    neushortname = "AFTERNOON";
		}
		else if (mySPButtonItem.Name.Contains("GOODEVENING"))
		{
		    neushortname = "GOODEVENING";
		}
		else if (mySPButtonItem.Name.Contains("ONTHEROAD"))
		{
		    neushortname = "ONTHEROAD";
		}
		else if (mySPButtonItem.Name.Contains("LETSGETLOUD"))
		{
		    neushortname = "LETSGETLOUD";
		}
		else if (mySPButtonItem.Name.Contains("ENJOYTHESILENCE"))
		{
		    neushortname = "ENJOYTHESILENCE";
		}
		else if (mySPButtonItem.Name.Contains("NODATA"))
		{
		    neushortname = "NODATA";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL1"))
		{
		    neushortname = "SPECIAL1";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL2"))
		{
		    neushortname = "SPECIAL2";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL3"))
		{
		    neushortname = "SPECIAL3";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL4"))
		{
		    neushortname = "SPECIAL4";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL5"))
		{
		    neushortname = "SPECIAL5";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL6"))
		{
		    neushortname = "SPECIAL6";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL7"))
		{
		    neushortname = "SPECIAL7";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL8"))
		{
		    neushortname = "SPECIAL8";
		}
		else if (mySPButtonItem.Name.Contains("SPECIAL9"))
		{
		    neushortname = "SPECIAL9";
		}
		else
		{
		    neushortname = "nichtgefunden";
		}
	    }

	    // In a plain slot save the button is disabled during the work. "ButtonSaveOnlyWidgets"
	    // sets isButtonSaveOnlyLayoutClicked, which later caps how many files of the array are
	    // copied.
	    if (Sender != null && !isSaveButtonPrepare4Share && !saveBaselineNow && !saveLayoutLikeBaselineNow && !isFullSense2Save && !isFullTheme2Save)
	    {
		myLabelStr = mySPButtonItem.Text;
		myLabelStr2 = mySPButtonItem.LabelText;

		if (mySPButtonItem.Name.Contains("ButtonSaveOnlyWidgets"))
		{
		    isButtonSaveOnlyLayoutClicked = true;
		    mySPButtonItem.LabelText = lang.Get("ICM_SAVINGHOMETABPLZWAIT");
		    mySPButtonItem.Enabled = false;
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		}
		else
		{
		    isButtonSaveOnlyLayoutClicked = false;
		    mySPButtonItem.LabelText = lang.Get("ICM_SAVINGALLPLZWAIT");
		    mySPButtonItem.Enabled = false;
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		}
	    }
	    // For layout-like-baseline saves, only a button not named "ButtonSaveExtendedInvisible"
	    // limits the copy to the home-tab part of the array. Prepare4Share and the extended button
	    // copy everything.
	    if (Sender != null && !saveBaselineNow && saveLayoutLikeBaselineNow && !isFullSense2Save && !isFullTheme2Save)
	    {
		if (!isSaveButtonPrepare4Share) { myLabelStr = mySPButtonItem.Text; }

		if (isSaveButtonPrepare4Share)
		{
		    isButtonSaveOnlyLayoutClicked = false;
		    mySPButtonItem.LabelText = lang.Get("IDCM_SAVING") + " " + lang.Get("PREPARE4SHARE") + "...";
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		}
		else if (!mySPButtonItem.Name.Contains("ButtonSaveExtendedInvisible"))
		{
		    isButtonSaveOnlyLayoutClicked = true;
		    mySPButtonItem.LabelText = lang.Get("ICM_SAVINGHOMETABPLZWAIT");
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		}
		else
		{
		    isButtonSaveOnlyLayoutClicked = false;
		    mySPButtonItem.LabelText = lang.Get("ICM_SAVINGALLPLZWAIT");
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		}
	    }


	    SensePanelTextboxItem mySPTextboxItem1 = null;
	    SensePanelTextboxItem mySPTextboxItem2 = null;

	    // Slot controls are found by prefixing the slot name. For example, "WORK4ME" looks up
	    // "WORK4METextLayoutName" and "WORK4METextLayoutNotes". The icon checkbox is optional,
	    // because its lookup sits inside a try.
	    if (!saveBaselineNow && !saveLayoutLikeBaselineNow && !isFullSense2Save && !isFullTheme2Save)
	    {
		mySPMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
		ISenseListItem firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == neushortname + "TextLayoutName");
		mySPTextboxItem1 = firstElementOfCurrentDisplayedXmlLayout as SensePanelTextboxItem;

		ISenseListItem secondElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == neushortname + "TextLayoutNotes");
		mySPTextboxItem2 = secondElementOfCurrentDisplayedXmlLayout as SensePanelTextboxItem;
		preparation1erster = mySPTextboxItem2.Text;

		try
		{
		    SensePanelCheckboxItem spctbcix1 = null;
		    ISenseListItem thirdElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == neushortname + "CheckSaveAlsoIcons");
		    spctbcix1 = thirdElementOfCurrentDisplayedXmlLayout as SensePanelCheckboxItem;
		    if (spctbcix1.Status == ItemStatus.On) { isSaveCurrentIconData = true; }
		    else { isSaveCurrentIconData = false; }
		}
		catch { }

		// A name child that is not a textbox yields null from the cast. The button then shows an
		// error, is enabled again, and the save stops.
		if (mySPTextboxItem1 == null && !saveBaselineNow)
		{
		    mySPButtonItem.LabelText = lang.Get("ICM_ERRORWHILESAVING");
		    mySPButtonItem.Enabled = true;

		    saveBaselineNow = false;
		    saveLayoutLikeBaselineNow = false;
		    isFullSense2Save = false;
		    return;
		}
	    }

	    string layoutDirName;
	    // Special modes use the name built above. A slot save uses "CHTSLayout_" plus the typed
	    // name, so "Evening" becomes "CHTSLayout_Evening".
	    if (saveBaselineNow || saveLayoutLikeBaselineNow || isFullSense2Save || isFullTheme2Save)
	    {
		layoutDirName = neushortname;
	    }
	    else
	    {
		layoutDirName = "CHTSLayout_" + mySPTextboxItem1.Text;
	    }

	    
	    SensePanelComboItem mySPComboItem = null;

	    // The new save is added to the slot's combo of existing saves with the value "now" and
	    // selected, so the list shows it before the copy finishes.
	    if (!saveBaselineNow && !saveLayoutLikeBaselineNow && !isFullSense2Save && !isFullTheme2Save)
	    {
		mySPMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
		ISenseListItem firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == neushortname + "ComboExistingSaves");
		mySPComboItem = firstElementOfCurrentDisplayedXmlLayout as SensePanelComboItem;

		if (mySPComboItem != null)
		{
		    if (!saveBaselineNow)
		    {
			mySPComboItem.Items.Add(new SensePanelComboItem.Item(mySPTextboxItem1.Text, "now"));
			mySPComboItem.SelectedText = mySPTextboxItem1.Text;
		    }
		}
	    }
	    
	    
	    // The target is the SDCardCHTSPath value plus the directory name. basePath keeps the
	    // parent directory so that an old baseline can be moved next to the target.
	    string gempath = "Software\\VelriTro";
	    RegistryKey rk = Registry.CurrentUser.CreateSubKey(gempath);
	    targetLayoutPath = (string)rk.GetValue("SDCardCHTSPath");
	    string basePath = targetLayoutPath;
	    targetLayoutPath = targetLayoutPath + "\\" + layoutDirName;

	    if (saveBaselineNow || saveLayoutLikeBaselineNow || isFullSense2Save || isFullTheme2Save || !isSaveButtonPrepare4Share)
	    {
		rk.SetValue("LastBaselinedCHTaskagain", 0);
	    }

	    // A missing directory is created, and directoryExistsReset becomes false. Only IOException
	    // is handled: it shows a message and stores LastError, and the save then goes on.
	    if (!Directory.Exists(targetLayoutPath))
	    {
		directoryExistsReset = false;
		try
		{
		    Directory.CreateDirectory(targetLayoutPath);
		}
		catch (IOException)
		{
		    try
		    {
			string msg = lang.Get("ICM_COULDNTCREATEDIR") + " " + targetLayoutPath;
			SenseAPIs.SenseMessageBox.Show(msg, lang.Get("ICM_FILEIOERROR"), SenseMessageBoxButtons.OK);
		    }
		    catch { }
		    try
		    {
			rk.Close();
			rk = Registry.CurrentUser.CreateSubKey(gempath);
			if (rk != null)
			{
			    rk.SetValue("LastError", "could not create Subdir" + targetLayoutPath);
			    rk.Close();
			}
		    }
		    catch
		    {
		    }
		}
	    }
	    else
	    {
		// An existing directory needs an overwrite confirmation, except for baselines. Answering
		// No restores the button texts, closes update mode and the key, and returns to the parent
		// list.
		if (!saveBaselineNow)
		{
		    try
		    {
			string msg = lang.Get("ICM_TARGETALREADYEXISTS") + " " + layoutDirName + " ?";
			if (SenseAPIs.SenseMessageBox.Show(msg, "CHTS", SenseMessageBoxButtons.YesNo) == DialogResult.No)
			{

			    try
			    {
				if (!saveLayoutLikeBaselineNow && !isFullSense2Save && !isFullTheme2Save)
				{
				    mySPButtonItem.Text = myLabelStr;
				}
				else if (saveLayoutLikeBaselineNow || isFullSense2Save || isFullTheme2Save)
				{
				    mySPButtonItem.Text = myLabelStr;
				    mySPButtonItem.LabelText = myLabelStr2;
				}
			    }
			    catch
			    {
			    }
			    
			    try
			    {
				senseListCtrl.EndUpdate();
			    }
			    catch { }
			    try
			    {
				rk.Close();
			    }
			    catch { }
			    try
			    {
				senseListCtrl.ShowParent();
			    }
			    catch { }
			    
			    return;
			}
		    }

		    catch
		    {
		    }
		}
		directoryExistsReset = true;

		// The recursive purge runs only when the path is longer than 17 characters and contains
		// "_VelriTro". This keeps the delete inside the program's own folder.
		if (targetLayoutPath.Length > 17)
		{
		    if (targetLayoutPath.Contains("_VelriTro"))
		    {
			DirectoryInfo dir = new DirectoryInfo(targetLayoutPath);

			// When saveOldBaselineTo is set, the current baseline is kept. It is moved into a
			// sibling directory whose name is built from saveOldBaselineTo and the version string,
			// after any earlier directory of that name is deleted.
			if (saveBaselineNow && saveOldBaselineTo.Length > 1)
			{
			    string oldBLname = basePath + "\\" + "Baseline.TORRERO-" + saveOldBaselineTo + "-" + preparation1erster;
			    DirectoryInfo oldbl=null;
			    try
			    {
				oldbl = new DirectoryInfo(oldBLname);
			    }
			    catch { oldbl = null; directoryExistsReset = true; }
			    
			    // A version value is copied from the current-user subkey into this program's key,
			    // and LastBaselinedCHTaskagain is reset to 0, before the old baseline is moved.
			    RegistryKey rk77 = Registry.CurrentUser.CreateSubKey("Software\\HTC" + "\\" + "Manila");
			    string torreroVersion = (string)rk77.GetValue("TORRERO._Version", "new");
			    rk.SetValue("LastBaselinedTORRERO", torreroVersion);
			    rk.SetValue("LastBaselinedCHTaskagain", 0);
			    rk77.Close();

			    try
			    {
				if (Directory.Exists(oldBLname))
				{ oldbl.Delete(true); }
			    }
			    catch { }


			    try
			    {
				if (Directory.Exists(targetLayoutPath))
				{ Directory.Move(targetLayoutPath, oldBLname); }
				// GetDirectoryName and GetFileName of target+"\*" split into the directory itself
				// and the pattern "*", so every file in that directory is listed and moved under
				// the same file name.
				foreach (string datei in Directory.GetFiles(Path.GetDirectoryName(targetLayoutPath + "\\*"), Path.GetFileName(targetLayoutPath + "\\*"))) { File.Move(datei, oldBLname + datei.Substring(targetLayoutPath.Length)); }
			    }

			    catch { }

			}
			try
			{
			    // A full purge deletes the files and then the directory tree, and
			    // directoryExistsReset becomes false. If it fails, only RegSettings.txt is
			    // removed, and existing files are overwritten later.
			    foreach (string datei in Directory.GetFiles(Path.GetDirectoryName(targetLayoutPath + "\\*"), Path.GetFileName(targetLayoutPath + "\\*"))) { File.Delete(datei); }
			    dir.Delete(true);
			    directoryExistsReset = false;
			}
			catch
			{
			    if (File.Exists(targetLayoutPath + "\\" + "RegSettings.txt"))
			    {
				try
				{
				    File.Delete(targetLayoutPath + "\\" + "RegSettings.txt");
				}
				catch
				{
				}
			    }
			}

			// The directory is recreated after a successful purge. A failure is only reported and
			// stored as LastError.
			if (!Directory.Exists(targetLayoutPath))
			{
			    try
			    {
				Directory.CreateDirectory(targetLayoutPath);
			    }
			    catch
			    {
				try
				{
				    string msg = lang.Get("ICM_COULDNTCREATEDIR") + " " + targetLayoutPath;
				    SenseAPIs.SenseMessageBox.Show(msg, "File IO Error", SenseMessageBoxButtons.OK);
				    rk.Close();
				    rk = Registry.CurrentUser.CreateSubKey(gempath);
				    if (rk != null)
				    {
					rk.SetValue("LastError", "could not create Subdir" + targetLayoutPath);
					rk.Close();
				    }
				}
				catch { }
			    }
			}
		    }
		}
	    }
	    rk.Close();


	    // The first registry export runs with appendMode false and every later one with true, so
	    // they all share one output started by the first. Any exception ends the loop and skips
	    // the remaining names.
	    int overallFileNames = xmlnames4reg.Count;
	    int regFileNr = 0;
	    bool appendMode = false;
	    if (isSaveButtonPrepare4Share)
	    {
		if (isSourceWindows) 
		{
		    try
		    {
			// Prepare4Share exports the registry only when the source is Windows. A saved-layout
			// source gets no new registry export.
			for (; regFileNr < prepare4sharexmlnames4reg.Count; regFileNr++)
			{
			    SaveRegistryFiles((string)prepare4sharexmlnames4reg[regFileNr], targetLayoutPath, appendMode);
			    appendMode = true;
			}
		    }
		    catch { regFileNr = overallFileNames; }
		}
	    }
	    else
	    {
		try
		{
		    for (; regFileNr < overallFileNames; regFileNr++)
		    {
			SaveRegistryFiles((string)xmlnames4reg[regFileNr], targetLayoutPath, appendMode);
			appendMode = true;
		    }
		}
		catch { regFileNr = overallFileNames; }
	    }


	    SensePanelCheckboxItem spctbcix = null;
	    // A Prepare4Share save from a saved layout skips quicklinks, add-ons and icons. Every
	    // other save writes add-ons and, when chosen, icons.
	    if (!isSaveButtonPrepare4Share || (isSaveButtonPrepare4Share && isSourceWindows == true))
	    {
		if (!saveBaselineNow && !saveLayoutLikeBaselineNow && !isFullSense2Save && !isFullTheme2Save)
		{
		    mySPMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
		    // In a slot save, quicklinks are saved only when the slot's checkbox is on. Single is
		    // not guarded here, so a missing checkbox ends the method with an exception.
		    ISenseListItem firstElementOfCurrentDisplayedXmlLayout = mySPMoreItem.Children.Single(i => i.Name == neushortname + "CheckItemTORREROQuicklinks");
		    spctbcix = firstElementOfCurrentDisplayedXmlLayout as SensePanelCheckboxItem;
		    if (spctbcix != null && spctbcix.Status == ItemStatus.On)
		    {
			try
			{  SaveQuicklinksFiles(targetLayoutPath); }
			catch { }
		    }
		}

		else if (saveLayoutLikeBaselineNow || isFullSense2Save || isFullTheme2Save)
		{
		    try
		    {
			SaveQuicklinksFiles(targetLayoutPath);
		    }
		    catch { }


		    // Special modes save icons before add-ons. Clearing isSaveCurrentIconData afterwards
		    // keeps the block further down from saving them twice. iconCount is passed by ref and
		    // later appears in the messages.
		    if (isSaveCurrentIconData)
		    {
			try
			{
			    SaveIconRegistryAndFiles(targetLayoutPath, ref iconCount);
			    isSaveCurrentIconData = false;
			}
			catch { isSaveCurrentIconData = false; }
		    }
		}

		// If saving add-ons fails, any partial RegAddOn.txt is deleted. A warning is shown only
		// when is2ShowExtendedMessaging equals 1.
		try
		{
		    SaveAddOnFiles(targetLayoutPath);
		}
		catch
		{
		    try
		    {
			File.Delete(targetLayoutPath + "\\" + "RegAddOn.txt");
		    }
		    catch { }
		    if (is2ShowExtendedMessaging == 1)
		    {
			try
			{
			    string msg = lang.Get("ICM_THERESAPROBWITHWIDGETCONFIG");
			    SenseAPIs.SenseMessageBox.Show(msg, "CHTS", SenseMessageBoxButtons.OK);
			}
			catch
			{
			}
		    }
		}

		if (isSaveCurrentIconData)
		{
		    try
		    {
			SaveIconRegistryAndFiles(targetLayoutPath, ref iconCount);
			isSaveCurrentIconData = false;
		    }
		    catch { isSaveCurrentIconData = false; }
		}
	    }

	    int fileNr = 0;
	    int manilaFileCount = 0;
	    int fileCount = 0;
	    int copiedCount = 0;
	    string resetButtonText = "";

	    // The count comes from the array matching the mode. resetButtonText keeps the button text
	    // as the base of the progress text.
	    if (isSaveButtonPrepare4Share)
	    {
		fileCount = prepare4shareManilaFilesArray.Count;
	    }
	    else
	    {
		fileCount = ManilaFilesArray.Count;
	    }

	    if (!saveBaselineNow && mySPButtonItem != null) { resetButtonText = mySPButtonItem.Text; }

	    // A home-tab-only save copies only the first positionWoWidgetsInManilaFilesArrayAufhoeren
	    // entries. For example, 120 files with a limit of 80 copies 80.
	    if (isButtonSaveOnlyLayoutClicked && fileCount > positionWoWidgetsInManilaFilesArrayAufhoeren) { fileCount = positionWoWidgetsInManilaFilesArrayAufhoeren; }


	    // zipStep records the last stage reached, and the error message shows it, so a failed zip
	    // can be placed in the sequence.
	    int zipStep = 301;
	    try
	    {
		if (isFullSense2Save)
		{
		    DirectoryInfo directorySelected = new DirectoryInfo(targetLayoutPath);
		    zipStep = 303;
		    if (!Directory.Exists(directorySelected.FullName))
		    {
			Directory.CreateDirectory(directorySelected.FullName);
		    }
		    zipStep = 305;
		    // A full-Sense save puts every \windows\*_manila file at compression Level1 into
		    // <target>\FullSense\CHTS_FullSense.zip. manilaFileCount holds their number for the
		    // progress and summary texts.
		    using (ZipFile zip = new ZipFile())
		    {
			zip.CompressionLevel = Ionic.Zlib.CompressionLevel.Level1;
			string[] tfiles = Directory.GetFiles("\\windows", "*_manila");
			zipStep = 310;

			manilaFileCount = tfiles.Length;

			if (mySPButtonItem != null)
			{
			    try
			    {
				mySPButtonItem.Text = lang.Get("ICM_COMPUTINGFILES");
				senseListCtrl.EndUpdate();
				senseListCtrl.Update();
				senseListCtrl.SuspendLayout();
				senseListCtrl.ResumeLayout();
				senseListCtrl.BeginUpdate();
			    }
			    catch { }
			}

			zip.AddFiles(tfiles, "\\");

			zipStep = 320;

			if (mySPButtonItem != null)
			{
			    try
			    {
				mySPButtonItem.Text = lang.Get("ICM_CREATINGZIP") + " " + "(" + manilaFileCount.ToString() + ")";
				senseListCtrl.EndUpdate();
				senseListCtrl.Update();
				senseListCtrl.SuspendLayout();
				senseListCtrl.ResumeLayout();
				senseListCtrl.BeginUpdate();
			    }
			    catch { }
			}
			zipStep = 330;
			string FullSense = System.IO.Path.Combine(targetLayoutPath, "FullSense");
			DirectoryInfo directoryFullSense = new DirectoryInfo(FullSense);
			zipStep = 340;
			if (!Directory.Exists(directoryFullSense.FullName))
			{
			    Directory.CreateDirectory(directoryFullSense.FullName);
			}
			zipStep = 350;
			zip.Save(System.IO.Path.Combine(directoryFullSense.ToString(), "CHTS_FullSense.zip"));
			zipStep = 370;
			zip.Dispose();
		    }
		}

	    }
	    catch
	    {
		try
		{
		    zipErrors = true;
		    string msg = lang.Get("ICM_STHWENTWRONGWITHZIPCODE") + ": " + Convert.ToString(zipStep);
		    SenseAPIs.SenseMessageBox.Show(msg, this.Text, SenseMessageBoxButtons.OK);
		}
		catch { }
	    }

	    bool deleteResult = false;

	    // After a zip error, fileNr starts past fileCount, so the copy loop does not run. The
	    // summary message is also left out.
	    if (zipErrors)
	    {
		fileNr = fileCount + 1;
	    }

	    bool isSuccessfulCopy = false;

	    string manilaFileName;
	    string sourceFile;
	    string targetFile;

	    // The copy loop is skipped when only settings are saved. fileNr goes up before the path
	    // checks, so every entry is visited once.
	    if (!isOnlyCHTESettings2Save)
	    {
		while (fileNr < fileCount)
		{
		    if (isSaveButtonPrepare4Share)
		    {
			manilaFileName = prepare4shareManilaFilesArray[fileNr] as string;
		    }
		    else
		    {
			manilaFileName = ManilaFilesArray[fileNr] as string;
		    }
		    fileNr++;
		    // A leading backslash marks an absolute path, stored under "root". For example,
		    // "\Storage\a.png" goes to target\root\Storage\a.png. Other names come from \windows\
		    // or from the chosen saved layout.
		    if (manilaFileName.StartsWith("\\"))
		    {
			sourceFile = manilaFileName;
			targetFile = targetLayoutPath + "\\root" + manilaFileName;
		    }
		    else
		    {
			if (isSaveButtonPrepare4Share && !isSourceWindows)
			{
			    sourceFile = sourceLayoutPath + manilaFileName;
			}
			else
			{
			    sourceFile = "\\windows\\" + manilaFileName;
			}
			targetFile = targetLayoutPath + "\\" + manilaFileName;
		    }
		    // A source file that does not exist is skipped silently and not counted.
		    if (File.Exists(sourceFile))
		    {
			try
			{
			    // An existing target is skipped for full Sense, and also when the directory is
			    // fresh. For a kept directory it is made normal, clearing read-only, and deleted
			    // so the copy can replace it.
			    if (File.Exists(targetFile))
			    {
				if (isFullSense2Save)
				{
				    deleteResult = true;
				}
				else
				{
				    if (directoryExistsReset)
				    {
					deleteResult = false;
					try
					{
					    FileInfo fileInfo1 = new FileInfo(targetFile);
					    fileInfo1.Attributes = FileAttributes.Normal;
					    fileInfo1.Delete();
					}
					catch
					{
					}
				    }
				    else
				    {
					deleteResult = true;
				    }
				}
			    }
			    else
			    {
				deleteResult = false;
			    }
			}
			catch
			{
			}

			try
			{
			    if (!deleteResult)
			    {
				if (isFullSense2Save)
				{
				    // Full Sense does not copy *_manila names, compared case-insensitively,
				    // because the same \windows files were already added to the zip.
				    if (!manilaFileName.EndsWith("_manila", StringComparison.InvariantCultureIgnoreCase))
				    {
					//datei kopieren
					if (directoryExistsReset)
					{
					    // The overwrite copy is used when the directory was kept. A fresh
					    // directory uses the copy without overwrite, and an exception on an
					    // existing file is swallowed and leaves the file uncounted.
					    File.Copy(sourceFile, targetFile, true);
					    isSuccessfulCopy = true;
					}
					else
					{
					    isSuccessfulCopy = false;
					    try
					    {
						File.Copy(sourceFile, targetFile, false);
						isSuccessfulCopy = true;
					    }
					    catch
					    {
					    }
					}
				    }
				}
				else
				{
				    //datei kopieren
				    if (directoryExistsReset)
				    {
					File.Copy(sourceFile, targetFile, true);
					isSuccessfulCopy = true;
				    }
				    else
				    {
					isSuccessfulCopy = false;
					try
					{
					    File.Copy(sourceFile, targetFile, false);
					    isSuccessfulCopy = true;
					}
					catch
					{
					}
				    }
				}

				if (isSuccessfulCopy)
				{
				    copiedCount++;
				}
				// Progress appears every fifth counted copy. For example, in full Sense with 40
				// zipped files and copiedCount 10 the text reads "(50)". Other modes append the
				// count, plus icons if any, to the saved button text.
				if (!saveBaselineNow && mySPButtonItem != null)
				{
				    try
				    {
					if (isFullSense2Save)
					{
					    if ((copiedCount % 5) == 0)
					    {
						if (iconCount != 0)
						{
						    mySPButtonItem.Text = lang.Get("ICM_ADDLAYOUTFILES") + "(" + (copiedCount + manilaFileCount).ToString() + ", " + iconCount.ToString() + " " + lang.Get("IDCM_ICONS") + ")";
						}
						else
						{
						    mySPButtonItem.Text = lang.Get("ICM_ADDLAYOUTFILES") + "(" + (copiedCount + manilaFileCount).ToString() + ")";
						}
						senseListCtrl.EndUpdate();
						senseListCtrl.Update();
						senseListCtrl.SuspendLayout();
						senseListCtrl.ResumeLayout();
						senseListCtrl.BeginUpdate();
					    }
					}
					else
					{
					    if ((copiedCount % 5) == 0)
					    {
						if (iconCount != 0)
						{
						    mySPButtonItem.Text = resetButtonText + "(" + copiedCount.ToString() +
						    ", " + iconCount.ToString() + " " + lang.Get("IDCM_ICONS") + ")";
						}
						else
						{
						    mySPButtonItem.Text = resetButtonText + "(" + copiedCount.ToString() + ")";
						}
						senseListCtrl.EndUpdate();
						senseListCtrl.Update();
						senseListCtrl.SuspendLayout();
						senseListCtrl.ResumeLayout();
						senseListCtrl.BeginUpdate();
					    }
					}
				    }
				    catch { }
				}
			    }
			}
			catch
			{ }
		    }
		}
	    }

	    // The summary depends on the mode. Full Sense totals copied, zipped and icons, for example
	    // 20+40+3 = 63 items; full theme totals copied and icons; a slot save writes the count
	    // into the button label instead of a message box.
	    if (!zipErrors)
	    {
		if (saveBaselineNow)
		{
		    string dbmessageBase = lang.Get("ICM_BASELINEFOR") + " " + preparation1erster + " "
			    + lang.Get("ICM_SAVED") + " (" + Convert.ToString(copiedCount) + " " + lang.Get("ICM_ITEMS") +
			    ")" + "\n" + lang.Get("ICM_YOUCANLOADWITHSWITCHGUI");
		    SenseAPIs.SenseMessageBox.Show(dbmessageBase, this.Text, SenseMessageBoxButtons.OK);
		    baselineFilesFound = true;
		    isBaselineSaved = true;
		}
		else if (saveLayoutLikeBaselineNow || isFullSense2Save || isFullTheme2Save)
		{
		    string dbmessage6;
		    if (isFullSense2Save)
		    {
			dbmessage6 = lang.Get("ICM_FULLSENSESAVEDAS") + ": " + layoutName + "  ("
				+ Convert.ToString(copiedCount + manilaFileCount + iconCount) + " "
				+ lang.Get("ICM_ITEMS") + ")" + "\n";
		    }
		    else if (isFullTheme2Save)
		    {
			dbmessage6 = lang.Get("ICM_FULLTHEMESAVEDAS") + ": " + layoutName + "  ("
				+ Convert.ToString(copiedCount + iconCount) + " "
				+ lang.Get("ICM_ITEMS") + ")" + "\n";
		    }
		    else if (isOnlyCHTESettings2Save)
		    {
			if (iconCount != 0)
			{
			    dbmessage6 = layoutName + " "
			    + lang.Get("ICM_SAVED") + " (" + lang.Get("IDCM_ONLYSETTINGS") + ", " + iconCount.ToString() + " " + lang.Get("IDCM_ICONS") + ")" + "\n";
			}
			else
			{
			    dbmessage6 = layoutName + " "
			    + lang.Get("ICM_SAVED") + " (" + lang.Get("IDCM_ONLYSETTINGS") + ")" + "\n";
			}
		    }
		    else if (iconCount != 0)
		    {
			dbmessage6 = lang.Get("IDS_LAYOUT") + ": " + layoutName + " " + lang.Get("ICM_SAVED") + " (" + Convert.ToString(copiedCount) + " " + lang.Get("ICM_ITEMS")
				+ ", " + iconCount.ToString() + " " + lang.Get("IDCM_ICONS") + ")" + "\n";
		    }
		    else
		    {
			dbmessage6 = lang.Get("IDS_LAYOUT") + ": " + layoutName + " " + lang.Get("ICM_SAVED") + " (" + Convert.ToString(copiedCount) + " " + lang.Get("ICM_ITEMS")
				+ ")" + "\n";
		    }

		    try
		    {
			SenseAPIs.SenseMessageBox.Show(dbmessage6, this.Text, SenseMessageBoxButtons.OK);
		    }
		    catch
		    {
		    }
		}
		else
		{
		    mySPButtonItem.LabelText = lang.Get("IDCM_SAVECHOSENLAYOUTITEMSCURRENT") + Convert.ToString(copiedCount) + lang.Get("IDCM_SENSEITEMS") + ")";
		    senseListCtrl.EndUpdate();
		    senseListCtrl.Update();
		    senseListCtrl.SuspendLayout();
		    senseListCtrl.ResumeLayout();
		    senseListCtrl.BeginUpdate();
		}
	    }
	    // Any save except a baseline restores the button texts. It then writes
	    // layout_description.txt with the notes, the date and time and, for Prepare4Share, the
	    // source.
	    if (Sender != null && !saveBaselineNow)
	    {	
		try
		{
		    if (!saveLayoutLikeBaselineNow && !isFullSense2Save && !isFullTheme2Save)
		    {
			mySPButtonItem.Text = myLabelStr;
		    }
		    else if (saveLayoutLikeBaselineNow || isFullSense2Save || isFullTheme2Save)
		    {
			mySPButtonItem.Text = myLabelStr;
			mySPButtonItem.LabelText = myLabelStr2;

		    }
		}
		catch
		{

		}
		try
		{
		    StreamWriter alldone = null;

		    DateTime dt = System.DateTime.Now;
		    string dateString = "";
		    
		    string fileWriteAllDone = targetLayoutPath + "\\layout_description.txt";
		    alldone = File.CreateText(fileWriteAllDone);
		    if (alldone != null)
		    {		    
			dateString = dt.ToShortDateString() + " " + dt.ToShortTimeString();
			alldone.WriteLine(preparation1erster);
			alldone.WriteLine(dateString);
			if (isSaveButtonPrepare4Share)
			{
				alldone.WriteLine("Prepare4Share");
				if (isSourceWindows)
				{
				alldone.WriteLine("Source: Windows");
				}
				else
				{
				alldone.WriteLine("Source: " + sourceLayoutPath);
				}
			}
			alldone.Close();
		    }
		}
		catch
		{
		}
	    }
	    
	    // Only the plain slot save disabled the button, so only that mode enables it again here.
	    if (!saveBaselineNow && !saveLayoutLikeBaselineNow && !isFullSense2Save && !isFullTheme2Save)
	    {
		mySPButtonItem.Enabled = true;
	    }

	    isButtonSaveOnlyLayoutClicked = false;
	    senseListCtrl.EndUpdate();
	    // Special modes clear every mode flag and return to the parent list. saveBaselineNow is
	    // cleared at the very end in every mode, which leaves it false after the nested baseline
	    // save as well.
	    if (saveLayoutLikeBaselineNow || isFullSense2Save || isFullTheme2Save)
	    {
		saveBaselineNow = false;
		saveLayoutLikeBaselineNow = false;
		isFullSense2Save = false;
		isFullTheme2Save = false;
		try
		{
		    senseListCtrl.ShowParent();
		}
		catch
		{
		}
	    }
	    saveBaselineNow = false;
	}
    }
}
