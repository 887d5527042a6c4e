namespace WelroTro.Properties {
    
    internal sealed partial class Settings {
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
            // Mono saves a user setting never set as empty, and empties it: set Version so it is kept.
            this.Version = this.Version;
        }
    }
}
