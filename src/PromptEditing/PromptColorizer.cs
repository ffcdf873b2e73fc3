/*
 * Shows a text edit's NullValuePrompt inside a bar edit item by storing the prompt as the real
 * edit value while the item is empty, and greys it out. HiddenEditor writes the prompt in when
 * editing ends with nothing entered, ShownEditor clears it when editing starts, and
 * EditValueChanged picks gray or the normal color by comparing the value with the prompt. The
 * item's Edit must be a RepositoryItemTextEdit or the casts throw.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace PromptEditing
{
    class PromptColorizer
    {
        private readonly Color normalForeColor;
        private readonly BarEditItem editItem;
        private readonly Color promptForeColor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PromptColorizer(BarEditItem editItem)
        {
            this.editItem = editItem;
            // Captured once before any prompt coloring, so this is the color restored for real
            // text or a null value.
            normalForeColor = editItem.Edit.Appearance.ForeColor;
            promptForeColor = SystemColors.GrayText;
            SubscribeToEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubscribeToEvents()
        {
            editItem.ShownEditor += OnShownEditor;
            editItem.HiddenEditor += OnHiddenEditor;
            editItem.EditValueChanged += OnEditValueChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditValueChanged(object sender, EventArgs e)
        {
            BarEditItem item = (BarEditItem)sender;
            if (item.EditValue == null)
            {
                item.Edit.Appearance.ForeColor = normalForeColor;
                return;
            }

            // Any value whose text equals the prompt is treated as the prompt, including the same
            // text typed by a user.
            if (item.EditValue.ToString() == ((RepositoryItemTextEdit)item.Edit).NullValuePrompt)
            {
                item.Edit.Appearance.ForeColor = promptForeColor;
                return;
            }

            item.Edit.Appearance.ForeColor = normalForeColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHiddenEditor(object sender, ItemClickEventArgs e)
        {
            BarEditItemLink link = (BarEditItemLink)e.Link;
            // Null and an empty string both count as empty and are replaced by the prompt.
            if (link.EditValue != null && !string.IsNullOrEmpty(link.EditValue.ToString()))
            {
                return;
            }

            link.EditValue = ((RepositoryItemTextEdit)link.Edit).NullValuePrompt;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShownEditor(object sender, ItemClickEventArgs e)
        {
            BarEditItemLink link = (BarEditItemLink)e.Link;
            TextEdit editor = link.ActiveEditor as TextEdit;
            if (editor.Text != editor.Properties.NullValuePrompt)
            {
                return;
            }

            // Clearing the prompt and resetting the color when editing starts keeps the gray
            // prompt text out of the user's input.
            editor.Text = string.Empty;
            editor.Properties.Appearance.ForeColor = normalForeColor;
        }
    }
}
