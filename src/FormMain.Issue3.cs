using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        /// <summary>
        /// Scans the drive or folder through the scan dialog, then refreshes the disks and the
        /// category, location and contact counts and selects the disk. True when a disk was written.
        /// </summary>
        private bool ScanDisk(string path)
        {
            if (HelperMethods.IsFreeLicense())
            {
                return false;
            }

            ScanDialog scanDialog;
            try
            {
                scanDialog = new ScanDialog(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            using (scanDialog)
            {
                if (scanDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }

                PopulateDisks();
                HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
                HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
                GenerateContacts();
                // An updated disk is shown anew, not kept as the disk already shown.
                _previousDiskID = 0;
                objectListViewDisks.SelectObject(Disk.Disks.Find(disk => disk.ID == scanDialog.ScannedDisk.ID));
                MessageBox.Show(Resources.Scanning_complete, toolStripButtonScanDisk.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
        }

        private void ToolStripButtonScanDiskClick(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                ScanDisk(folderBrowserDialog.SelectedPath);
            }
        }

        private void ScanInsertedDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The disk menu's Update rescans the selected disk from where it was scanned.
            if (sender == updateToolStripMenuItem)
            {
                if (objectListViewDisks.SelectedObject is Disk disk) ScanDisk(disk.DriveLetter);
            }
            else if (toolStripComboBoxDrives.SelectedItem is ComboBoxItem item)
            {
                ScanDisk(item.Drive.Name);
            }
        }

        private void ScanRepeatedlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            while (toolStripComboBoxDrives.SelectedItem is ComboBoxItem item && ScanDisk(item.Drive.Name) &&
                   MessageBox.Show(Resources.FormMain_FormMainLoad_Scan_Inserted_Disk, toolStripButtonScanDisk.Text,
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
            }
        }

        private void ObjectListViewDisksDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void ObjectListViewDisksDragDrop(object sender, DragEventArgs e)
        {
            var folder = (e.Data.GetData(DataFormats.FileDrop) as string[])?.FirstOrDefault(Directory.Exists);
            if (folder != null)
            {
                ScanDisk(folder);
            }
        }
    }
}
