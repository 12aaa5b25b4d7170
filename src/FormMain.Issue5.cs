using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CsvHelper;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        #region Drag and Drop

        private void ObjectListViewDisksItemDrag(object sender, ItemDragEventArgs e)
        {
            objectListViewDisks.DoDragDrop(objectListViewDisks.SelectedObjects.Cast<Disk>().ToArray(), DragDropEffects.Move);
        }

        private void TreeViewCategoriesItemDrag(object sender, ItemDragEventArgs e)
        {
            // The "All" root stays where it is.
            if (((TreeNode) e.Item).Parent != null) treeViewCategories.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void TreeViewCategoriesDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(Disk[])) || e.Data.GetDataPresent(typeof(TreeNode))
                ? DragDropEffects.Move
                : DragDropEffects.None;
        }

        private void TreeViewCategoriesDragDrop(object sender, DragEventArgs e)
        {
            DropOnGroup(treeViewCategories, e);
        }

        private void TreeViewLocationsItemDrag(object sender, ItemDragEventArgs e)
        {
            if (((TreeNode) e.Item).Parent != null) treeViewLocations.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void TreeViewLocationsDragEnter(object sender, DragEventArgs e)
        {
            TreeViewCategoriesDragEnter(sender, e);
        }

        private void TreeViewLocationsDragDrop(object sender, DragEventArgs e)
        {
            DropOnGroup(treeViewLocations, e);
        }

        /// <summary>
        /// Files dropped disks under the group of the node they fall on (the "All" root, ID 0,
        /// files them under none), or moves a dropped group node of the same tree under it. A
        /// group dropped on itself or its own descendant stays where it is.
        /// </summary>
        private void DropOnGroup(TreeView treeView, DragEventArgs e)
        {
            var target = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
            if (target == null) return;
            var group = (Group) target.Tag;
            var isCategory = group.GroupType.Equals(Group.GroupBy.Category);

            if (e.Data.GetData(typeof(Disk[])) is Disk[] disks)
            {
                var sqLiteDatabase = new SQLiteDatabase(true);
                foreach (var disk in disks)
                {
                    sqLiteDatabase.ExecuteNonQuery($"UPDATE Disks SET {(isCategory ? "CategoryID" : "LocationID")} = @group WHERE id = @id",
                        new Dictionary<string, object> {{"@group", group.ID}, {"@id", disk.ID}});
                }

                sqLiteDatabase.CommitTransaction();
            }
            else if (e.Data.GetData(typeof(TreeNode)) is TreeNode node && node.TreeView == treeView)
            {
                for (var parent = target; parent != null; parent = parent.Parent)
                {
                    if (parent == node) return;
                }

                new SQLiteDatabase(false).ExecuteNonQuery($"UPDATE {(isCategory ? "Categories" : "Locations")} SET ParentID = @parent WHERE id = @id",
                    new Dictionary<string, object> {{"@parent", group.ID}, {"@id", ((Group) node.Tag).ID}});
                // The groups are reloaded, so paths of the moved group and its descendants follow.
                if (isCategory) Group.Categories = null;
                else Group.Locations = null;
            }
            else return;

            // The tree is rebuilt with the same group selected, so counts and the filter follow.
            var selectedID = ((Group) treeView.SelectedNode?.Tag)?.ID ?? 0;
            if (isCategory) HelperMethods.GenerateCategories(treeView, selectedID, false, true);
            else HelperMethods.GenerateLocations(treeView, selectedID, false, true);
            PopulateDisks();
        }

        #endregion

        private void LoanToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (!(objectListViewDisks.SelectedObject is Disk disk)) return;
            if (!new LoanDialog(disk).ShowDialog().Equals(DialogResult.OK)) return;

            PopulateDisks();
            GenerateContacts();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(objectListViewDisks.SelectedObject is Disk disk)) return;
            using (var saveFileDialogCsv = new SaveFileDialog {Filter = "CSV file (*.csv)|*.csv", FileName = disk.Name + ".csv"})
            {
                if (!saveFileDialogCsv.ShowDialog().Equals(DialogResult.OK)) return;
                ExportDisk(disk, saveFileDialogCsv.FileName);
            }
        }

        /// <summary>
        /// Writes the disk's whole tree to a CSV file, a record per folder or file.
        /// </summary>
        private static void ExportDisk(Disk disk, string path)
        {
            var root = new FileSystemObject {DiskID = disk.ID};
            root.GetStructure();
            var records = new List<object>();
            root.Export(ref records);
            // CsvHelper writes no anonymous types, so each record goes as its properties by name.
            using (var csv = CsvWriter.ToFile(path))
            {
                csv.WriteRecords(records.Select(record =>
                    record.GetType().GetProperties().ToDictionary(property => property.Name, property => property.GetValue(record))));
            }
        }

        #region Context Menus

        // The menu is for the node under the mouse, which becomes the selected node; the roots
        // can't be removed or edited.
        private static TreeNode MenuNode(TreeView treeView)
        {
            return treeView.GetNodeAt(treeView.PointToClient(Cursor.Position)) ?? treeView.SelectedNode;
        }

        private void ContextMenuStripCategoriesOpening(object sender, CancelEventArgs e)
        {
            var node = MenuNode(treeViewCategories);
            addToolStripMenuItem.Enabled = searchCategoryToolStripMenuItem.Enabled = node != null;
            removeCategoryToolStripMenuItem.Enabled = propertiesCategoryToolStripMenuItem.Enabled = node?.Parent != null;
        }

        private void ContextMenuStripLocationsOpening(object sender, CancelEventArgs e)
        {
            var node = MenuNode(treeViewLocations);
            toolStripMenuItemAddLocation.Enabled = searchLocationToolStripMenuItem.Enabled = node != null;
            toolStripMenuItemRemove.Enabled = propertiesLocationToolStripMenuItem.Enabled = node?.Parent != null;
        }

        private void ContextMenuStripContactsOpening(object sender, CancelEventArgs e)
        {
            var node = MenuNode(treeViewContacts);
            searchContactToolStripMenuItem.Enabled = node != null;
            toolStripMenuItemRemoveContact.Enabled = toolStripMenuItemPropertiesContact.Enabled = node?.Parent != null;
        }

        #endregion
    }
}
