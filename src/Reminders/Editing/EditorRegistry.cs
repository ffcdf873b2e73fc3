/*
 * Tracks the open task-editing forms by id and closes every one of them when the injected
 * SyncManager reports that it is no longer busy. Forms are added and removed by callers; FindForm
 * and ContainsForm look them up by exact id. A separate names array is stored as given and is
 * replaced with an empty array whenever it is read while null, so GetNames never returns null.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Polenter.DesktopReminder.Design.Editing;
using Polenter.Services;
using Synchronization2;

#endregion
namespace Reminders.Editing
{
    internal class EditorRegistry
    {
        #region Fields and properties

        /// <summary>
        /// One editing form per id; Dictionary.Add throws if the same id is added twice while the
        /// first is still registered.
        /// </summary>
        private readonly Dictionary<string, TaskEditXtraForm> forms = new Dictionary<string, TaskEditXtraForm>();

        private string[] names;

        private SyncManager editSource;

        public string[] GetNames()
        {
            // Lazily substitutes an empty array, so even after SetNames(null) the next read
            // returns an empty array rather than null.
            if (this.names == null)
            {
                this.names = new string[0];
            }
            return this.names;
        }

        public void SetNames(string[] value)
        {
            this.names = value;
        }

        [Service]
        public SyncManager EditSource
        {
            get
            {
                return this.editSource;
            }
            set
            {
                // Assigning the instance already held does nothing, leaving the existing
                // subscription as it is.
                if (this.editSource == value)
                {
                    return;
                }
                // Detaches from the previous source so its busy changes no longer close these
                // forms.
                if (this.editSource != null)
                {
                    this.editSource.BusyChanged -= new EventHandler(this.OnBusyChanged);
                }
                this.editSource = value;
                if (this.editSource != null)
                {
                    this.editSource.BusyChanged += new EventHandler(this.OnBusyChanged);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Acts only when the source has just stopped being busy; at that point every registered
        /// editing form is closed.
        /// </summary>
        private void OnBusyChanged(object sender, EventArgs e)
        {
            if (this.editSource.IsBusy())
            {
                return;
            }
            foreach (KeyValuePair<string, TaskEditXtraForm> entry in this.forms)
            {
                entry.Value.Close();
            }
        }

        public void AddForm(string id, TaskEditXtraForm form)
        {
            if (id == null)
            {
                return;
            }
            this.forms.Add(id, form);
        }

        public void RemoveForm(string id)
        {
            if (id == null)
            {
                return;
            }
            if (this.forms.ContainsKey(id))
            {
                this.forms.Remove(id);
            }
        }

        public bool ContainsForm(string id)
        {
            return this.FindForm(id) != null;
        }

        /// <summary>
        /// Linear scan using string equality; a null id never matches because AddForm never stores
        /// a null key, so ContainsForm(null) is false.
        /// </summary>
        public Form FindForm(string id)
        {
            foreach (KeyValuePair<string, TaskEditXtraForm> entry in this.forms)
            {
                if (entry.Key == id)
                {
                    return entry.Value;
                }
            }
            return null;
        }

        #endregion
    }
}
