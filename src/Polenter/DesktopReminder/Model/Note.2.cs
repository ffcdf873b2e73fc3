/*
 * Persists a note whose string key and modification time are filled in at save time. The note has
 * a title, lazily loaded content and a collection of tasks linked through the "Note-Tasks"
 * association. Equality and hashing combine the base object's equality with the id. The == and !=
 * operators reuse that equality.
 */
using System;
using DevExpress.Xpo;

namespace Polenter.DesktopReminder.Model
{
    public class Note : DevExpress.Xpo.XPCustomObject
    {
        private string id;
        private string title;
        private DateTime lastModifiedUtc;

        /// <summary>
        /// The key is not generated by XPO. OnSaving fills it in instead.
        /// </summary>
        [DevExpress.Xpo.Key(false)]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                SetPropertyValue<string>("Id", ref id, value);
            }
        }

        /// <summary>
        /// Limits the stored title to 100 characters.
        /// </summary>
        [DevExpress.Xpo.Size(100)]
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                SetPropertyValue<string>("Title", ref title, value);
            }
        }

        /// <summary>
        /// Content is loaded only when first read, and Size(-1) leaves its length unbounded.
        /// </summary>
        [DevExpress.Xpo.DelayedAttribute]
        [DevExpress.Xpo.Size(-1)]
        public string Content
        {
            get
            {
                return GetDelayedPropertyValue<string>("Content");
            }
            set
            {
                SetDelayedPropertyValue<string>("Content", value);
            }
        }

        public System.DateTime LastModifiedUtc
        {
            get
            {
                return lastModifiedUtc;
            }
            set
            {
                SetPropertyValue<System.DateTime>("LastModifiedUtc", ref lastModifiedUtc, value);
            }
        }

        /// <summary>
        /// The Task side must declare the same association name for the link to resolve.
        /// </summary>
        [DevExpress.Xpo.Association(@"Note-Tasks")]
        public DevExpress.Xpo.XPCollection<Task> Tasks
        {
            get
            {
                return GetCollection<Task>("Tasks");
            }
        }

        protected override void OnSaving()
        {
            // Only a null or empty id is replaced, so an existing key survives later saves.
            if (string.IsNullOrEmpty(Id))
            {
                Id = Guid.NewGuid().ToString();
            }
            // This runs on every save, so the timestamp records the latest save in UTC.
            LastModifiedUtc = DateTime.UtcNow;
            base.OnSaving();
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        protected bool Equals(Polenter.DesktopReminder.Model.Note other)
        {
            // Both the base equality and the id must match. Two notes with the same id are still
            // unequal if the base comparison fails.
            return base.Equals(other) && string.Equals(id, other.id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The types must match exactly, so a subclass instance never equals a Note.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((Note)obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 before the XOR spreads the base hash, and a null id contributes
            // 0.
            return (base.GetHashCode() * 397) ^ (id != null ? id.GetHashCode() : 0);
        }

        public static bool operator ==(Polenter.DesktopReminder.Model.Note left, Polenter.DesktopReminder.Model.Note right)
        {
            // object.Equals handles null on either side before calling the override.
            return object.Equals(left, right);
        }

        public static bool operator !=(Polenter.DesktopReminder.Model.Note left, Polenter.DesktopReminder.Model.Note right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            // A note without a title shows the fallback string returned for 7452.
            return Title ?? Strings.lf.myl(7452);
        }
    }
}
