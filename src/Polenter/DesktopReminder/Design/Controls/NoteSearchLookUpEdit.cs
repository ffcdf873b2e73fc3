/*
 * A DevExpress search lookup editor that lists notes by wrapping each Model.Note in a NoteRow and
 * binding the resulting array as its data source. EditValue holds the chosen row's Id: SelectNote
 * writes it and FindSelectedNote maps it back to a note by scanning the bound rows. Two tagged
 * editor buttons raise NewNoteButtonClick and OpenNoteButtonClick. The open button's enabled state
 * is recomputed on load and on every edit-value change. When a popup form is created, its footer
 * layout item is hidden.
 */
namespace Polenter.DesktopReminder.Design.Controls
{
   
   using System;
using ae;
   using System.ComponentModel;
   using System.Linq;
   using System.Windows.Forms;
   using DevExpress.XtraEditors.Controls;
   using DevExpress.XtraEditors.Drawing;
   using DevExpress.XtraEditors.Popup;
   using DevExpress.XtraEditors.Repository;
   using DevExpress.XtraGrid.Editors;
   using DevExpress.XtraLayout;
   using DevExpress.XtraLayout.Utils;
   using Polenter.DesktopReminder.Model;
   [ToolboxItem(true)]
   public partial class NoteSearchLookUpEdit : DevExpress.XtraEditors.SearchLookUpEdit
   {
      /// <summary>
      /// Configuring in the constructor gives every instance, including ones placed from the
      /// toolbox, the same value, display and footer settings before any data is bound.
      /// </summary>
      public NoteSearchLookUpEdit()
      {
         this.ConfigureProperties();
      }
      
      internal static class ButtonActions
      {
         public const string NewButtonTag = "new";
         public const string OpenButtonTag = "open";
      }

      public partial class NoteRow
      {
         /// <summary>
         /// The wrapped note; every property of the row reads through it, so a changed Title shows
         /// on the next read.
         /// </summary>
         private Model.Note note;

         public NoteRow(Model.Note note)
         {
            this.note = note;
         }

         /// <summary>
         /// Browsable(false) keeps Note and Id out of the popup grid's columns, which leaves Title
         /// as the visible column.
         /// </summary>
         [Browsable(false)]
         internal Model.Note Note
         {
            get { return note; }
            private set { note = value; }
         }

         [Browsable(false)]
         public string Id
         {
            get { return this.Note.Id; }
         }

         [Localization2.LocalizedDisplayName("Captions_Notes")]
         public string Title
         {
            get { return this.Note.Title; }
         }

         /// <summary>
         /// Returns Title, so a row rendered as plain text shows the note's title.
         /// </summary>
         public override string ToString()
         {
            return this.Title;
         }
      }

      protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
      {
         
         // The two tag checks are independent, and base.OnClickButton still runs afterwards for
         // every button, including these two.
         if (buttonInfo.Button != null && object.Equals(buttonInfo.Button.Tag, Resources3.StringTable.DecodeString(296)))
         {
            this.OnNewNoteButtonClick();
         }
         if (buttonInfo.Button != null && object.Equals(buttonInfo.Button.Tag, Resources3.StringTable.DecodeString(300)))
         {
            this.OnOpenNoteButtonClick();
         }
         base.OnClickButton(buttonInfo);
      }

      protected override void OnLoaded()
      {
         base.OnLoaded();
         this.UpdateNoteButtonState();
      }

      protected override void OnEditValueChanged()
      {
         // The button state is updated before the base call, so whatever the base call triggers
         // already sees the new enabled state.
         this.UpdateNoteButtonState();
         base.OnEditValueChanged();
      }

      /// <summary>
      /// Returns the first button whose Tag matches the same decoded value that OnClickButton uses
      /// for the open action, or null if there is none.
      /// </summary>
      private EditorButton GetDownloadButton()
      {
         return this.Properties.Buttons.Cast<EditorButton>().FirstOrDefault(c => object.Equals(c.Tag, Resources3.StringTable.DecodeString(300)));
      }

      internal void UpdateNoteButtonState()
      {
         EditorButton button = this.GetDownloadButton();
         // The action index is 1 when that extra button exists and 0 when it does not.
         this.Properties.ActionButtonIndex = button != null ? 1 : 0;
         if (button == null)
         {
            return;
         }
            
         // Re-evaluated only on load and on edit-value change, so a change in GetNotes() alone
         // leaves the button state stale until UpdateNoteButtonState is called again.
         button.Enabled = this.EditValue != null && SharedState.GetPrimaryStore().GetNotes() != null;
      }

      internal event EventHandler OpenNoteButtonClick;

      protected virtual void OnOpenNoteButtonClick()
      {
         // Copying the delegate to a local first means a handler removed between the null check
         // and the call cannot cause a null invocation.
         EventHandler handler = this.OpenNoteButtonClick;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      internal event EventHandler NewNoteButtonClick;

      protected virtual void OnNewNoteButtonClick()
      {
         EventHandler handler = this.NewNoteButtonClick;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      private void ConfigureProperties()
      {         
         this.Properties.ValueMember = Resources3.StringTable.DecodeString(304);
         this.Properties.DisplayMember = Resources3.StringTable.DecodeString(308);
         this.Properties.NullText = string.Empty;
         this.Properties.ShowFooter = false;
      }

      internal void PopulateNotes(Polenter.DesktopReminder.Model.NoteXpCollection items)
      {
         // A null collection binds an empty array rather than null, so GetRows then returns an
         // empty array and FindSelectedNote finds nothing.
         if (items != null)
         {
            var noteRows = from i in items select new NoteRow(i);
            this.Properties.DataSource = noteRows.ToArray();
            return;
         }                
         this.Properties.DataSource = new NoteRow[] { };
      }

      internal Polenter.DesktopReminder.Model.Note FindSelectedNote()
      {
         // The cast assumes EditValue holds a string Id, as SelectNote sets it.
         var id = (string)this.EditValue;
         if (id == null)
         {
            return null;
         }
         // Before PopulateNotes has run, DataSource is null and the method returns null.
         var rows = this.GetRows();
         if (rows == null)
         {
            return null;
         }
         // This is a linear scan that takes the first match. For example, with rows whose Ids are
         // "a" and "b" and an EditValue of "b", the second row's note is returned. With duplicate
         // Ids, only the earlier row is ever found.
         var note = rows.FirstOrDefault(r => r.Id == id);
         if (note != null)
         {
            return note.Note;
         }            
         return null;
      }

      internal void SelectNote(Polenter.DesktopReminder.Model.Note value)
      {
         // Passing null clears the selection. Assigning EditValue also triggers
         // OnEditValueChanged, which refreshes the open button.
         this.EditValue = value != null ? value.Id : null;
      }

      private NoteRow[] GetRows()
      {
         return (NoteRow[])this.Properties.DataSource;
      }

      protected override PopupBaseForm CreatePopupForm()
      {
         // ShowFooter is already false, but the footer layout item is also set to Never so that it
         // takes no space in the popup.
         PopupBaseForm popupForm = base.CreatePopupForm();
         LayoutControlItem footer = GetFooterLayoutItem(popupForm);
         if (footer != null)
         {
            HideFooter(footer);
         }            
         return popupForm;
      }

      private void HideFooter(LayoutControlItem footer)
      {
         if (footer == null)
         {
            return;
         }
                    
         footer.Visibility = LayoutVisibility.Never;
      }

      private LayoutControlItem GetFooterLayoutItem(PopupBaseForm popupForm)
      {
         // Searches the popup's SearchEditLookUpPopup for a LayoutControl that contains a control
         // with the decoded name, and returns that control's layout item. It returns null when no
         // level matches.
         foreach (Control popupFormControls in popupForm.Controls)
         {
            if (popupFormControls is SearchEditLookUpPopup)
            {
               var popup = popupFormControls as SearchEditLookUpPopup;
               foreach (Control formControl in popup.Controls)
               {
                  if (!(formControl is LayoutControl))
                  {
                     continue;
                  }
                   var layoutControl = formControl as LayoutControl;
                   Control footerControl = layoutControl.GetControlByName(Resources3.StringTable.DecodeString(312));                        
                   if (footerControl == null)
                   {
                       continue;
                   }
                    
                   return layoutControl.GetItemByControl(footerControl);
               }                                                                        
            }            
         }                  
         return null;
      }      
   }
}
