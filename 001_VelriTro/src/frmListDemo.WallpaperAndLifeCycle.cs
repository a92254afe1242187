/*
 * Keeps a form's list of wallpaper settings consistent and handles the form's shutdown, menu and
 * input-panel events. A checkbox handler reads a kind token and a group out of the sender's name.
 * It shows or hides every list item of that group by building item names from the same token. It
 * makes the three wallpaper checkboxes and the remaining checkbox of a kind exclude each other,
 * and calls itself for the boxes it switches off. A separate on/off handler makes matching
 * switches in the Initial, Dir, Weather9pics and Weather44pics families exclude each other by
 * swapping the family word in the switch name. Nested calls are marked by the shared flag
 * istRekursiverOnWallpaperAufruf, so only the outermost call opens and closes the list update and
 * repaints.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Resources;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using StedySoft.SenseSDK.ControlsCE.SenseAPIs;
using StedySoft.SenseSDK.Controls.SenseAPIs;
using StedySoft.SenseSDK.Hardware;
using StedySoft.SenseSDK.XmlSerialization;
using System.Drawing;

namespace VelriTro
{
    public partial class frmListDemo : Form
    {




        //texts / initilial values

       
        #region wallpaper settings


        private void OnCheckWallpaperStatusChanged(object Sender, ItemStatus Status)
        {
            try
            {
                // Only the outermost call opens an update on the list. Calls made with the flag
                // set run inside the outer call's update, and its final refresh covers them too.
                if (!istRekursiverOnWallpaperAufruf)
                {
                    senseListCtrl.BeginUpdate();
                }

                // Starts true and turns false only when a top-level call switches on a checkbox
                // outside the three wallpaper groups. At the end it picks the "active_on" or
                // "active_off" thumbnail.
                bool noChange = true;
                SensePanelCheckboxItem theCheckbox = Sender as SensePanelCheckboxItem;

                // The kind is the first token in this chain that appears anywhere in the checkbox
                // name, and it prefixes every later lookup. For example,
                // "WAKEMEUPCheckWallpaperScheduled" gives kind "WAKEMEUP" and WNum 2, so the first
                // item fetched is "WAKEMEUPOnOffWallpaperDirPortrait".
                string kind = "";
                if (theCheckbox.Name.Contains("SAVEMYDAY"))
                {
                    kind = "SAVEMYDAY";
                }
                else if (theCheckbox.Name.Contains("GOODNITE"))
                {
                    kind = "GOODNITE";
                }
                else if (theCheckbox.Name.Contains("SPARETIME"))
                {
                    kind = "SPARETIME";
                }
                else if (theCheckbox.Name.Contains("SPARETIME"))
                {
                    kind = "SPARETIME";
                }
                else if (theCheckbox.Name.Contains("WORK4ME"))
                {
                    kind = "WORK4ME";
                }
                else if (theCheckbox.Name.Contains("WAKEMEUP"))
                {
                    kind = "WAKEMEUP";
                }
                else if (theCheckbox.Name.Contains("GOODMORNING"))
                {
                    kind = "GOODMORNING";
                }
                else if (theCheckbox.Name.Contains("BONAPETIT"))
                {
                    kind = "BONAPETIT";
                }
                else if (theCheckbox.Name.Contains("AFTERNOON"))
                {
                    kind = "AFTERNOON";
                }
                else if (theCheckbox.Name.Contains("GOODEVENING"))
                {
                    kind = "GOODEVENING";
                }
                else if (theCheckbox.Name.Contains("ONTHEROAD"))
                {
                    kind = "ONTHEROAD";
                }
                else if (theCheckbox.Name.Contains("LETSGETLOUD"))
                {
                    kind = "LETSGETLOUD";
                }
                else if (theCheckbox.Name.Contains("ENJOYTHESILENCE"))
                {
                    kind = "ENJOYTHESILENCE";
                }
                else if (theCheckbox.Name.Contains("NODATA"))
                {
                    kind = "NODATA";
                }
                else if (theCheckbox.Name.Contains("SPECIAL1"))
                {
                    kind = "SPECIAL1";
                }
                else if (theCheckbox.Name.Contains("SPECIAL2"))
                {
                    kind = "SPECIAL2";
                }
                else if (theCheckbox.Name.Contains("SPECIAL3"))
                {
                    kind = "SPECIAL3";
                }
                else if (theCheckbox.Name.Contains("SPECIAL4"))
                {
                    kind = "SPECIAL4";
                }
                else if (theCheckbox.Name.Contains("SPECIAL5"))
                {
                    kind = "SPECIAL5";
                }
                else if (theCheckbox.Name.Contains("SPECIAL6"))
                {
                    kind = "SPECIAL6";
                }
                else if (theCheckbox.Name.Contains("SPECIAL7"))
                {
                    kind = "SPECIAL7";
                }
                else if (theCheckbox.Name.Contains("SPECIAL8"))
                {
                    kind = "SPECIAL8";
                }
                else if (theCheckbox.Name.Contains("SPECIAL9"))
                {
                    kind = "SPECIAL9";
                }
                else
                {
                    // A name with none of the tokens still gets a prefix, "nichtgefunden", and
                    // that prefix is used for lookups in the same way.
                    kind = "nichtgefunden";
                }

                // Picks the group from the sender's name. Any checkbox outside the three wallpaper
                // groups, including the kind's "CheckWallpaperNoChange" box, falls through to 4.
                int WNum = 4;
                if (theCheckbox.Name.Contains("WallpaperInitial"))
                {
                    WNum = 1;
                }
                else if (theCheckbox.Name.Contains("WallpaperScheduled"))
                {
                    WNum = 2;
                }
                else if (theCheckbox.Name.Contains("WallpaperWeather"))
                {
                    WNum = 3;
                }
                else
                {
                    WNum = 4;
                }
                SensePanelRadioItem theRadio;
                SensePanelOnOffItem theOnOff;
                SensePanelCheckboxItem theCheckbox2;

                bool set2Status = false;
                // A checked box shows its group's items and any other status hides them. The same
                // flag later decides whether the opposing checkboxes get switched off.
                if (theCheckbox.Status.Equals(ItemStatus.On))
                {
                    set2Status = true;//enable
                }
                else
                {
                    set2Status = false;//gray
                }

                // Initial group: eleven on/off switches for the portrait, landscape, lockscreen,
                // all-tabs, forelayer, today and 2u2 layouts.
                if (WNum == 1)
                {
                    #region WallpaperInitial
                    try
                    {
                        // Each item is toggled through both Visible and Height. Showing therefore
                        // has to restore walli_height, because an item made visible while its
                        // height is still 0 would take no space in the list.
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialPortrait"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialPortraitWide"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialPortraitVeryWide"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialLandscape"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialLockscreen"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialAllTabsPortrait"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialAllTabsLandscape"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialPortraitForelayer"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialPortraitToday"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialPortraits2u2"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperInitialLandscapes2u2"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                    }
                    catch
                    {
                        // Any failure in the group reruns the whole handler with the same sender
                        // and status. If the counter starts at 0, a group that keeps failing is
                        // retried eight times, and the ninth failure raises the counter to 9 and
                        // stops.
                        try
                        {
                            globalintretrycounterinitial++;
                            if (globalintretrycounterinitial < 9)
                            {
                                OnCheckWallpaperStatusChanged(Sender, Status);
                            }
                        }
                        catch
                        {
                        }
                    }
                    #endregion
                }
                // This runs on every pass whatever the value of WNum, so each return through the
                // handler lowers a raised counter by one until it is back at 0.
                if (globalintretrycounterinitial > 0)
                {
                    globalintretrycounterinitial--;
                }
                // Dir group, used by the scheduled checkbox. It has the same eleven layout
                // switches under "Dir", plus the additional-options checkbox and a time item.
                if (WNum == 2)
                {
                    #region WallpaperScheduled
                    try
                    {
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirPortrait"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            // The first switch and the additional-options checkbox have their own
                            // catch, so a failure there doesn't stop the rest of the group from
                            // being toggled.
                            try
                            {
                                theOnOff.Visible = true;
                                theOnOff.Height = walli_height;
                                theCheckbox2 = senseListCtrl[kind + "CheckShowAdditionalWallpaperOptions"] as SensePanelCheckboxItem;
                                theCheckbox2.Height = checkbox_height;
                                theCheckbox2.Visible = true;
                            }
                            catch
                            {
                            }

                        }
                        else
                        {
                            try
                            {
                                theOnOff.Visible = false;
                                theOnOff.Height = 0;

                                // Hiding the options checkbox also forces it Off and runs its
                                // status handler with Off, so whatever depends on it is updated as
                                // if the user had switched it off.
                                theCheckbox2 = senseListCtrl[kind + "CheckShowAdditionalWallpaperOptions"] as SensePanelCheckboxItem;
                                theCheckbox2.Status = ItemStatus.Off;
                                theCheckbox2.Height = 0;
                                theCheckbox2.Visible = false;
                                try
                                {
                                    OnCheckShowAdditionalWallpaperOptionsStatusChanged(theCheckbox2, ItemStatus.Off);
                                }
                                catch
                                {
                                }
                            }
                            catch
                            {
                            }

                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirPortraitWide"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirPortraitVeryWide"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirLandscape"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirLockscreen"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirAllTabsPortrait"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirAllTabsLandscape"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirPortraitForelayer"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirPortraitToday"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirPortraits2u2"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperDirLandscapes2u2"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        // The scheduling time item is shown and hidden with the group, using the
                        // same walli_height.
                        SensePanelTimeItem theTimeControl = senseListCtrl[kind + "TimeWallpaper"] as SensePanelTimeItem;
                        if (set2Status)
                        {
                            theTimeControl.Visible = true;
                            theTimeControl.Height = walli_height;
                        }
                        else
                        {
                            theTimeControl.Visible = false;
                            theTimeControl.Height = 0;
                        }

                    }
                    catch
                    {
                        try
                        {
                            globalintretrycounterscheduled++;
                            if (globalintretrycounterscheduled < 9)
                            {
                                OnCheckWallpaperStatusChanged(Sender, Status);
                            }
                        }
                        catch
                        {
                        }
                    }
                    #endregion
                }
                if (globalintretrycounterscheduled > 0)
                {
                    globalintretrycounterscheduled--;
                }
                // Weather group: five switches each for the 9-picture and 44-picture sets, plus a
                // radio item for each set. All twelve items follow the checkbox.
                if (WNum == 3)
                {

                    #region WallpaperWeather
                    try
                    {
                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather9picsPortrait"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather9picsPortraitWide"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather9picsLockscreen"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather9picsForelayer"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather9picsPortraits2u2"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather44picsPortrait"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather44picsPortraitWide"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather44picsLockscreen"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather44picsForelayer"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theOnOff = senseListCtrl[kind + "OnOffWallpaperWeather44picsPortraits2u2"] as SensePanelOnOffItem;
                        if (set2Status)
                        {
                            theOnOff.Visible = true;
                            theOnOff.Height = walli_height;
                        }
                        else
                        {
                            theOnOff.Visible = false;
                            theOnOff.Height = 0;
                        }

                        theRadio = senseListCtrl[kind + "RadioWallpaperWeather9pics"] as SensePanelRadioItem;
                        if (set2Status)
                        {
                            theRadio.Visible = true;
                            theRadio.Height = walli_height;
                        }
                        else
                        {
                            theRadio.Visible = false;
                            theRadio.Height = 0;
                        }

                        theRadio = senseListCtrl[kind + "RadioWallpaperWeather44pics"] as SensePanelRadioItem;
                        if (set2Status)
                        {
                            theRadio.Visible = true;
                            theRadio.Height = walli_height;
                        }
                        else
                        {
                            theRadio.Visible = false;
                            theRadio.Height = 0;
                        }
                    }
                    catch
                    {
                        try
                        {
                            globalintretrycounterweather++;
                            if (globalintretrycounterweather < 9)
                            {
                                OnCheckWallpaperStatusChanged(Sender, Status);
                            }
                        }
                        catch
                        {
                        }
                    }
                    #endregion
                }
                if (globalintretrycounterweather > 0)
                {
                    globalintretrycounterweather--;
                }
                // The sender is not one of the three wallpaper checkboxes. If it was switched on,
                // each of the kind's three wallpaper checkboxes is forced Off and the handler is
                // rerun for it so that its group gets hidden.
                if (WNum == 4)
                {
                    #region WallpaperOff
                    //Den Rest disablen:
                    try
                    {
                        theCheckbox = senseListCtrl[kind + "CheckWallpaperInitial"] as SensePanelCheckboxItem;
                        if (set2Status)
                        {
                            theCheckbox.Status = ItemStatus.Off;

                            // Only a top-level call records the change. This is what later swaps
                            // the parent item's thumbnail to "active_off".
                            if (!istRekursiverOnWallpaperAufruf)
                            {
                                noChange = false;
                            }

                            // Setting the flag before the nested call makes that call skip
                            // BeginUpdate, EndUpdate, the thumbnail and the refresh. The nested
                            // call sees a sender named kind+"CheckWallpaperInitial", so it takes
                            // WNum 1 with status Off and hides the Initial group. The flag is
                            // cleared again right after the call.
                            istRekursiverOnWallpaperAufruf = true;
                            try
                            {
                                OnCheckWallpaperStatusChanged(theCheckbox, theCheckbox.Status);
                            }
                            catch
                            {
                            }
                            istRekursiverOnWallpaperAufruf = false;
                        }


                        theCheckbox = senseListCtrl[kind + "CheckWallpaperScheduled"] as SensePanelCheckboxItem;
                        if (set2Status)
                        {
                            theCheckbox.Status = ItemStatus.Off;
                            if (!istRekursiverOnWallpaperAufruf)
                            {
                                noChange = false;
                            }
                            istRekursiverOnWallpaperAufruf = true;
                            try
                            {
                                OnCheckWallpaperStatusChanged(theCheckbox, theCheckbox.Status);
                            }
                            catch
                            {
                            }
                            istRekursiverOnWallpaperAufruf = false;
                        }


                        theCheckbox = senseListCtrl[kind + "CheckWallpaperWeather"] as SensePanelCheckboxItem;
                        if (set2Status)
                        {
                            theCheckbox.Status = ItemStatus.Off;
                            if (!istRekursiverOnWallpaperAufruf)
                            {
                                noChange = false;
                            }
                            istRekursiverOnWallpaperAufruf = true;
                            try
                            {
                                OnCheckWallpaperStatusChanged(theCheckbox, theCheckbox.Status);
                            }
                            catch
                            {
                            }
                            istRekursiverOnWallpaperAufruf = false;
                        }
                    }
                    catch
                    {
                        try
                        {
                            // Same retry scheme as the groups above, with its own counter, which
                            // is lowered right after the block.
                            globalintretrycounteralloff++;
                            if (globalintretrycounteralloff < 9)
                            {
                                OnCheckWallpaperStatusChanged(Sender, Status);
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (globalintretrycounteralloff > 0)
                    {
                        globalintretrycounteralloff--;
                    }
                    #endregion
                }
                else
                {
                    #region NoChange
                    try
                    {
                        // One of the three wallpaper checkboxes changed. When it was switched on,
                        // the kind's "CheckWallpaperNoChange" box is forced Off, so only one side
                        // stays checked. Any failure here is ignored.
                        theCheckbox = senseListCtrl[kind + "CheckWallpaperNoChange"] as SensePanelCheckboxItem;
                        if (!istRekursiverOnWallpaperAufruf)
                        {
                            noChange = true;
                        }
                        if (set2Status)
                        {
                            theCheckbox.Status = ItemStatus.Off;
                        }
                    }
                    catch
                    {
                    }
                    #endregion
                }

                if (!istRekursiverOnWallpaperAufruf)
                {
                    // The thumbnail goes on the item whose children are being shown. Turning one
                    // of the three wallpaper boxes on or off, or turning the other box off, gives
                    // "active_on". Turning the other box on gives "active_off".
                    SensePanelMoreItem saveMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
                    if (noChange)
                    {
                        temp_img = GetCHTSAppImage("active_on");
                        saveMoreItem.Thumbnail = temp_img;
                    }
                    else
                    {
                        temp_img = GetCHTSAppImage("active_off");
                        saveMoreItem.Thumbnail = temp_img;
                    }
                    senseListCtrl.EndUpdate();
                }
            }
            catch
            {
                // If anything above throws, the top-level call still closes the update it opened,
                // so the list isn't left suspended.
                if (!istRekursiverOnWallpaperAufruf)
                {
                    try
                    {
                        senseListCtrl.EndUpdate();
                    }
                    catch
                    {
                    }
                }
            }

            // Runs after both the normal path and the catch. It repaints the form and lets
            // Application.DoEvents process pending messages, so hidden and shown items appear at
            // once.
            if (!istRekursiverOnWallpaperAufruf)
            {
                try
                {
                    //Refresh:
                    senseListCtrl.BeginUpdate();
                    this.Refresh();
                    Application.DoEvents();
                    senseListCtrl.Update();
                    senseListCtrl.EndUpdate();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Suspends and resumes the list's layout around Application.DoEvents so pending messages
        /// are processed between the two calls. Errors are ignored.
        /// </summary>
        private void OnClickTheCheckWallpaperStatusChanged(object Sender)
        {
            try
            {
                senseListCtrl.SuspendLayout();
                Application.DoEvents();
                senseListCtrl.ResumeLayout();
            }
            catch
            {
            }
        }

        /// <summary>
        /// When an on/off switch is turned on, it switches off the matching switch in the other
        /// three families. The match is found by replacing the family word in the sender's name.
        /// Turning a switch off, or a name with no known family, changes nothing.
        /// </summary>
        private void OnWallpaperOnOffStatusChanged(object Sender, ItemStatus Status)
        {
            senseListCtrl.BeginUpdate();
            senseListCtrl.SuspendLayout();
            SensePanelOnOffItem theSender = Sender as SensePanelOnOffItem;

            //Wenn Schalter=aus => abbrechen
            if (Status == ItemStatus.Off)
            {
                senseListCtrl.ResumeLayout();
                senseListCtrl.EndUpdate();
                return;
            }

            // The family is the first of Initial, Weather9pics, Weather44pics and Dir found in the
            // name. Dir is tested last, so a name containing both Dir and another family word
            // counts as that other family.
            string idOnOff = theSender.Name;
            string kind = "";
            if (theSender.Name.Contains("Initial"))
            {
                kind = "Initial";
            }
            else if (theSender.Name.Contains("Weather9pics"))
            {
                kind = "Weather9pics";
            }
            else if (theSender.Name.Contains("Weather44pics"))
            {
                kind = "Weather44pics";
            }
            else if (theSender.Name.Contains("Dir"))
            {
                kind = "Dir";
            }
            else
            {
                senseListCtrl.ResumeLayout();
                senseListCtrl.EndUpdate();
                return;
            }

            SensePanelOnOffItem theOnOff;
            string newId = "";
            // The match is found by direct substitution. For example, "…DirLockscreen" becomes
            // "…InitialLockscreen" here and "…Weather9picsLockscreen" below. If no on/off item
            // comes back for the new name, only forelayer switches get a second try.
            if (kind != "Initial")
            {
                newId = idOnOff.Replace(kind, "Initial");
                theOnOff = senseListCtrl[newId] as SensePanelOnOffItem;
                if (theOnOff != null)
                {
                    theOnOff.Status = ItemStatus.Off;
                }
                else if (idOnOff.Contains("Forelayer"))
                {
                    // Forelayer names differ between families. "…Weather9picsForelayer" becomes
                    // "…InitialForelayer" on the first try, then "…InitialPortraitForelayer" here.
                    newId = idOnOff.Replace(kind, "InitialPortrait");
                    theOnOff = senseListCtrl[newId] as SensePanelOnOffItem;
                    if (theOnOff != null)
                    {
                        theOnOff.Status = ItemStatus.Off;
                    }
                }
            }

            if (kind != "Weather9pics")
            {
                newId = idOnOff.Replace(kind, "Weather9pics");
                theOnOff = senseListCtrl[newId] as SensePanelOnOffItem;
                if (theOnOff != null)
                {
                    theOnOff.Status = ItemStatus.Off;
                }
                else if (idOnOff.Contains("Forelayer"))
                {
                    // For the reverse direction, "…DirPortraitForelayer" first becomes
                    // "…Weather9picsPortraitForelayer". It is then retried with "DirPortrait"
                    // replaced by "Weather9pics", which gives "…Weather9picsForelayer".
                    newId = idOnOff.Replace(kind + "Portrait", "Weather9pics");
                    theOnOff = senseListCtrl[newId] as SensePanelOnOffItem;
                    if (theOnOff != null)
                    {
                        theOnOff.Status = ItemStatus.Off;
                    }
                }
            }

            if (kind != "Weather44pics")
            {
                newId = idOnOff.Replace(kind, "Weather44pics");
                theOnOff = senseListCtrl[newId] as SensePanelOnOffItem;
                if (theOnOff != null)
                {
                    theOnOff.Status = ItemStatus.Off;
                }
                else if (idOnOff.Contains("Forelayer"))
                {
                    newId = idOnOff.Replace(kind + "Portrait", "Weather44pics");
                    theOnOff = senseListCtrl[newId] as SensePanelOnOffItem;
                    if (theOnOff != null)
                    {
                        theOnOff.Status = ItemStatus.Off;
                    }
                }
            }

            if (kind != "Dir")
            {
                newId = idOnOff.Replace(kind, "Dir");
                theOnOff = senseListCtrl[newId] as SensePanelOnOffItem;
                if (theOnOff != null)
                {
                    theOnOff.Status = ItemStatus.Off;
                }
                else if (idOnOff.Contains("Forelayer"))
                {
                    // Same forelayer fallback as for Initial: for example,
                    // "…Weather44picsForelayer" becomes "…DirPortraitForelayer".
                    newId = idOnOff.Replace(kind, "DirPortrait");
                    theOnOff = senseListCtrl[newId] as SensePanelOnOffItem;
                    if (theOnOff != null)
                    {
                        theOnOff.Status = ItemStatus.Off;
                    }
                }
            }

            // Every exit path, including the two early returns, pairs these calls with the
            // BeginUpdate and SuspendLayout at the start.
            senseListCtrl.ResumeLayout();
            senseListCtrl.EndUpdate();
        }


        #endregion
      
        private void OnClickShowKind(object Sender)
        {
            //// Show the children of the focused item.
            senseListCtrl.ShowChildren();
        }

        #region Form Life Cycle
        /// <summary>
        /// Handlers are removed with new delegate instances. This works because delegates compare
        /// equal when they have the same target and method. The list then scrolls to its first item
        /// and is emptied while the form closes.
        /// </summary>
        private void frmListDemo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Free event handlers.
            senseListCtrl.OnBeforeShowItemChildren -= new SenseListControl.BeforeShowItemChildrenHandler(OnBeforeShowItemChildren);
            senseListCtrl.OnShowItemChildren -= new SenseListControl.ShowItemChildrenHandler(OnShowItemChildren);
            senseListCtrl.OnHideItemChildren -= new SenseListControl.HideItemChildrenHandler(OnHideItemChildren);
            senseListCtrl.ScrollIntoView(senseListCtrl[0]);
            senseListCtrl.Clear();
        }

        private void frmListDemo_Closed(object sender, EventArgs e)
        {
            // The list control is disposed only once the form has closed, after Closing has
            // already detached its handlers and cleared it.
            senseListCtrl.Dispose();
        }
        #endregion

        /// <summary>
        /// Keeps a focused textbox visible above the input panel. The scroll distance is stored in
        /// _sipOffset so it can be undone when the panel hides. Any exception is ignored.
        /// </summary>
        private void sip_EnabledChanged(object sender, EventArgs e)
        {

            // Scroll the control up so the field the user entered data into is not hidden by the sip.
            try
            {

                if (sip.Enabled)
                {
                    // Get the focused item.
                    SenseListControl.ISenseListItem item = senseListCtrl.FocusedItem;

                    // Calculate the client rectangle.
                    Rectangle clientRect = item.ClientRectangle;
                    // The item's rectangle is relative to the list, so it is shifted by the list's
                    // top to compare it with the visible desktop height.
                    clientRect.Offset(0, senseListCtrl.Bounds.Top);

                    // Is this a textbox item.
                    if (item is SensePanelTextboxItem)
                    {
                        if (clientRect.Bottom > sip.VisibleDesktop.Height)
                        {
                            // For example, a visible height of 200 and an item bottom of 260 give
                            // an offset of 60. The list scrolls by -60 now and by +60 when the
                            // panel hides.
                            _sipOffset = Math.Abs(sip.VisibleDesktop.Height - clientRect.Bottom);
                            senseListCtrl.ScrollList(-_sipOffset);
                            senseListCtrl.Invalidate();
                        }
                    }

                }
                else
                {
                    // Scrolls back only if an earlier show actually moved the list, then resets
                    // the offset, so a second hide does nothing.
                    if (!_sipOffset.Equals(0))
                    {
                        senseListCtrl.ScrollList(_sipOffset);
                        senseListCtrl.Invalidate();
                    }

                    _sipOffset = 0; 
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// The same menu item either exits or goes back one level, depending on its current text.
        /// All four save flags are cleared first, whichever branch is taken.
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e)
        {
            saveBaselineNow = false;
            saveLayoutLikeBaselineNow = false;
            isFullSense2Save = false;
            isFullTheme2Save = false;

            if (mnuExit.Text.Equals(nameLangExit) || mnuExit.Text.Equals("Exit"))
            {
                // In switch mode the program closes at once without the save prompt. Errors are
                // ignored and the method returns.
                if (isSwitchModeArgument)
                {
                    globalGeradeExitgeklickt = true;
                    globalExitZuMachen = true;
                    try
                    {
                        senseListCtrl.Dispose();
                        base.OnClosed(e);
                        Application.Exit();
                    }
                    catch
                    {
                    }
                    return;
                }

                // When the flag is set, the user is asked whether to save before exiting. Yes
                // marks the answer in IAlreadySaidYes and saves with a null sender passed by
                // reference.
                if (globalWarInEinemMoreItem)
                {
                    #region jo hat schon mal auf weitermachen geklickt, deswegen...
                    string nameLangFileSave = lang.Get("ICM_SAVEANDAPPLY");
                    if (SenseMessageBox.Show(nameLangFileSave, "CHTS" + " - " + lang.Get("ICM_H_CLOSEHINT"), SenseMessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        object theSender = null;
                        IAlreadySaidYes = true;
                        SaveCHTSSettings(ref theSender);
                    }
                    #endregion
                }
                // Closes the same way as the switch-mode path, but here globalExitZuMachen is set
                // after base.OnClosed and not before.
                senseListCtrl.Dispose();
                base.OnClosed(e);
                globalExitZuMachen = true;
                Application.Exit();
            }
            else
            {
                // Show the parent.
                senseListCtrl.ShowParent();
            }
        }
        /// <summary>
        /// Both demo menus show a form modally, and the using block disposes it once the dialog
        /// closes.
        /// </summary>
        private void mnuControls_Click(object sender, EventArgs e)
        {
            using (frmControlDemo form = new frmControlDemo())
            {
                form.ShowDialog();
            }
        }

        private void mnuDateTime_Click(object sender, EventArgs e)
        {
            using (frmDateTimeDemo form = new frmDateTimeDemo())
            {
                form.ShowDialog();
            }
        }

        private void mnuSaveBaseline_Click(object sender, EventArgs e)
        {
            // The flags are set before the question is asked and reset if the user answers No. On
            // Yes, isBaselineSaved stays true and saveBaselineNow is cleared only after the save
            // call returns.
            saveBaselineNow = true;
            isBaselineSaved = true;
            string nameLangYesNo = "";
            nameLangYesNo = lang.Get("ICM_BASELINESAVEWILLOVERWRITEEXISTINGPROCEED");
            // A result that still starts with "ICM_" is taken as an untranslated key and replaced
            // with built-in English text.
            if (nameLangYesNo.StartsWith("ICM_"))
                nameLangYesNo = "Baseline saving will overwrite existing Baseline of this ROM, if this already exists. Proceed?";
            if (SenseMessageBox.Show(nameLangYesNo, this.Text, SenseMessageBoxButtons.YesNo) == DialogResult.No)
            {
                isBaselineSaved = false;
                saveBaselineNow = false;
                return;
            }

            // The save runs while saveBaselineNow is still true, so that call can see the baseline
            // request.
            OnClickSaveManilaFiles(sender);
            saveBaselineNow = false;
        }


    }
}
