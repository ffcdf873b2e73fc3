/*
 * A DevExpress image combo box that lists Category objects, each item showing the category's
 * display name with an image picked by its color. Initialize clears and refills the list, skipping
 * ids in CategoryIdsToSuppress, so suppression must be set before Initialize to take effect.
 * Selection is exposed both as the Category stored in the item's Value and as its Id. Lookup and
 * removal match categories by Id rather than by instance. One image cache supplies the control's
 * SmallImages and is disposed with the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using App.ImageCaching;
using DevExpress.XtraEditors.Drawing;
using Polenter.DesktopReminder.Model;

namespace Polenter.DesktopReminder.Design.Controls {
    [ToolboxItem(true)]
    public class CategoryComboBoxEdit : DevExpress.XtraEditors.ImageComboBoxEdit, ICategoryBrowser {
        /// <summary>
        /// Item image indexes from AddCategory point into this cache's image list.
        /// </summary>
        private readonly ImageListCache _colorToImageProvider;
        private int[] _categoryIdsToSuppress;

        public CategoryComboBoxEdit() {
            _colorToImageProvider = new ImageListCache();
            // Items store only indexes into this list, so it is attached before any item is added.
            Properties.SmallImages = _colorToImageProvider.GetImageList();
        }

        public int[] CategoryIdsToSuppress {
            // Created lazily as an empty array, so Array.Exists in Initialize never sees null,
            // even after a null is assigned.
            [MethodImpl(MethodImplOptions.NoInlining)]get {
                if (_categoryIdsToSuppress == null) {
                    _categoryIdsToSuppress = new int[] { };
                }
                return _categoryIdsToSuppress;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]set {
                _categoryIdsToSuppress = value;
            }
        }

        public int SelectedCategoryId {
            [MethodImpl(MethodImplOptions.NoInlining)]get {
                var category = SelectedCategory;
                // Returns -1 when nothing is selected.
                return category == null ? -1 : category.Id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]set {
                // Selects the first item whose category Id matches. With no match, for example -1,
                // the selection is cleared.
                if (!DesignMode) {
                    foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem item in Properties.Items) {
                        var category = (Category)item.Value;
                        if (category.Id == value) {
                            SelectedItem = item;
                            return;
                        }
                    }
                    SelectedItem = null;
                }
            }
        }

        public Category SelectedCategory {
            [MethodImpl(MethodImplOptions.NoInlining)]get {
                var item = (DevExpress.XtraEditors.Controls.ImageComboBoxItem)SelectedItem;
                return
                    item == null
                    ? null
                    : (Category)item.Value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveCategory(Category category) {
            // Matching is by Id, so another instance with the same Id removes the listed item. An
            // unlisted category is ignored.
            var view = GetItemByCategory(category);
            if (view != null) {
                Properties.Items.Remove(view);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(IEnumerable<Category> categories) {
            // BeginUpdate and EndUpdate batch the refill into one repaint.
            BeginUpdate();
            Properties.Items.Clear();
            foreach (var category in categories) {
                // Example: with suppressed ids {3}, categories with ids 1, 3 and 5 yield items for
                // 1 and 5.
                if (Array.Exists(CategoryIdsToSuppress, id => id == category.Id)) {
                    continue;
                }
                AddCategory(category);
            }
            EndUpdate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCategory(Category category) {
            int imageIndex;
            DevExpress.XtraEditors.Controls.ImageComboBoxItem item;
            // No suppression or duplicate check happens here. Adding an Id twice gives two items,
            // and GetItemByCategory returns the first.
            imageIndex = _colorToImageProvider.GetImageIndex(category.Color);
            item = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(category.DisplayName, category, imageIndex);
            Properties.Items.Add(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DevExpress.XtraEditors.Controls.ImageComboBoxItem GetItemByCategory(Category c) {
            foreach (DevExpress.XtraEditors.Controls.ImageComboBoxItem item in Properties.Items) {
                var iteratedCategory = (Category)item.Value;
                if (iteratedCategory.Id != c.Id) {
                    continue;
                }
                var iteratedItem = item;
                return iteratedItem;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisposeMyImages() {
            _colorToImageProvider.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // The cache is released on every Dispose call, whatever disposing is, before the base
            // cleanup.
            DisposeMyImages();
            base.Dispose(disposing);
        }
    }
}
