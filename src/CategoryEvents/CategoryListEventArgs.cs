/*
 * Event data holding a list of categories. The constructor rejects null and stores a copy with
 * duplicates removed, so each handler sees each category once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Polenter.DesktopReminder.Model;

namespace CategoryEvents {
    internal class CategoryListEventArgs : EventArgs {
        Category[] categoryList;

        public CategoryListEventArgs(IEnumerable<Category> categories) {
            if (categories == null) {
                throw new ArgumentNullException("categories");
            }
            // Distinct keeps the first of any equal items in input order, so a sequence such as A,
            // B, A becomes A, B.
            Categories = categories.Distinct().ToArray();
        }
        public Category[] Categories {
            get { return categoryList; }
            private set { categoryList = value; }
        }
    }
}
