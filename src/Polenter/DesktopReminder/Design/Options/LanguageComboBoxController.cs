/*
 * Binds a DevExpress ComboBoxEdit to three languages (en-US, de-DE, pl-PL) and exposes the
 * selected one as a culture name string. The constructor fills the list, sorted by each language's
 * resource display name. Setting CultureName selects the matching item, or one derived from the
 * current thread culture if nothing matches. The first set also attaches the SelectedIndexChanged
 * handler, so CultureChanged fires only for selection changes after that first assignment. Reading
 * CultureName casts EditValue back to the item and returns its stored culture name.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Design.Options
{
    public class LanguageComboBoxController
    {
        private readonly ComboBoxEdit _Edit;
        /// <summary>
        /// Set by the first CultureName assignment once the selection handler is attached; later
        /// sets skip attaching, so one change never raises CultureChanged twice.
        /// </summary>
        private bool _editInitialized;

        public LanguageComboBoxController(ComboBoxEdit edit)
        {
            _Edit = edit;
            PrepareEdit();
        }

        private void AddHandlerEdit()
        {
            _Edit.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection change after initialization, whether by the user or by a later
            // CultureName set, is reported as CultureChanged with empty arguments.
            OnCultureChanged(EventArgs.Empty);
        }

        private event EventHandler CultureChangedEvent;
        /// <summary>
        /// CultureName mused be initiliazed!
        /// </summary>
        public event EventHandler CultureChanged
        {
            add
            {
                EventHandler d;
                EventHandler x = CultureChangedEvent;
                // Lock-free add: builds a new combined delegate from the snapshot d and publishes
                // it only if the field still equals d; otherwise x holds the newer list and the
                // loop retries against it.
                do
                {
                    d = x;
                    EventHandler n = (EventHandler)Delegate.Combine(d, value);
                    x = Interlocked.CompareExchange(ref CultureChangedEvent, n, d);
                } while (d != x);
            }
            remove
            {
                EventHandler d;
                EventHandler x = CultureChangedEvent;
                do
                {
                    d = x;
                    // Delegate.Remove returns null when the last handler goes, which leaves the
                    // event empty again.
                    EventHandler n = (EventHandler)Delegate.Remove(d, value);
                    x = Interlocked.CompareExchange(ref CultureChangedEvent, n, d);
                } while (d != x);
            }
        }

        private void OnCultureChanged(EventArgs e)
        {
            // Invokes from a local copy, so a handler removed on another thread between the null
            // check and the call cannot turn h into null.
            EventHandler h = CultureChangedEvent;
            if (h != null)
            {
                h(this, e);
            }
        }

        public string CultureName
        {
            get
            {
                // Needs a selected item: the cast of a null EditValue gives null and the call then
                // throws, which is why CultureName must be set before it is read.
                return GetSelectedItem().GetCultureName();
            }
            set
            {
                // Matching ignores case, so "DE-de" selects the German item; a null or unknown
                // name returns null and falls through to the thread-culture default.
                var editValue = GetEditValue(value);
                if (editValue == null)
                {
                    editValue = GetCultureNameFromCurrentCulture();
                }
                // The handler is attached only after this first assignment, so the initial
                // selection does not raise CultureChanged.
                SetEditValue(editValue);
                if (!_editInitialized)
                {
                    AddHandlerEdit();
                    _editInitialized = true;
                }
            }
        }

        private LanguageItem GetCultureNameFromCurrentCulture()
        {
            var cultureName = Thread.CurrentThread.CurrentCulture.Name;
            // Only the prefix counts: "de-AT" or "de-CH" select de-DE, any "pl" culture selects
            // pl-PL, and every other culture selects en-US.
            if (cultureName.StartsWith("de"))
            {
                return GetEditValue("de-DE");
            }
            else if (cultureName.StartsWith("pl"))
            {
                return GetEditValue("pl-PL");
            }
            else
            {
                return GetEditValue("en-US");
            }
        }

        private LanguageItem GetSelectedItem()
        {
            return (LanguageItem)_Edit.EditValue;
        }

        private void SetEditValue(LanguageItem value)
        {
            _Edit.EditValue = value;
        }

        private void PrepareEdit()
        {
            var items = new List<LanguageItem>();
            {
                items.Add(new LanguageItem("en-US", Resources.Language_English));
                items.Add(new LanguageItem("de-DE", Resources.Language_Deutsch));
                items.Add(new LanguageItem("pl-PL", Resources.Language_Polish));
            }
            // Order follows the localized display names under the current culture, so it can
            // change with the resource language.
            items.Sort((x, y) => StringComparer.CurrentCultureIgnoreCase.Compare(x.DisplayName, y.DisplayName));
            {
                // Removes whatever the edit already holds, so the list contains exactly these
                // three items.
                _Edit.Properties.Items.Clear();
                foreach (var i in items)
                {
                    _Edit.Properties.Items.Add(i);
                }
            }
        }

        private LanguageItem GetEditValue(string cultureName)
        {
            foreach (LanguageItem item in _Edit.Properties.Items)
            {
                if (StringComparer.CurrentCultureIgnoreCase.Compare(item.GetCultureName(), cultureName) == 0)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Item object stored in the combo box; ToString gives the text the edit shows, while the
        /// culture name travels with the item.
        /// </summary>
        class LanguageItem
        {
            private string _cultureName;

            public LanguageItem(string cultureName, string displayName)
            {
                SetCultureName(cultureName);
                DisplayName = displayName;
            }

            public string GetCultureName()
            {
                return _cultureName;
            }

            public void SetCultureName(string value)
            {
                _cultureName = value;
            }

            public string DisplayName { get; set; }

            public override string ToString()
            {
                return DisplayName;
            }
        }
    }
}
