using System;
using System.Windows.Forms;
using StedySoft.SenseSDK;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {
        #region Build the page of a main item
        /// <summary>
        /// Fills the children of a more item right before its page is shown
        /// (senseListCtrl.OnBeforeShowItemChildren, raised by ShowChildren()).
        /// One case per page; a page is built once, later visits show the same children.
        /// </summary>
        private void OnBeforeShowItemChildren(StedySoft.SenseSDK.SenseListControl.ISenseListItem Sender, ref bool Cancel)
        {
            SensePanelMoreItem item = Sender as SensePanelMoreItem;

            // Cancel is never set, so the page still opens whether or not children were just
            // built.
            if (item == null || item.Children.Count > 0)
            {
                // children already created, nothing to do
                return;
            }

            // Matching is exact and case-sensitive. Any name not listed here, including a
            // misspelled one, goes to the profile builder.
            switch (item.Name)
            {
                #region Display Page "MainMode"
                case "MainMode":
                    // The counter keeps divider names unique. "0#" pads to two digits, so 3 gives
                    // DividerItem03 and 100 gives DividerItem100.
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_CURRENT_MODE")));

                    #region radios automatic / semi-automatic / manual (HKCU\Software\VelriTro\Child)
                    // The four arrays are parallel by index. Names must match those
                    // OnButtonApplyMode looks up and writes as registry values. modeNumbers must
                    // match the CurrentMode values it stores: 2, 1 and 0.
                    string[] modeNames = { "AutomaticMode", "HalfAutomaticMode", "ManualMode" };
                    string[] modeTexts = { lang.Get("IDS_AUTOMATICALLY"), lang.Get("IDS_SEMIAUTO"), lang.Get("IDS_MANUALLY") };
                    string[] modeImages = { "automatic", "semiautomatic", "manually" };
                    int[] modeNumbers = { 2, 1, 0 };
                    for (int m = 0; m < modeNames.Length; m++)
                    {
                        SensePanelRadioItem itmRadioMode = new SensePanelRadioItem(modeNames[m]);
                        itmRadioMode.ButtonAnimation = _buttonAnimation;
                        itmRadioMode.ProcessEntireButton = _processEntireButton;
                        itmRadioMode.Height = standard_height;
                        itmRadioMode.PrimaryText = modeTexts[m];
                        itmRadioMode.Thumbnail = GetCHTSAppImage(modeImages[m]);

                        // seeded from the current mode when the value is not there yet
                        string state = (currentMode == modeNumbers[m]) ? "1" : "0";
                        initit(itmRadioMode, "Child", 2, ref state);
                        // -switchmode:<n> asks for mode n
                        if (isSwitchModeDirect)
                        {
                            // Overrides the stored state. Only the radio whose number equals
                            // dwSwitchModeDirect is on, and none is on when the value is outside 0
                            // to 2.
                            state = (dwSwitchModeDirect == modeNumbers[m]) ? "1" : "0";
                        }
                        // Only the exact string "1" turns a radio on.
                        itmRadioMode.Status = (state == "1") ? ItemStatus.On : ItemStatus.Off;
                        itmRadioMode.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(OnRadioStatusChanged);
                        item.Children.Add(itmRadioMode);
                    }
                    #endregion

                    #region button to apply the chosen mode
                    // Clicking it saves the mode and exits the application.
                    SensePanelButtonItem itmButtonApplyMode = new SensePanelButtonItem("ButtonApplyMode");
                    itmButtonApplyMode.Enabled = true;
                    itmButtonApplyMode.Height = exebuttons_height;
                    itmButtonApplyMode.Text = lang.Get("IDQ_SWITCHMODE");
                    itmButtonApplyMode.LabelText = lang.Get("IDS_APPLYMODEHINT");
                    itmButtonApplyMode.OnClick += new SensePanelButtonItem.ClickEventHandler(OnButtonApplyMode);
                    globalButtonApplyChosenMode = itmButtonApplyMode;
                    item.Children.Add(itmButtonApplyMode);
                    #endregion

                    #region next schedules: button and the 7 panels it fills
                    item.Children.Add(new SensePanelDividerItem("DividerItem" + (_itmCounter++).ToString("0#"), lang.Get("IDS_NEXTSCHEDULES")));

                    SensePanelButtonItem itmButtonShowNextSchedules = new SensePanelButtonItem("ButtonShowNextSchedules");
                    itmButtonShowNextSchedules.Enabled = true;
                    itmButtonShowNextSchedules.Height = exebuttons_height;
                    itmButtonShowNextSchedules.Text = lang.Get("IDS_SHOWNEXTSCHEDULES");
                    itmButtonShowNextSchedules.OnClick += new SensePanelButtonItem.ClickEventHandler(OnClickShowNextSchedules);
                    globalButtonShowNextSchedules = itmButtonShowNextSchedules;
                    item.Children.Add(itmButtonShowNextSchedules);

                    // Panel names run from PanelNextSchedules1 to PanelNextSchedules7, starting at
                    // 1.
                    for (int n = 1; n <= 7; n++)
                    {
                        SensePanelItem itmPanelNextSchedules = new SensePanelItem("PanelNextSchedules" + n.ToString());
                        itmPanelNextSchedules.ButtonAnimation = _buttonAnimation;
                        itmPanelNextSchedules.Height = standard_height;
                        itmPanelNextSchedules.Visible = false; // OnClickShowNextSchedules shows the ones it fills
                        item.Children.Add(itmPanelNextSchedules);
                    }
                    #endregion
                    break;
                #endregion

                case "MainSettings":
                    erzeugeGrundausstattungMainSettings(ref item);
                    break;

                case "MainRunMode":
                    erzeugeGrundausstattungMainRunMode(ref item);
                    break;

                case "MainLocationEvents":
                    erzeugeGrundausstattungMainLocationEvents(ref item);
                    break;

                case "MainInvisibleStoreRestoreSettings":
                    erzeugeGrundausstattungMainInvisibleStoreRestoreSettings(ref item);
                    break;

                case "MainInvisibleLayout":
                    erzeugeGrundausstattungMainInvisibleLayout(ref item);
                    break;

                // "Main<PROFILE>" and its pages
                default:
                    erzeugeGrundausstattungMainProfile(ref item);
                    break;
            }
        }
        #endregion
    }
}
