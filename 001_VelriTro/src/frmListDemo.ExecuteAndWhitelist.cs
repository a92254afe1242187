/*
 * Handlers for a Sense SDK list control that keep sibling items of the focused SensePanelMoreItem
 * in step with each other. Most handlers derive a sibling's name from the sender's name by string
 * replacement. They find that sibling with Single among parentMoreItem.Children and change its
 * visibility, text, time or thumbnail. Single throws when no child, or more than one child,
 * carries the derived name, so each derived name must match exactly one child. The whitelist
 * handler uses the SAVEMYDAYWhitelistIndex counter to name new checkbox items, and the two status
 * handlers write the chosen thumbnail through the temp_img field.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using StedySoft.SenseSDK;

using VelriTro.Properties;


namespace VelriTro
{
    public partial class frmListDemo : Form
    {

    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnCheckboxStatusChangedShowKillButtons(Object Sender, ItemStatus senderstatus  )
    {
      // Checked shows the three kill buttons at exebuttons_height and hides the three app buttons;
      // unchecked does the reverse, so only one set of three is visible at a time. Hidden buttons
      // also get height 0 so they take no space in the list.
      senseListCtrl.BeginUpdate();
      string tempName = "";

      SensePanelButtonItem tempButton; 
      
      // Every sibling name is the sender's name with "CheckShowKillButtons" replaced, so a
      // checkbox named "PCheckShowKillButtons" finds "PButtonAddKillExeTo1", "PButtonAddExeTo1"
      // and so on.
      string appID = (Sender as SensePanelCheckboxItem).Name;
      SensePanelMoreItem parentMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
              
      //kill button 1
      tempName = appID.Replace("CheckShowKillButtons", "ButtonAddKillExeTo1");
      // Single throws if the derived name matches no child or several, and the as-cast yields null
      // if the match is not a button, so all six buttons must exist under the focused parent.
      tempButton = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelButtonItem;

      if (senderstatus == ItemStatus.Checked)
      {
         tempButton.Height = exebuttons_height;  
         tempButton.Visible = true;
      }
      else
      {
         tempButton.Visible = false;
         tempButton.Height = 0;  
      }

      //kill button 2
      tempName = appID.Replace("CheckShowKillButtons", "ButtonAddKillExeTo2");
      tempButton = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelButtonItem;
      if (senderstatus == ItemStatus.Checked)
      {
         tempButton.Height = exebuttons_height;  
         tempButton.Visible = true;
      }
      else
      {
         tempButton.Visible = false;
         tempButton.Height = 0;  
      }

      //kill button 3
      tempName = appID.Replace("CheckShowKillButtons", "ButtonAddKillExeTo3");
      tempButton = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelButtonItem;
      if (senderstatus == ItemStatus.Checked)
      {
         tempButton.Height = exebuttons_height;  
         tempButton.Visible = true;
      }
      else
      {
         tempButton.Visible = false;
         tempButton.Height = 0;  
      }

      //app button 1
      tempName = appID.Replace("CheckShowKillButtons", "ButtonAddExeTo1");
      // The app buttons use the inverse of the kill-button condition above, so the two sets swap
      // places.
      tempButton = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelButtonItem;
      if (senderstatus == ItemStatus.Checked)
      {
         tempButton.Height = 0;  
         tempButton.Visible = false;
      }
      else
      {
         tempButton.Visible = true;
         tempButton.Height = exebuttons_height;  
      }

      //app button 2
      tempName = appID.Replace("CheckShowKillButtons", "ButtonAddExeTo2");
      tempButton = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelButtonItem;
      if (senderstatus == ItemStatus.Checked)
      {
         tempButton.Height = 0;  
         tempButton.Visible = false;
      }
      else
      {
         tempButton.Visible = true;
         tempButton.Height = exebuttons_height;  
      }

      //app button 3
      tempName = appID.Replace("CheckShowKillButtons", "ButtonAddExeTo3");
      tempButton = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelButtonItem;    
      if (senderstatus == ItemStatus.Checked)
      {
         tempButton.Height = 0;  
         tempButton.Visible = false;
      }
      else
      {
         tempButton.Visible = true;
         tempButton.Height = exebuttons_height;  
      }

      senseListCtrl.EndUpdate();
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnButtonClickedCopyMonday(Object Sender)
    {
      // Copies the times of StartTimeItem01 and EndTimeItem01 to items 02 through 05 for the Mo-Fr
      // button, or 02 through 07 for the Mo-Su button.
      string senderName;
      string tempName;
      SensePanelTimeItem tempTimeControl;
      Time tempTimeStart;
      Time tempTimeEnd;

      senseListCtrl.BeginUpdate();

      bool isMoFr = false;
      // The time items are looked up among the children of the focused SensePanelMoreItem, so the
      // button and its time items must sit under the same parent.
      SensePanelMoreItem parentMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
      senderName = (Sender as SensePanelButtonItem).Name;

      // Any sender whose name lacks "CopyMoFr" is handled as the Mo-Su button and must contain
      // "ButtonCopyMoSu"; otherwise Replace leaves the name unchanged and the lookups below do not
      // reach a time item.
      if (senderName.Contains("CopyMoFr"))
          isMoFr = true;


      if (isMoFr)
          tempName = senderName.Replace("ButtonCopyMoFr", "StartTimeItem01");
      else
          tempName = senderName.Replace("ButtonCopyMoSu", "StartTimeItem01");

      tempTimeControl = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelTimeItem;
      // Start and end are read once from item 01 before the loop, and the same two values are then
      // assigned to every later day.
      tempTimeStart = tempTimeControl.Time;

      if (isMoFr)
          tempName = senderName.Replace("ButtonCopyMoFr", "EndTimeItem01");
      else
          tempName = senderName.Replace("ButtonCopyMoSu", "EndTimeItem01");

      tempTimeControl = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelTimeItem;
      tempTimeEnd = tempTimeControl.Time;
 
      // Target names are built as "...Item0" plus the index, so sender "PButtonCopyMoFr" with
      // index 3 targets "PStartTimeItem03". This only yields two-digit names while the index is a
      // single digit, which holds because indexEnd is at most 7.
      int indexID = 02;
      int indexEnd = 7;

      if (isMoFr)
          indexEnd = 5;

      while (indexID <= indexEnd)
      {
          if (isMoFr)
              tempName = senderName.Replace("ButtonCopyMoFr", "StartTimeItem0");
          else
              tempName = senderName.Replace("ButtonCopyMoSu", "StartTimeItem0");

          tempName = tempName + indexID.ToString();
          tempTimeControl = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelTimeItem;
          tempTimeControl.Time = tempTimeStart;

          if (isMoFr)
              tempName = senderName.Replace("ButtonCopyMoFr", "EndTimeItem0");
          else
              tempName = senderName.Replace("ButtonCopyMoSu", "EndTimeItem0");
          tempName = tempName + indexID.ToString();
          tempTimeControl = parentMoreItem.Children.Single(i => i.Name == tempName) as SensePanelTimeItem;
          tempTimeControl.Time = tempTimeEnd;

          indexID = indexID + 1;
      }

      senseListCtrl.EndUpdate();
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnCheckboxExeClicked(Object Sender)
    {
      // Fills the app and parameter textboxes from the clicked checkbox's SecondaryText, which
      // holds the app and its parameters separated by two spaces.
      senseListCtrl.BeginUpdate();

      string appTextName = "";
      string parTextName = "";
      string strExecute = "";
      string par = "";
      string app = "";
      string senderName;

      SensePanelCheckboxItem control = Sender as SensePanelCheckboxItem;
      senderName = (Sender as SensePanelCheckboxItem).Name;

      // Mapping the digits 3 and 2 to 1 lets all three quicklink checkboxes resolve to one shared
      // pair of TextExecuteApp and TextExecutePar boxes. The replacement applies to every 2 or 3
      // anywhere in the name.
      senderName = senderName.Replace("3", "1");
      senderName = senderName.Replace("2", "1");

      parTextName = senderName.Replace("CheckItemTORREROQuicklinks1", "TextExecutePar");
      appTextName = senderName.Replace("CheckItemTORREROQuicklinks1", "TextExecuteApp");

      SensePanelMoreItem parentMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

      SensePanelTextboxItem parTextItem = parentMoreItem.Children.Single(i => i.Name == parTextName) as SensePanelTextboxItem;
      SensePanelTextboxItem appTextItem = parentMoreItem.Children.Single(i => i.Name == appTextName) as SensePanelTextboxItem;

      strExecute = strExecute.Trim();

      strExecute = control.SecondaryText;
    
      // The split is at the first double space. "app.exe  -a -b" gives app "app.exe" and par "-a
      // -b". Text without a double space becomes app alone, with an empty par.
      if (strExecute.Contains("  "))
      {
          try
          {
              app = strExecute.Substring(0, strExecute.IndexOf("  "));
              par = strExecute.Substring(strExecute.IndexOf("  ") + 2);
          }
          catch
          {
              app = "";
              par = "";
          }
      }
      else
      {
          app = strExecute;
          par = "";
      }

      try
      {
          // Errors while setting the textbox text are swallowed, leaving the boxes as they were.
          parTextItem.Text = par;
          appTextItem.Text = app;
      }
      catch
      {
      
      }

      senseListCtrl.EndUpdate();

    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnCheckboxExeKillClicked(Object Sender)
    {
      // Same steps as OnCheckboxExeClicked, but it starts from the Kill checkbox names and fills
      // the same TextExecuteApp and TextExecutePar boxes.
      senseListCtrl.BeginUpdate();

      string appTextName = "";
      string parTextName = "";
      string strExecute = "";
      string par = "";
      string app = "";
      string senderName;

      SensePanelCheckboxItem control = Sender as SensePanelCheckboxItem;
      senderName = (Sender as SensePanelCheckboxItem).Name;

      senderName = senderName.Replace("3", "1");
      senderName = senderName.Replace("2", "1");

      parTextName = senderName.Replace("CheckItemTORREROQuicklinksKill1", "TextExecutePar");
      appTextName = senderName.Replace("CheckItemTORREROQuicklinksKill1", "TextExecuteApp");

      SensePanelMoreItem parentMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;

      SensePanelTextboxItem parTextItem = parentMoreItem.Children.Single(i => i.Name == parTextName) as SensePanelTextboxItem;
      SensePanelTextboxItem appTextItem = parentMoreItem.Children.Single(i => i.Name == appTextName) as SensePanelTextboxItem;

      strExecute = strExecute.Trim();
      strExecute = control.SecondaryText;
      
      if (strExecute.Contains("  "))
      {
          try
          {
              app = strExecute.Substring(0, strExecute.IndexOf("  "));
              par = strExecute.Substring(strExecute.IndexOf("  ") + 2);
          }
          catch
          {
              app = "";
              par = "";
          }
      }
      else
      {
          app = strExecute;
          par = "";
      }

      try
      {
          parTextItem.Text = par;
          appTextItem.Text = app;
      }
      catch
      {
      }

     senseListCtrl.EndUpdate();
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnCheckboxExeStatusChanged( Object Sender, ItemStatus Status ){

      // Sets the focused parent's thumbnail to the "active_on" image when any of its three
      // quicklink checkboxes is checked, and to "active_off" when none is. Sender and Status are
      // not read; all three checkboxes are reread, so the result holds whichever one changed.
      SensePanelMoreItem parentMoreItem;
      SensePanelCheckboxItem tempCheckbox1;
      SensePanelCheckboxItem tempCheckbox2;
      SensePanelCheckboxItem tempCheckbox3;

      string senderName;
      string checkName1;
      string checkName2;
      string checkName3;

      bool isActive;

      senseListCtrl.BeginUpdate();

      parentMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
      isActive = false;

      try
      {
          // The checkbox names come from the parent's own name. With "Child" removed and "Execute"
          // replaced, a parent named "PExecuteChild" yields "PCheckItemTORREROQuicklinks1" through
          // "...3".
          senderName = parentMoreItem.Name;
          senderName = senderName.Replace("Child", "");

          checkName1 = senderName.Replace("Execute", "CheckItemTORREROQuicklinks1");
          checkName2 = senderName.Replace("Execute", "CheckItemTORREROQuicklinks2");
          checkName3 = senderName.Replace("Execute", "CheckItemTORREROQuicklinks3");

          tempCheckbox1 = parentMoreItem.Children.Single(i => i.Name == checkName1) as SensePanelCheckboxItem;
          tempCheckbox2 = parentMoreItem.Children.Single(i => i.Name == checkName2) as SensePanelCheckboxItem;
          tempCheckbox3 = parentMoreItem.Children.Single(i => i.Name == checkName3) as SensePanelCheckboxItem;

          isActive = false;
          if (tempCheckbox1.Status == ItemStatus.Checked)
          {
              isActive = true;
          }

          if (tempCheckbox2.Status == ItemStatus.Checked)
          {
              isActive = true;
          }

          if (tempCheckbox3.Status == ItemStatus.Checked)
          {
              isActive = true;
          }

          if (isActive)
          {
              temp_img = GetCHTSAppImage("active_on");
          }
          else
          {
              temp_img = GetCHTSAppImage("active_off");
          }


          // A failed lookup throws before this line and the empty catch swallows it, so the
          // thumbnail keeps its previous image.
          parentMoreItem.Thumbnail = temp_img;
      }
      catch
      {
      }
      senseListCtrl.EndUpdate();
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnCheckboxExeKillStatusChanged(Object Sender, ItemStatus Status)
    {

      // Mirrors OnCheckboxExeStatusChanged for the three Kill checkboxes. The thumbnail therefore
      // reflects whichever set's handler ran last.
      SensePanelMoreItem parentMoreItem;
      SensePanelCheckboxItem tempCheckbox1;
      SensePanelCheckboxItem tempCheckbox2;
      SensePanelCheckboxItem tempCheckbox3;

      string senderName;
      string checkName1;
      string checkName2;
      string checkName3;

      bool isActive;

      senseListCtrl.BeginUpdate();

      parentMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
      isActive = false;

      try 
      {
          senderName = parentMoreItem.Name;
          senderName = senderName.Replace("Child", "");

          checkName1 = senderName.Replace("Execute", "CheckItemTORREROQuicklinksKill1");
          checkName2 = senderName.Replace("Execute", "CheckItemTORREROQuicklinksKill2");
          checkName3 = senderName.Replace("Execute", "CheckItemTORREROQuicklinksKill3");

          tempCheckbox1 = parentMoreItem.Children.Single(i => i.Name == checkName1) as SensePanelCheckboxItem;
          tempCheckbox2 = parentMoreItem.Children.Single(i => i.Name == checkName2) as SensePanelCheckboxItem;
          tempCheckbox3 = parentMoreItem.Children.Single(i => i.Name == checkName3) as SensePanelCheckboxItem;

          isActive = false;
          if (tempCheckbox1.Status == ItemStatus.Checked)
          {
              isActive = true;
          }

          if (tempCheckbox2.Status == ItemStatus.Checked)
          {
              isActive = true;
          }

          if (tempCheckbox3.Status == ItemStatus.Checked)
          {
              isActive = true;
          }

          if (isActive)
          {
              temp_img = GetCHTSAppImage("active_on");
          }
          else
          {
              temp_img = GetCHTSAppImage("active_off");
          }


          parentMoreItem.Thumbnail = temp_img;
      }
      catch
      {
          
      }
      senseListCtrl.EndUpdate();
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnCheckboxStatusChanged( Object Sender, ItemStatus Status ){
        
      // Writes the sender's state into its SecondaryText, for example "Enabled and Checked", then
      // enables the partner checkbox only while the sender is checked. CheckItem01 and CheckItem02
      // are partners; any other sender name, including the whitelist entries added in
      // OnComboSelectedIndexChanged, targets CheckItem01.
      SensePanelCheckboxItem control = Sender as SensePanelCheckboxItem;
      control.SecondaryText = string.Format("{0} and {1}", 
          control.Enabled ? "Enabled" : "Disabled", 
          control.Status.Equals(ItemStatus.Checked)  ? "Checked" : "Un-Checked" );
      
      // The as-cast yields null when the item found is not a checkbox, and the null check then
      // skips the partner update.
      SensePanelCheckboxItem check = senseListCtrl[ control.Name.Equals("CheckItem01") ? "CheckItem02" : "CheckItem01" ] as SensePanelCheckboxItem;
      if( check != null ){
        check.Enabled = Status.Equals(ItemStatus.Checked);
        check.SecondaryText = string.Format("{0} and {1}", 
            check.Enabled ? "Enabled" : "Disabled", 
            check.Status.Equals(ItemStatus.Checked) ? "Checked" : "Un-Checked" );
      }
      
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnCheckboxTextStatusChanged( Object Sender, ItemStatus Status ){
      
      // Checked switches TextItem01 and TextItem02 to the three-cell layout; unchecked switches
      // them to the four-cell layout.
      ItemStatus _status = (Sender as SensePanelCheckboxItem).Status;
      senseListCtrl.BeginUpdate();

      (senseListCtrl[ "TextItem01" ] as SensePanelTextboxItem).LayoutSytle = 
      _status.Equals(ItemStatus.Checked) ? SenseTexboxLayoutStyle.ThreeCell : SenseTexboxLayoutStyle.FourCell;
      
      (senseListCtrl[ "TextItem02" ] as SensePanelTextboxItem).LayoutSytle = 
      _status.Equals(ItemStatus.Checked) ? SenseTexboxLayoutStyle.ThreeCell : SenseTexboxLayoutStyle.FourCell;
      
      senseListCtrl.EndUpdate();
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnTrackbarItemValueChanged(Object Sender, int Value)
    {
      (senseListCtrl[ "TrackItem02" ] as SensePanelTrackbarItem).AnimateValueTo((Sender as SensePanelTrackbarItem).Value);
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnComboToneFilesSelectedValueChanged(Object Sender, object Value)
    {
      
      // Rewrites the combo's label as "label : value" for the selected value, or back to the bare
      // label when the value starts with "<".
      senseListCtrl.BeginUpdate();
      try
      {
          senseListCtrl.BeginUpdate();

          SensePanelComboItem control = Sender as SensePanelComboItem;

          string labelValue = "";
          string freeValue = "";

          // The cast requires SelectedValue to be a string, and a null value fails at StartsWith;
          // either exception ends in the catch below.
          freeValue = (string)control.SelectedValue;
          labelValue = control.LabelText;

          // Text from the first colon onward is cut together with the one character before it, so
          // "Tone : a.wav" (colon at index 5) becomes "Tone". A label that begins with a colon
          // gives a negative length, which throws into the catch.
          if (labelValue.Contains(":"))
          {
              labelValue = labelValue.Substring(0, labelValue.IndexOf(':') - 1);
          }


          if (!freeValue.StartsWith("<"))
          {
              labelValue = labelValue + " : " + freeValue;
          }

          control.LabelText = labelValue;

          senseListCtrl.EndUpdate();

      }
      catch 
      {
          try
          {
              senseListCtrl.EndUpdate();
          }
          catch
          {}

          try
          {
              senseListCtrl.EndUpdate();
          }
          catch 
          {}
      }

      senseListCtrl.EndUpdate();
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnComboSelectedIndexChanged(Object Sender, int Index)
    {
      // Index 0 adds nothing. Any other selection appends a new, checked and enabled checkbox
      // showing the selected text to the focused parent.
      if ( Index != 0 )
      {
        senseListCtrl.BeginUpdate();
        string senderName = (Sender as SensePanelComboItem).Name;
        string tempProcessListName = senderName.Replace("ComboWhitelistProcess", "ListWhitelistProcess");

        // The shared counter is incremented before naming. With the counter at 3 and sender
        // "PComboWhitelistProcess", the new item is named "PListWhitelistProcess4".
        SAVEMYDAYWhitelistIndex = SAVEMYDAYWhitelistIndex + 1;
        tempProcessListName = tempProcessListName + SAVEMYDAYWhitelistIndex.ToString();

        string text;

        SensePanelComboItem comboTemp = Sender as SensePanelComboItem;
        text = comboTemp.SelectedText;      

        SensePanelMoreItem parentMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;      
          
          
        SensePanelCheckboxItem tempCheckbox1;
        tempCheckbox1 = new SensePanelCheckboxItem(tempProcessListName);
        tempCheckbox1.ButtonAnimation = _buttonAnimation;
        tempCheckbox1.ProcessEntireButton = _processEntireButton;

        tempCheckbox1.PrimaryText = text;
        tempCheckbox1.Enabled = true;

        tempCheckbox1.Status = ItemStatus.Checked;
        tempCheckbox1.SecondaryText = "tap on name to remove, uncheck to disable";

        // Status changes on the new item go through OnCheckboxStatusChanged, which replaces this
        // hint text with the "Enabled/Checked" summary.
        tempCheckbox1.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(OnCheckboxStatusChanged);
        tempCheckbox1.OnClick += new SensePanelCheckboxItem.ClickEventHandler(OnClickGeneric);

        parentMoreItem.Children.Add(tempCheckbox1);

        senseListCtrl.EndUpdate();

      }
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
    void OnButtonItemClick(Object Sender)
    {

      // Finds the sibling combo by replacing "ButtonRefresh" with "ComboWhitelistProcess" in the
      // button's name, then passes that combo to fillProcessCombo.
      string derName = (Sender as SensePanelButtonItem).Name;
      derName = derName.Replace("ButtonRefresh", "ComboWhitelistProcess");

      SensePanelComboItem comboTemp;
      SensePanelMoreItem parentMoreItem = senseListCtrl.ParentFocusedItem as SensePanelMoreItem;
      comboTemp = parentMoreItem.Children.Single(i => i.Name == derName) as SensePanelComboItem;

      fillProcessCombo(comboTemp);
    }
    //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++


  }
}
