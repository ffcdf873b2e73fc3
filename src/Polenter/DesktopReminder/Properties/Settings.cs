using System.Configuration;

namespace Polenter.DesktopReminder.Properties {
    
    internal sealed partial class Settings {
        
        /// <summary>
        ///   Mono writes a setting that was never read, or that holds its default, as blank, so
        ///   each one is read and given its default's text before it is saved.
        /// </summary>
        public override void Save() {
            foreach (SettingsProperty property in Properties) {
                object unused = this[property.Name];
                SettingsPropertyValue value = PropertyValues[property.Name];
                if (value.UsingDefaultValue) {
                    value.SerializedValue = property.DefaultValue;
                }
            }
            base.Save();
        }
    }
}
