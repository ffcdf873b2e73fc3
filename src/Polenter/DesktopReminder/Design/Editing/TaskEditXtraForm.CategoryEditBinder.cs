/*
 * Fills a category editor from a category list event and keeps the editor's first button enabled
 * only while it holds items. On a button press whose tag matches a string table entry, it requires
 * a pro license before the presenter creates a category. A small filter class separately picks out
 * notes whose Id differs from a held note.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Polenter.DesktopReminder.Design.Controls;
using Polenter.DesktopReminder.Design.Licensing;
using Polenter.DesktopReminder.Model;
using Polenter.DesktopReminder.Properties;
using DevExpress.XtraBars.Ribbon;

namespace Polenter.DesktopReminder.Design.Editing {
   public partial class TaskEditXtraForm : RibbonForm {

      internal partial class CategoryEditBinder {

         /// <summary>
         /// Each category is added and selected in turn, so the last one in the array ends up
         /// selected; an empty array changes nothing.
         /// </summary>
         private void LoadCategories(object sender, CategoryEvents.CategoryListEventArgs e) {
            Category[] categories = e.Categories;
            for (int i = 0; i < categories.Length; i++) {
               var category = categories[i];
               categoryEdit.AddCategory(category);
               categoryEdit.SelectedCategoryId = category.Id;
            }
         }

         private void HandleItemsChanged(object sender, EventArgs e) {
            UpdateButtonState();
         }

         /// <summary>
         /// For example, a count of 0 disables button 0, and a count of 3 enables it.
         /// </summary>
         private void UpdateButtonState() {
            int count = categoryEdit.Properties.Items.Count;
            categoryEdit.Properties.Buttons[0].Enabled = count > 0;
         }

         /// <summary>
         /// A null tag becomes an empty string so the comparison never touches null; the button
         /// state is refreshed after every press.
         /// </summary>
         private void HandleButtonPressed(object sender, ButtonPressedEventArgs e) {
            string link;
            if (e.Button.Tag == null) {
               link = string.Empty;
            } else {
               link = e.Button.Tag.ToString();
            }
            if (link == Resources3.StringTable.DecodeString(296)) {
               RequireProLicense();
            }
            UpdateButtonState();
         }

         private void RequireProLicense() {
            if (!ConfirmProLicense()) {
               return;
            }
            Presenter.CreateCategory();
         }

         /// <summary>
         /// Ask the user to enter license
         /// </summary>
         /// <returns>False when the user does not provide valid licesne</returns>
         private bool ConfirmProLicense() {
            // A licensed user gets true without any dialog; otherwise the modal dialog runs and
            // the license is checked again afterwards, ignoring the dialog's own result.
            string message;
            if (Licensing4.LicenseBase.Instance().IsLicensed()) {
               return true;
            } else {
               message = string.Format(Resources.License_CustomCategoriesAreEnabledOnlyInXPro, Application.ProductName);
            }
            using (var frm = new ActivateProForm(message, false)) {
               frm.ShowDialog();
               return Licensing4.LicenseBase.Instance().IsLicensed();
            }
         }
      }

      /// <summary>
      /// The note field must be set before IsOtherNote is called, which returns true for every note
      /// whose Id differs from it.
      /// </summary>
      private sealed class NoteIdFilter {
         public Note note;

         public bool IsOtherNote(Note n) {
            return n.Id != note.Id;
         }
      }
   }
}
