/*
 * Builds a combobox caption for a drive, showing its volume label with a short drive letter, or
 * only the drive name.
 */
using System;
using System.IO;

namespace Easy_Disk_Catalog_Maker
{
    /// <summary>
    /// Used to display a disk drive in the combobox
    /// </summary>
    public class ComboBoxItem
    {
        public DriveInfo Drive { get; set; }

        public override string ToString()
        {
            string volumeName = null;
            // A failure reading the label leaves it null, so the bare drive name is shown.
            try
            {
                volumeName = Drive.VolumeLabel;
            }
            catch (Exception) { }

            if (!Drive.IsReady || string.IsNullOrEmpty(volumeName))
            {
                return Drive.Name;
            }
            // For example, label "Backup" on "E:\" gives "Backup (E:)".
            return string.Format("{0} ({1})", volumeName, Drive.Name.Substring(0, Math.Min(2, Drive.Name.Length)));
        }
    }
}
