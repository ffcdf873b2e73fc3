/*
 * A scheduler label that mirrors an application category: its display name, its colour and its
 * category id. The Category constructor fills all three through CopyFrom. CategoryId is the key
 * that CustomSchedulerStorage matches on to find the label for a category and that label's index.
 */
using DevExpress.XtraScheduler;
using Polenter.DesktopReminder.Model;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Polenter.DesktopReminder.Design.Calendar
{
    public class CustomAppointmentLabel: AppointmentLabel
    {

        #region Members
        /// <summary>
        /// Stays zero until it is set, either directly or by CopyFrom, so several labels never
        /// filled from a category would all share id 0.
        /// </summary>
        private int categoryId;
        #endregion Members

        #region Constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointmentLabel()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointmentLabel(string displayName):base(displayName)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointmentLabel(string displayName, string menuCaption):base(displayName,menuCaption)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointmentLabel(Color color, string displayName):base(color,displayName)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointmentLabel(Color color, string displayName, string menuCaption):base(color,displayName,menuCaption)
        {
        }
        /// <summary>
        /// The parameterless base constructor runs first, then the name, colour and id are
        /// overwritten from the category.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomAppointmentLabel(Category category)
        {
            CopyFrom(category);
        }
        #endregion Constructors
        #region Properties
        /// <summary>
        /// The external category id of the category to which this label (Color and Displayname of a category)
        /// belongs
        /// </summary>
        public int CategoryId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return categoryId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                categoryId = value;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Copies the properties DisplayName, Color and Id to this label
        /// </summary>
        /// <param name="category"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyFrom(Category category)
        {
            DisplayName=category.DisplayName;
            // Category.Color is read as a packed 32-bit ARGB integer. For example,
            // unchecked((int)0xFF00FF00) gives opaque green, while any value whose top byte is
            // zero gives a fully transparent colour.
            Color=Color.FromArgb(category.Color);
            // A later call with another category replaces all three values, so the label then
            // belongs to that category.
            CategoryId=category.Id;
            
        }
        #endregion Methods
    }
}
