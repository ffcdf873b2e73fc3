/*
 * Shows categories in a DevExpress image list box, where each item pairs a category with the image
 * index that the image list cache returns for its color. The constructor binds the control's image
 * list to that cache, so the indices from AddCategory and RefreshData point into that list. Items
 * wrap categories in CategoryEntry, and selection and lookup match categories by Id rather than by
 * reference. Initialize rebuilds the whole list, while AddCategory, RemoveCategory and RefreshData
 * change one item each.
 */
using System.Collections.Generic;
using System.Drawing;
using App.ImageCaching;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Polenter.DesktopReminder.Model;

namespace Polenter.DesktopReminder.Design.Controls
{
    public class CategoryListBox
        : ImageListBoxControl, ICategoryBrowser
    {
        private readonly ImageListCache _imageListCache;

        public CategoryListBox()
        {
            _imageListCache = new ImageListCache();
            ImageList = _imageListCache.GetImageList();
        }

        /// <summary>
        /// Returns -1 when nothing is selected. Setting an Id that no item has clears the
        /// selection, and setting it in design mode does nothing.
        /// </summary>
        public int SelectedCategoryId
        {
            get
            {
                var category = SelectedCategory;
                if (category == null)
                {
                    return -1;
                }
                return category.Id;
            }
            set
            {
                if (DesignMode)
                {
                    return;
                }

                foreach (ListBoxItem item in Items)
                {
                    var entry = (CategoryEntry)item.Value;
                    if (entry.GetCategory().Id == value)
                    {
                        SelectedItem = item;
                        return;
                    }
                }

                SelectedItem = null;
            }
        }



        #region Interface ICategoryBrowser

        /// <summary>
        /// Reads the CategoryEntry stored as the selected item's value, and is null when no item is
        /// selected.
        /// </summary>
        public Polenter.DesktopReminder.Model.Category SelectedCategory
        {
            get
            {
                if (SelectedItem == null)
                {
                    return null;
                }

                var listBoxItem = (ListBoxItem)SelectedItem;
                return ((CategoryEntry)listBoxItem.Value).GetCategory();
            }
        }

        #endregion



        public void AddCategory(Polenter.DesktopReminder.Model.Category category)
        {
            var index = _imageListCache.GetImageIndex(category.Color);
            CategoryEntry item = new CategoryEntry(category);
            Items.Add(item, index);
        }

        /// <summary>
        /// Removes the item whose category has the same Id; a category not in the list is ignored.
        /// </summary>
        public void RemoveCategory(Polenter.DesktopReminder.Model.Category category)
        {
            var investor = FindItemFor(category);
            if (investor != null)
            {
                Items.Remove(investor);
            }
        }

        public void Initialize(IEnumerable<Polenter.DesktopReminder.Model.Category> categories)
        {
            // BeginUpdate and EndUpdate wrap the clear and refill, so the control is not redrawn
            // for each added item.
            BeginUpdate();
            Items.Clear();
            foreach (var category in categories)
            {
                AddCategory(category);
            }
            EndUpdate();
        }



        /// <summary>
        /// Only the image index is recomputed from the current color, for example after the color
        /// changes; the item's text is not touched here, and a category not in the list is ignored.
        /// </summary>
        public void RefreshData(Polenter.DesktopReminder.Model.Category category)
        {
            var image = _imageListCache.GetImageIndex(category.Color);
            var item = FindItemFor(category);

            if (item == null)
            {
                return;
            }

            item.ImageIndex = image;
        }



        /// <summary>
        /// Scans the items in order and returns the first one whose category Id matches, or null.
        /// </summary>
        private ImageListBoxItem FindItemFor(Polenter.DesktopReminder.Model.Category c)
        {
            foreach (ImageListBoxItem item in Items)
            {
                var Investor = (CategoryEntry)item.Value;
                if (Investor.GetCategory().Id == c.Id)
                {
                    return item;
                }
            }
            return null;
        }


        private class CategoryEntry
        {
            private readonly Polenter.DesktopReminder.Model.Category _category;

            public CategoryEntry(Polenter.DesktopReminder.Model.Category category)
            {
                _category = category;
            }

            public Polenter.DesktopReminder.Model.Category GetCategory()
            {
                return _category;
            }

            /// <summary>
            /// Returns the category's display name as the entry's text.
            /// </summary>
            public override string ToString()
            {
                return _category.DisplayName;
            }

        }
    }
}
