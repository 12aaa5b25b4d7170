using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        /// <summary>
        /// Folder and file icons, and natural-order sorting of the disk and file lists by the clicked column.
        /// </summary>
        private void InitializeBrowse()
        {
            HelperMethods.GetFolderIcons(treeListViewFolders);
            listViewFiles.SmallImageList = FileSystemObject.SmallImageList;
            listViewFiles.LargeImageList = FileSystemObject.LargeImageList;
            objectListViewDisks.CustomSorter = (column, order) => objectListViewDisks.ListViewItemSorter = new ListViewComparer(column, order);
            listViewFiles.CustomSorter = (column, order) => listViewFiles.ListViewItemSorter = new ListViewComparer(column, order);
        }

        private void ObjectListViewDisksSelectionChanged(object sender, EventArgs e)
        {
            var disk = objectListViewDisks.SelectedObject as Disk;
            toolStripButtonProperties.Enabled = disk != null;
            toolStripButtonRemove.Enabled = disk != null;

            // The disk already shown is not loaded again.
            if (disk == null || disk.ID.Equals(_previousDiskID))
            {
                return;
            }

            _previousDiskID = disk.ID;
            // The disk itself is the root folder, with ID 0 and its type as icon.
            var root = new FileSystemObject
            {
                ID = 0, DiskID = disk.ID, IsFolder = true, Alias = disk.Name, Name = disk.Name, Type = disk.DiskType,
                TotalFolders = disk.TotalFolders, TotalFiles = disk.TotalFiles, Size = disk.Size
            };
            treeListViewFolders.SetObjects(new[] {root});
            treeListViewFolders.Expand(root);
            treeListViewFolders.SelectObject(root);
        }

        private void ObjectListViewDisksCellEditFinishing(object sender, CellEditEventArgs e)
        {
            var name = e.NewValue.ToString().Trim();
            if (name.Equals("") || name.Equals(e.Value.ToString()))
            {
                e.Cancel = true;
                return;
            }

            var disk = (Disk) e.RowObject;
            if (!new SQLiteDatabase(false).Update("Disks", new Dictionary<string, string> {{"Name", SecurityElement.Escape(name)}},
                    " id = '" + disk.ID + "'"))
            {
                e.Cancel = true;
                return;
            }

            e.NewValue = name;
            disk.Name = name;
            RefreshDiskRoot(disk);
        }

        /// <summary>
        /// Shows a disk's new name on the root of the folder tree when that disk is the one shown.
        /// </summary>
        private void RefreshDiskRoot(Disk disk)
        {
            var root = treeListViewFolders.Objects.Cast<FileSystemObject>().FirstOrDefault();
            if (root == null || !root.DiskID.Equals(disk.ID)) return;
            root.Alias = root.Name = disk.Name;
            treeListViewFolders.RefreshObject(root);
        }

        private void TreeListViewFoldersSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(treeListViewFolders.SelectedObject is FileSystemObject folder))
            {
                return;
            }

            toolStripButtonUp.Enabled = !folder.ID.Equals(0);
            // The subfolders listed are the tree's own objects, so opening one from the list finds it in the tree.
            var objects = treeListViewFolders.GetChildren(folder).Cast<object>().ToList();
            folder.GetFiles();
            objects.AddRange(folder.SubFiles);
            listViewFiles.SetObjects(objects);
        }

        private void TreeListViewFoldersMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (treeListViewFolders.SelectedObject != null)
            {
                treeListViewFolders.ToggleExpansion(treeListViewFolders.SelectedObject);
            }
        }

        private void TreeListViewFoldersCellEditValidating(object sender, CellEditEventArgs e)
        {
            var alias = e.NewValue.ToString().Trim();
            if (alias.Equals(""))
            {
                e.Cancel = true;
                return;
            }

            var folder = (FileSystemObject) e.RowObject;
            if (alias.Equals(folder.Alias)) return;
            folder.Alias = alias;
            e.NewValue = alias;
            e.Cancel = !folder.UpdateFileSystemObject();
        }

        private void ListViewFilesAboutToCreateGroups(object sender, CreateGroupsEventArgs e)
        {
            // Entries with no value in the column (no comment, for example) get a group title of their own.
            foreach (var group in e.Groups.Where(group => string.IsNullOrEmpty(group.Key?.ToString())))
            {
                group.Header = $"None [{group.Contents.Count} items]";
            }
        }

        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            var parent = treeListViewFolders.GetParent(treeListViewFolders.SelectedObject);
            if (parent != null)
            {
                treeListViewFolders.SelectObject(parent);
            }
        }

        private void ToolStripFilterTextBoxFiles_TextChanged(object sender, EventArgs e)
        {
            var text = toolStripFilterTextBoxFiles.Text;
            listViewFiles.ModelFilter = text.Equals("")
                ? null
                : new ModelFilter(x => ((FileSystemObject) x).Alias.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private void RenameDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (objectListViewDisks.SelectedItem != null)
            {
                objectListViewDisks.StartCellEdit(objectListViewDisks.SelectedItem, olvColumnDiskName.Index);
            }
        }

        private void RemoveToolStripMenuItemClick(object sender, EventArgs e)
        {
            var disks = objectListViewDisks.SelectedObjects.Cast<Disk>().ToList();
            if (disks.Count.Equals(0)) return;

            var result = MessageBox.Show(disks.Count.Equals(1) ? Resources.Are_you_sure_you_want_to_remove_this_disk : Resources.remove_selected_disks,
                Resources.Removal_Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result.Equals(DialogResult.Yes))
            {
                RemoveDisks(disks);
            }
        }

        /// <summary>
        /// Removes the disks in one transaction, then reloads the lists and the counts of the trees.
        /// </summary>
        private void RemoveDisks(List<Disk> disks)
        {
            var sqLiteDatabase = new SQLiteDatabase(true);
            foreach (var disk in disks)
            {
                disk.RemoveDisk(sqLiteDatabase);
            }

            sqLiteDatabase.CommitTransaction();
            ClearControls();
        }

        private void PropertiesDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (!(objectListViewDisks.SelectedObject is Disk disk)) return;
            if (!new DiskProperties(disk).ShowDialog().Equals(DialogResult.OK)) return;

            objectListViewDisks.RefreshSelectedObjects();
            RefreshDiskRoot(disk);
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
        }

        private void RenameFolderToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeListViewFolders.SelectedItem != null)
            {
                treeListViewFolders.StartCellEdit(treeListViewFolders.SelectedItem, 0);
            }
        }

        private void PropertiesToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (!(treeListViewFolders.SelectedObject is FileSystemObject folder)) return;

            // The root is the disk itself.
            if (folder.ID.Equals(0))
            {
                PropertiesDiskToolStripMenuItemClick(sender, e);
            }
            else if (new PropertiesDialog(folder).ShowDialog().Equals(DialogResult.OK))
            {
                treeListViewFolders.RefreshObject(folder);
            }
        }

        private void ContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            var count = objectListViewDisks.SelectedObjects.Count;
            renameDiskToolStripMenuItem.Enabled = count.Equals(1);
            loanToolStripMenuItem.Enabled = count.Equals(1);
            propertiesDiskToolStripMenuItem.Enabled = count.Equals(1);
            searchDiskToolStripMenuItem.Enabled = count.Equals(1);
            updateToolStripMenuItem.Enabled = count.Equals(1);
            removeToolStripMenuItem.Enabled = count > 0;
            exportToolStripMenuItem.Enabled = count > 0;
        }

        private void ContextMenuStripFoldersOpening(object sender, CancelEventArgs e)
        {
            var folder = treeListViewFolders.SelectedObject as FileSystemObject;
            showInExplorerFolderToolStripMenuItem.Enabled = folder != null;
            propertiesToolStripMenuItem.Enabled = folder != null;
            searchFolderToolStripMenuItem.Enabled = folder != null;
            // The root is renamed as the disk.
            renameFolderToolStripMenuItem.Enabled = folder != null && !folder.ID.Equals(0);
        }

        private void ContextMenuStripFilesOpening(object sender, CancelEventArgs e)
        {
            var count = listViewFiles.SelectedObjects.Count;
            var file = count.Equals(1) ? (FileSystemObject) listViewFiles.SelectedObject : null;
            showInExplorerToolStripMenuItem.Enabled = file != null;
            previewInExplorerToolStripMenuItem.Enabled = file != null && !string.IsNullOrEmpty(file.Preview);
            renameToolStripMenuItem.Enabled = file != null;
            searchFileFolderToolStripMenuItem.Enabled = file != null;
            // With several entries selected, Properties shows the folder they are in.
            toolStripMenuItemFileProperties.Enabled = count > 0;
        }
    }
}
