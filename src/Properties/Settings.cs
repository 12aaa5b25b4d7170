namespace Easy_Disk_Catalog_Maker.Properties
{
    internal sealed partial class Settings
    {
        // Mono writes a setting that was only read as empty; assigning each back makes it write the value.
        public override void Save()
        {
            foreach (System.Configuration.SettingsProperty property in Properties) this[property.Name] = this[property.Name];
            base.Save();
        }
    }
}
