namespace ProcessGuardAngel.Properties {
    
    
    // This class allows you to handle specific events on the settings class:
    //  The SettingsSaving event is raised before the setting values are saved.
    //  Reset restores the defaults and saves them.
    internal sealed partial class Settings {
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        // Mono's Reset puts the defaults back, then reloads the saved values over them: saving the
        // defaults instead keeps them, as Reset does elsewhere.
        public new void Reset() {
            foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                this[property.Name] = new global::System.Configuration.SettingsPropertyValue(property).PropertyValue;
            }
            this.Save();
        }
        
        // Marks each value as set, so that the settings provider writes it with its value: Mono's
        // provider writes the values that were never set empty, and a string such as ConfigSetFile
        // then reads "" at the next start.
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
            foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
        }
    }
}
