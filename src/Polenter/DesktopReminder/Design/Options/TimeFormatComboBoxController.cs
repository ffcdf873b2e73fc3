/*
 * Binds a DevExpress ComboBoxEdit to every specific culture the runtime reports and maps the
 * selection to and from a culture name. The constructor lists the cultures sorted by native name.
 * Setting CultureName selects the matching culture or falls back to the current thread culture.
 * The first set hooks SelectedIndexChanged, after which each selection change raises
 * CultureChanged. Reading CultureName returns the selected culture's Name.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using DevExpress.XtraEditors;
using Polenter.DesktopReminder.Properties;

namespace Polenter.DesktopReminder.Design.Options
{
    public class TimeFormatComboBoxController
    {
        private readonly ComboBoxEdit _Edit;
        /// <summary>
        /// Guards the one-time attachment of the selection handler done by the first CultureName
        /// set.
        /// </summary>
        private bool _editInitialized;

        public TimeFormatComboBoxController(ComboBoxEdit edit)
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
                do
                {
                    d = x;
                    EventHandler n = (EventHandler)Delegate.Combine(d, value);
                    // Publishes the new delegate list only if no other thread replaced the field
                    // since it was read; a mismatch makes the loop retry.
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
                    EventHandler n = (EventHandler)Delegate.Remove(d, value);
                    x = Interlocked.CompareExchange(ref CultureChangedEvent, n, d);
                } while (d != x);
            }
        }

        private void OnCultureChanged(EventArgs e)
        {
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
                // Returns CultureInfo.Name, so a value set as "de-de" reads back in its canonical
                // form "de-DE".
                return GetSelectedItem().GetCulture().Name;
            }
            set
            {
                var editValue = GetEditValue(value);
                if (editValue == null)
                {
                    // The thread culture's name is matched exactly; a neutral or invariant current
                    // culture is not in the list, so this also returns null and the edit ends up
                    // with no selection.
                    editValue = GetEditValue(Thread.CurrentThread.CurrentCulture.Name);
                }
                SetEditValue(editValue);
                if (!_editInitialized)
                {
                    AddHandlerEdit();
                    _editInitialized = true;
                }
            }
        }

        private CultureItem GetSelectedItem()
        {
            return (CultureItem)_Edit.EditValue;
        }

        private void SetEditValue(CultureItem value)
        {
            _Edit.EditValue = value;
        }

        private void PrepareEdit()
        {
            // SpecificCultures leaves out neutral cultures such as "de", so only region-qualified
            // names like "de-DE" can ever match.
            var cultures = new List<CultureInfo>(CultureInfo.GetCultures(CultureTypes.SpecificCultures));
            // Sorted by NativeName, each culture's name in its own language, compared under the
            // current culture ignoring case.
            cultures.Sort((x, y) => StringComparer.CurrentCultureIgnoreCase.Compare(x.NativeName, y.NativeName));
            {
                _Edit.Properties.Items.Clear();
                foreach (var culture in cultures)
                {
                    _Edit.Properties.Items.Add(new CultureItem(culture));
                }
            }
        }

        private CultureItem GetEditValue(string cultureName)
        {
            // Linear scan over all listed cultures on every lookup; the first case-insensitive
            // name match wins, and null means no match.
            foreach (CultureItem item in _Edit.Properties.Items)
            {
                if (StringComparer.CurrentCultureIgnoreCase.Compare(item.GetCulture().Name, cultureName) == 0)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps a CultureInfo for the combo box; ToString shows its native name as the item text.
        /// </summary>
        class CultureItem
        {
            private CultureInfo _culture;

            public CultureItem(CultureInfo culture)
            {
                SetCulture(culture);
            }

            public CultureInfo GetCulture()
            {
                return _culture;
            }

            public void SetCulture(CultureInfo value)
            {
                _culture = value;
            }

            public override string ToString()
            {
                return GetCulture().NativeName;
            }
        }
    }
}
