/*
 * Provides a display name that is looked up by resource key each time it is read, rather than
 * fixed at construction.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Localization2
{
    class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string resourceName;

        public LocalizedDisplayNameAttribute(string resourceName)
        {
            this.resourceName = resourceName;
        }
        
        public override string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Uses the current UI culture on each call, and an unknown key returns null.
                return Polenter.DesktopReminder.Properties.Resources.ResourceManager.GetString(resourceName);
            }
        }
    }
}
