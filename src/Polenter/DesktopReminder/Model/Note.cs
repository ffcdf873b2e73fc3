/*
 * Stores a note with a string key, a title, lazily loaded content, a modification time and a
 * one-to-many link to tasks. Saving fills in a GUID key when none is set and stamps the current
 * UTC time, so callers do not set either value themselves. Two notes are equal only when base
 * equality holds and their Id values match.
 */
namespace Polenter.DesktopReminder.Model
{
    using System;

    using DevExpress.Xpo;
    public class Note : XPCustomObject
    {
        internal const int MaxLength = 100;

        public Note(Session session)
            : base(session)
        {
        }

        private string id;

        [Key(AutoGenerate = false)]
        public string Id
        {
            get 
            {
                return this.id;
            }

            set
            {
                this.SetPropertyValue("Id", ref this.id, value);
            }
        }
        private string title;

        /// <summary>
        /// Limits the Title column to 100 characters in the database schema.
        /// </summary>
        [Size(100)]
        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                this.SetPropertyValue("Title", ref this.title, value);
            }
        }

        /// <summary>
        /// Content is not loaded with the rest of the note; the getter fetches it on first access
        /// by the property name given.
        /// </summary>
        [Delayed]
        [Size(SizeAttribute.Unlimited)]
        public string Content
        {
            get
            {
                return this.GetDelayedPropertyValue<string>("Content");
            }

            set
            {
                this.SetDelayedPropertyValue("Content", value);
            }
        }

        private DateTime lastModifiedUtc;
        
        public DateTime LastModifiedUtc
        {
            get
            {
                return this.lastModifiedUtc;
            }

            set
            {
                this.SetPropertyValue("LastModifiedUtc", ref this.lastModifiedUtc, value);
            }
        }

        /// <summary>
        /// The name "Note-Tasks" must match the association on the Task side so XPO can pair the
        /// two ends.
        /// </summary>
        [Association("Note-Tasks")]
        public XPCollection<Task> Tasks
        {
            get
            {
                return this.GetCollection<Task>("Tasks");
            }
        }

        protected override void OnSaving()
        {
            // An existing Id is kept, so saving the note again never changes its key.
            if (string.IsNullOrEmpty(this.Id))
            {
                // Create an unique id by GUID
                var id = Guid.NewGuid();
                this.Id = id.ToString();
            }

            // Runs on every save, so the timestamp always reflects the latest save.
            this.LastModifiedUtc = DateTime.UtcNow;

            base.OnSaving();
        }
        
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        protected bool Equals(Note other)
        {
            return base.Equals(other) && string.Equals(this.id, other.id);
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
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((Note)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap around instead of throwing; a null id adds 0
            // to the hash.
            unchecked
            {
                return (base.GetHashCode() * 397) ^ (this.id != null ? this.id.GetHashCode() : 0);
            }
        }

        public static bool operator ==(Note left, Note right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal;
            // otherwise it calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(Note left, Note right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            // Only a null Title falls back to "Untitled"; an empty title is returned as is.
            return this.Title ?? "Untitled";
        }
    }
}
