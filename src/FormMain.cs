using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker.Properties;
using Microsoft.VisualBasic.FileIO;
using SevenZip;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain : Form
    {
        #region Right Click Events

        #region ShowInExplorer

        private void ShowInExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tmsender = sender as ToolStripMenuItem;

            // The menu item that raised the event decides the source: the folder tree's own menu
            // item reads the tree selection, and any other sender (including a non-menu sender)
            // reads the file list selection.
            var file = (tmsender != null && tmsender.Equals(showInExplorerFolderToolStripMenuItem)
                ? treeListViewFolders.SelectedObject
                : listViewFiles.SelectedObject) as FileSystemObject;

            if (file != null)
            {
               var disk = (Disk) objectListViewDisks.SelectedObject;
                // A null path is passed on as an empty string, so the helper always receives a
                // non-null path together with the selected disk.
                HelperMethods.OpenExplorer(file.Path ?? "", disk);
            }
        }

        #endregion

        #region SearchFileFolder

        private void SearchFileFolderToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (listViewFiles.SelectedObject != null)
            {
                var searchDialog = new SearchDialog(listViewFiles.SelectedObject, FileSystemObject.SmallImageList);
                searchDialog.ShowDialog();
            }
        }

        #endregion

        #region View

        private void LargeIconToolStripMenuItemClick(object sender, EventArgs e)
        {
            listViewFiles.View = View.LargeIcon;
        }

        private void DetailsToolStripMenuItemClick(object sender, EventArgs e)
        {
            listViewFiles.View = View.Details;
        }

        private void SmallIconToolStripMenuItemClick(object sender, EventArgs e)
        {
            listViewFiles.View = View.SmallIcon;
        }

        private void ListToolStripMenuItemClick(object sender, EventArgs e)
        {
            listViewFiles.View = View.List;
        }

        private void TileToolStripMenuItemClick(object sender, EventArgs e)
        {
            listViewFiles.View = View.Tile;
        }

        #endregion

        #region Rename

        private void ListViewFilesCellEditFinishing(object sender, CellEditEventArgs e)
        {
            // An empty edit is rejected outright, so an entry can never be renamed to nothing.
            if (string.IsNullOrEmpty(e.NewValue.ToString()))
            {
                e.Cancel = true;
                return;
            }

            // The new text is compared after trimming, so "Photos " over "Photos" counts as no
            // change and nothing is written to the catalog.
            if (e.Value.ToString().Equals(e.NewValue.ToString().Trim()))
            {
                e.Cancel = true;
                return;
            }

            var fileSystemObject = (FileSystemObject) e.RowObject;
            fileSystemObject.Alias = e.NewValue.ToString().Trim();

            // If the catalog update fails, the edit is cancelled so the list keeps showing the old
            // text. Note that the Alias property has already been changed in memory at this point.
            if (!fileSystemObject.UpdateFileSystemObject())
            {
                e.Cancel = true;
            }
        }

        private void RenameToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (listViewFiles.SelectedItem != null)
            {
                // Column 0 is the name column, so a rename always edits the first cell of the
                // selected row.
                listViewFiles.StartCellEdit(listViewFiles.SelectedItem, 0);
            }
        }

        #endregion

        #region ListViewFiles Double Click

        private void ListViewFilesDoubleClick(object sender, EventArgs e)
        {
            if (listViewFiles.SelectedObject != null)
            {
                var fsObj = (FileSystemObject) listViewFiles.SelectedObject;

                // Only folders can be drilled into; double-clicking a file does nothing.
                if (!fsObj.IsFolder) return;
                // The current tree folder is expanded first so the child node exists, then the
                // child itself is expanded and selected. Selecting it refreshes the file list to
                // the child's contents.
                treeListViewFolders.Expand(treeListViewFolders.SelectedObject);
                treeListViewFolders.Expand(fsObj);
                treeListViewFolders.SelectObject(fsObj);
            }
        }

        #endregion

        #region Properties

        private void ToolStripMenuItemFilePropertiesClick(object sender, EventArgs e)
        {
            if (listViewFiles.SelectedObject == null && listViewFiles.SelectedObjects == null)
            {
                return;
            }

            var fsObj = (FileSystemObject) listViewFiles.SelectedObject;

            // With several files selected, the properties shown are those of the folder selected
            // in the tree rather than of one file.
            if (listViewFiles.SelectedObjects.Count > 1)
            {
                fsObj = (FileSystemObject) treeListViewFolders.SelectedObject;

                // A tree object with ID 0 is treated as the disk's root, so the disk properties
                // dialog opens instead of the folder dialog.
                if (fsObj.ID.Equals(0))
                {
                    Disk disk = null;
                    if (objectListViewDisks.SelectedObject != null)
                    {
                        disk = (Disk) objectListViewDisks.SelectedObject;
                    }

                    if (disk != null)
                    {
                        var diskProperties = new DiskProperties(disk);
                        if (diskProperties.ShowDialog().Equals(DialogResult.OK))
                        {
                            objectListViewDisks.RefreshSelectedObjects();
                            // Disk edits can change category and location counts, so both trees
                            // are rebuilt after the dialog is accepted.
                            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
                            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
                        }
                    }

                    return;
                }
            }

            var properties = new PropertiesDialog(fsObj);

            if (properties.ShowDialog().Equals(DialogResult.OK))
            {
                listViewFiles.RefreshSelectedObjects();
                // Folder edits are also pushed to the tree so its node text matches the list.
                if (fsObj != null && fsObj.IsFolder)
                {
                    treeListViewFolders.RefreshObject(fsObj);
                }
            }
        }

        #endregion

        #endregion

        #region File Preview

        private void listViewFiles_SelectionChanged(object sender, EventArgs e)
        {
            // The previous preview is cleared before any early return, so a stale image or text
            // never stays visible for a new selection.
            imageBoxPreview.Image = null;
            richTextBoxPreview.Text = null;

            if (listViewFiles.SelectedObject == null)
            {
                return;
            }

            var fileSystemObject = (FileSystemObject) listViewFiles.SelectedObject;

            // A preview is shown only when a preview path is recorded and that file still exists
            // on disk.
            if (string.IsNullOrEmpty(fileSystemObject.Preview) || !File.Exists(fileSystemObject.Preview))
            {
                return;
            }

            // Video files are shown through the same image box, so their stored preview is
            // expected to be an image.
            if (Disk.Images.Contains(fileSystemObject.Extension) ||
                Disk.Videos.Contains(fileSystemObject.Extension))
            {
                richTextBoxPreview.Visible = false;

                try
                {
                    // The bytes are copied into memory so the preview file is not held open. The
                    // stream is left open because Image.FromStream needs its source stream for the
                    // whole life of the image.
                    var stream = new MemoryStream(File.ReadAllBytes(fileSystemObject.Preview));
                    imageBoxPreview.Image = Image.FromStream(stream);
                }
                catch (Exception)
                {
                }
            }
            else if (Disk.PlainTextFiles.Contains(fileSystemObject.Extension))
            {
                richTextBoxPreview.Visible = true;
                // The text box is made visible only for text previews and hidden for image
                // previews, so only one preview pane shows at a time.
                richTextBoxPreview.Text = HelperMethods.ReadFile(fileSystemObject.Preview);
            }
        }

        private void previewInExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewFiles.SelectedObject == null)
            {
                return;
            }

            var fileSystemObject = (FileSystemObject) listViewFiles.SelectedObject;

            try
            {
                // The preview path is wrapped in quotes so paths containing spaces survive as a
                // single /select argument.
                Process.Start("explorer.exe", "/select,\"" + fileSystemObject.Preview + "\"");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void RichTextBoxPreview_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                Process.Start("explorer.exe", e.LinkText);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Categories

        private void SearchCategoryToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewCategories.SelectedNode.Parent != null)
            {
                var category = (Group) treeViewCategories.SelectedNode.Tag;
                var search = new SearchDialog(category);
                search.ShowDialog();
            }
            else
            {
                var search = new SearchDialog();
                search.ShowDialog();
            }
        }

        private void TreeViewCategoriesNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewCategories.SelectedNode = e.Node;
        }

        /// <summary>
        /// Collects the group ID of this node and of every node below it, depth first. For example,
        /// a node 3 with children 5 and 7, where 7 has child 9, gives [3, 5, 7, 9]. This lets a
        /// parent category also match disks filed under its subcategories.
        /// </summary>
        private static List<long> GetNodeTags(TreeNode treeNode)
        {
            var groups = (Group) treeNode.Tag;
            var ids = new List<long> {groups.ID};

            foreach (TreeNode treeNode1 in treeNode.Nodes)
            {
                ids.AddRange(GetNodeTags(treeNode1));
            }

            return ids;
        }

        private void TreeViewCategoriesAfterSelect(object sender, TreeViewEventArgs e)
        {
            var category = (Group) e.Node.Tag;

            if (Disk.Disks == null || Disk.Disks.Count.Equals(0))
            {
                objectListViewDisks.EmptyListMsg = Resources.No_disks_in_the_database;
            }
            else
            {
                objectListViewDisks.EmptyListMsg = $"No disks found in Category : {category.Name}";
            }

            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";

            var disk = objectListViewDisks.SelectedObject != null
                ? (Disk) objectListViewDisks.SelectedObject
                : null;
            // Group ID 0 marks the "all" root node, so every disk is shown and no subtree filter
            // is built.
            if (category.ID.Equals(0))
            {
                objectListViewDisks.ModelFilter = new ModelFilter(x => { return true; });
                return;
            }

            var ids = GetNodeTags(e.Node).ToArray();
            // If the disk selected now falls outside the new filter, its folders, files and
            // preview are cleared so they no longer show a disk the user can no longer see.
            if (disk != null && !ids.Contains(disk.CategoryID))
            {
                treeListViewFolders.SetObjects(null);
                listViewFiles.ClearObjects();
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
                imageBoxPreview.Image = null;
                richTextBoxPreview.Text = null;
            }

            objectListViewDisks.ModelFilter = new ModelFilter(x =>
            {
                var disk1 = (Disk) x;
                return ids.Any(id => id.Equals(disk1.CategoryID));
            });
            // An empty filtered list resets the remembered disk, so the next selection is treated
            // as a new disk.
            if (objectListViewDisks.Items.Count.Equals(0))
            {
                _previousDiskID = 0;
            }
            else
            {
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
            }
        }

        private void PropertiesCategoryToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewCategories.SelectedNode == null)
            {
                return;
            }

            // The first top-level node is the "all" root, which cannot be edited or removed.
            if (treeViewCategories.SelectedNode.Parent == null)
            {
                if (treeViewCategories.SelectedNode.Index.Equals(0))
                {
                    return;
                }
            }

            var categoryTag = (Group) treeViewCategories.SelectedNode.Tag;
            var addCategory = new AddGroup(categoryTag);

            if (!addCategory.ShowDialog().Equals(DialogResult.OK)) return;

            var count = Disk.GetDisksCategory(addCategory.Group.ID);
            treeViewCategories.SelectedNode.Text = $@"{addCategory.Group.Name} ({count})";
            // The tag is replaced with the edited group so later filters and searches use the
            // updated values.
            treeViewCategories.SelectedNode.Tag = addCategory.Group;
            PopulateDisks();
        }

        private void AddToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewCategories.SelectedNode == null)
            {
                return;
            }

            var parentGroup = (Group) treeViewCategories.SelectedNode.Tag;
            var addCategory = new AddGroup(parentGroup.ID, parentGroup.GroupType);

            if (!addCategory.ShowDialog().Equals(DialogResult.OK)) return;

            // A new group starts with zero disks, so its count is written directly instead of
            // being queried.
            var node = new TreeNode($@"{addCategory.Group.Name} (0)") {Tag = addCategory.Group};
            treeViewCategories.SelectedNode.Nodes.Add(node);
            treeViewCategories.SelectedNode.Expand();
        }

        private void RemoveCategoryToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewCategories.SelectedNode == null)
            {
                return;
            }

            if (treeViewCategories.SelectedNode.Parent == null)
            {
                if (treeViewCategories.SelectedNode.Index.Equals(0))
                {
                    return;
                }
            }

            if (!((Group) treeViewCategories.SelectedNode.Tag).RemoveGroup())
            {
                return;
            }

            // Removing a group can reassign disks, so locations, categories, contacts and the disk
            // list are all rebuilt. Selection then returns to the root node so no removed node
            // stays selected.
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            GenerateContacts();
            PopulateDisks();
            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";
            objectListViewDisks.EmptyListMsg = "";
            treeListViewFolders.SetObjects(null);
            listViewFiles.ClearObjects();
            objectListViewDisks.SetObjects(Disk.Disks);
            treeViewCategories.SelectedNode = treeViewCategories.Nodes[0];
        }

        #endregion

        #region Location

        private void SearchLocationToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewLocations.SelectedNode.Parent != null)
            {
                var location = (Group) treeViewLocations.SelectedNode.Tag;
                var search = new SearchDialog(location);
                search.ShowDialog();
            }
            else
            {
                var search = new SearchDialog();
                search.ShowDialog();
            }
        }

        private void TreeViewLocationsNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewLocations.SelectedNode = e.Node;
        }

        private void ToolStripMenuItemAddLocationClick(object sender, EventArgs e)
        {
            if (treeViewLocations.SelectedNode == null)
            {
                return;
            }

            var parentGroup = (Group) treeViewLocations.SelectedNode.Tag;
            var addLocation = new AddGroup(parentGroup.ID, parentGroup.GroupType);

            if (!addLocation.ShowDialog().Equals(DialogResult.OK)) return;

            var node = new TreeNode($@"{addLocation.Group.Name} (0)") {Tag = addLocation.Group};
            treeViewLocations.SelectedNode.Nodes.Add(node);
            treeViewLocations.SelectedNode.Expand();
        }

        private void ToolStripMenuItemRemoveClick(object sender, EventArgs e)
        {
            if (treeViewLocations.SelectedNode == null)
            {
                return;
            }

            if (treeViewLocations.SelectedNode.Parent == null)
            {
                if (treeViewLocations.SelectedNode.Index.Equals(0))
                {
                    return;
                }
            }

            if (!((Group) treeViewLocations.SelectedNode.Tag).RemoveGroup()) return;
            // Same full rebuild as for category removal, ending on the location root node.
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            GenerateContacts();
            PopulateDisks();
            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";
            objectListViewDisks.EmptyListMsg = "";
            treeListViewFolders.SetObjects(null);
            listViewFiles.ClearObjects();
            objectListViewDisks.SetObjects(Disk.Disks);
            treeViewLocations.SelectedNode = treeViewLocations.Nodes[0];
        }

        private void TreeViewLocationsAfterSelect(object sender, TreeViewEventArgs e)
        {
            var location = (Group) e.Node.Tag;

            if (Disk.Disks == null || Disk.Disks.Count.Equals(0))
            {
                objectListViewDisks.EmptyListMsg = Resources.No_disks_in_the_database;
            }
            else
            {
                objectListViewDisks.EmptyListMsg = $"No disks found in Location : {location.Name}";
            }

            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";

            var disk = objectListViewDisks.SelectedObject != null
                ? (Disk) objectListViewDisks.SelectedObject
                : null;
            if (location.ID.Equals(0))
            {
                objectListViewDisks.ModelFilter = new ModelFilter(x => { return true; });
                return;
            }

            var ids = GetNodeTags(e.Node).ToArray();
            if (disk != null && !ids.Contains(disk.LocationID))
            {
                treeListViewFolders.SetObjects(null);
                listViewFiles.ClearObjects();
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
                imageBoxPreview.Image = null;
                richTextBoxPreview.Text = null;
            }

            objectListViewDisks.ModelFilter = new ModelFilter(x =>
            {
                var disk1 = (Disk) x;
                return ids.Any(id => id.Equals(disk1.LocationID));
            });
            if (objectListViewDisks.Items.Count.Equals(0))
            {
                _previousDiskID = 0;
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
            }
        }

        private void PropertiesLocationToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewLocations.SelectedNode == null)
            {
                return;
            }

            if (treeViewLocations.SelectedNode.Parent == null)
            {
                if (treeViewLocations.SelectedNode.Index.Equals(0))
                {
                    return;
                }
            }

            var locationTag = (Group) treeViewLocations.SelectedNode.Tag;
            var addLocation = new AddGroup(locationTag);

            if (!addLocation.ShowDialog().Equals(DialogResult.OK)) return;

            var count = Disk.GetDisksLocation(addLocation.Group.ID);
            treeViewLocations.SelectedNode.Text = $@"{addLocation.Group.Name} ({count})";
            PopulateDisks();
        }

        #endregion

        #region Contact

        private void SearchContactToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewContacts.SelectedNode.Parent == null)
            {
                var search = new SearchDialog();
                search.ShowDialog();
            }
            else
            {
                // A one-image list holding the contact icon is built for the contact search
                // results.
                var imageList = new ImageList
                {
                    ColorDepth = ColorDepth.Depth32Bit,
                    ImageSize = new Size(16, 16)
                };

                imageList.Images.Add(Resources.documents_email);
                var search = new SearchDialog(treeViewContacts.SelectedNode.Tag, imageList);
                search.ShowDialog();
            }
        }

        private void GenerateContacts()
        {
            HelperMethods.GetContactIcons(treeViewContacts);
            // The contacts are read before the tree is cleared, so the tree is empty only briefly.
            var contacts = Contact.GetContacts();

            treeViewContacts.Nodes.Clear();

            // Create the root node for the contact tree
            var root = new TreeNode($@"All Contacts ({Disk.GetTotalDisks()})") {Tag = new Contact {ID = 0}};

            // Each contact node shows the number of disks currently loaned to that contact.
            foreach (var node in contacts.Select(contact =>
                new TreeNode($@"{contact.Name} ({Disk.GetDisksContact(contact.ID)})") {Tag = contact}))
            {
                root.Nodes.Add(node);
            }

            // The root is expanded before it is added, so the tree appears already open.
            root.Toggle();
            treeViewContacts.Nodes.Add(root);
        }

        private void TreeViewContactsNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewContacts.SelectedNode = e.Node;
        }

        private void TreeViewContactsAfterSelect(object sender, TreeViewEventArgs e)
        {
            var contact = (Contact) e.Node.Tag;
            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";

            // Contact ID 0 is the "All Contacts" root, which shows every disk.
            if (!contact.ID.Equals(0))
            {
                objectListViewDisks.EmptyListMsg = $"No disks loaned by {contact.Name}";

                var disk = objectListViewDisks.SelectedObject != null
                    ? (Disk) objectListViewDisks.SelectedObject
                    : null;
                if (disk != null)
                {
                    if (!disk.ContactID.Equals(contact.ID))
                    {
                        treeListViewFolders.SetObjects(null);
                        listViewFiles.ClearObjects();
                        toolStripButtonProperties.Enabled = false;
                        toolStripButtonRemove.Enabled = false;
                        imageBoxPreview.Image = null;
                        richTextBoxPreview.Text = null;
                    }
                }

                objectListViewDisks.ModelFilter = new ModelFilter(x =>
                {
                    var disk1 = (Disk) x;
                    return contact.ID.Equals(disk1.ContactID);
                });
            }
            else
            {
                objectListViewDisks.ModelFilter = new ModelFilter(x => { return true; });
            }

            if (objectListViewDisks.Items.Count.Equals(0))
            {
                _previousDiskID = 0;
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
            }
        }

        private void ToolStripMenuItemAddContactClick(object sender, EventArgs e)
        {
            var addContact = new AddContact();

            if (!addContact.ShowDialog().Equals(DialogResult.OK)) return;
            var node = new TreeNode($@"{addContact.Contact.Name} (0)") {Tag = addContact.Contact};
            // New contacts are always added under the single root node.
            treeViewContacts.Nodes[0].Nodes.Add(node);
            treeViewContacts.Nodes[0].Expand();
        }

        private void ToolStripMenuItemRemoveContactClick(object sender, EventArgs e)
        {
            if (treeViewContacts.SelectedNode == null)
            {
                return;
            }

            // The "All Contacts" root node cannot be removed or edited.
            if (treeViewContacts.SelectedNode.Index.Equals(0) && treeViewContacts.SelectedNode.Parent == null)
            {
                return;
            }

            var result = MessageBox.Show(Resources.remove_this_contact,
                Resources.Removal_Confirmation, MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (!result.Equals(DialogResult.Yes)) return;
            var contact = (Contact) treeViewContacts.SelectedNode.Tag;

            if (!contact.RemoveContact()) return;
            treeViewContacts.SelectedNode.Remove();
            PopulateDisks();
        }

        private void ToolStripMenuItemPropertiesContactClick(object sender, EventArgs e)
        {
            if (treeViewContacts.SelectedNode == null)
            {
                return;
            }

            if (treeViewContacts.SelectedNode.Index.Equals(0) && treeViewContacts.SelectedNode.Parent == null)
            {
                return;
            }

            var contactTag = (Contact) treeViewContacts.SelectedNode.Tag;
            var addContact = new AddContact(contactTag);

            if (!addContact.ShowDialog().Equals(DialogResult.OK)) return;
            // The whole contact tree is rebuilt because a name change affects the node text and
            // the sort order.
            GenerateContacts();
            PopulateDisks();
            treeViewContacts.Nodes[0].Expand();
        }

        #endregion

        #region File

        private void NewToolStripMenuItemClick(object sender, EventArgs e)
        {
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            saveFileDialog.InitialDirectory = initialDirectory + "\\" + Application.CompanyName +
                                              "\\" + Application.ProductName;
            if (!saveFileDialog.ShowDialog().Equals(DialogResult.OK)) return;

            // An existing file with the chosen name is deleted first, so the new catalog starts
            // empty. If the deletion fails, an error is shown and creation is still attempted.
            if (File.Exists(saveFileDialog.FileName))
            {
                try
                {
                    File.Delete(saveFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }

            HelperMethods.CreateApplicationDB(saveFileDialog.FileName);
            ClearControls(saveFileDialog.FileName);
        }

        private void ClearDatabaseToolStripMenuItemClick(object sender, EventArgs e)
        {
            var result = MessageBox.Show(Resources.clearing_data_from_database,
                Resources.Clear_database,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (!result.Equals(DialogResult.Yes)) return;

            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += BackgroundWorkerClearDBDoWork;

            backgroundWorker.RunWorkerCompleted += BackgroundWorkerClearDBRunWorkerCompleted;

            // The worker is started before the modal dialog is shown. ShowDialog blocks here until
            // the completed handler closes the dialog.
            backgroundWorker.RunWorkerAsync();
            _progressReporter = new ProgressReporter(@"Clearing Database Please Wait ...");
            _progressReporter.ShowDialog();
        }

        private void BackgroundWorkerClearDBRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ClearControls();
            _progressReporter.Close();
        }

        private static void BackgroundWorkerClearDBDoWork(object sender, DoWorkEventArgs e)
        {
            var db = new SQLiteDatabase(false);

            db.ClearDB();

            try
            {
                // The previews folder is deleted recursively along with the cleared data, so no
                // orphaned preview files remain.
                Directory.Delete(SQLiteDatabase.PreviewsDirectory, true);
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to remove preview directory. Please remove it manually.", "Error!",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void OpenToolStripMenuItemClick(object sender, EventArgs e)
        {
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            openFileDialog.InitialDirectory = initialDirectory + "\\" + Application.CompanyName + "\\" +
                                              Application.ProductName;

            if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
            {
                ClearControls(openFileDialog.FileName);
            }
        }

        private void ClearControls(string path = null)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // The connection string is set in memory and also saved to settings, so the same
                // catalog reopens on the next start.
                SQLiteDatabase.DBConnection = "data source=" + path;
                Settings.Default.ConnectionString = @"data source=" + path;
                Text = $@"Easy Disk Catalog Maker - {path}";
                _currentPath = path;

                // Adding the current file to the recent files list.
                if (Settings.Default.RecentFiles != null)
                {
                    var list = Settings.Default.RecentFiles.Cast<string>().ToList();
                    // An existing entry is removed first, so reopening a file moves it to the end
                    // of the list instead of adding it twice.
                    if (list.Contains(path))
                    {
                        Settings.Default.RecentFiles.Remove(path);
                    }

                    var filesToKeep = 10;
                    // At most 10 recent files are kept, with the oldest at index 0. For example,
                    // with 10 entries, opening an 11th file drops index 0 and then appends the new
                    // path.
                    if (Settings.Default.RecentFiles.Count == filesToKeep)
                    {
                        Settings.Default.RecentFiles.RemoveAt(0);
                    }
                }
                else
                {
                    Settings.Default.RecentFiles = new StringCollection();
                }

                Settings.Default.RecentFiles.Add(path);
                Settings.Default.Save();
                GenerateRecentFilesList();

                // Previews are stored beside the catalog file. For example, "D:\Cat\Disks.db" uses
                // the folder "D:\Cat\Disks Previews".
                var previewDir = Path.Combine(Path.GetDirectoryName(path),
                    Path.GetFileNameWithoutExtension(path) + " Previews");
                if (!Directory.Exists(previewDir))
                {
                    Directory.CreateDirectory(previewDir);
                }

                SQLiteDatabase.PreviewsDirectory = previewDir;
            }

            // The schema is upgraded before any data is read, so the trees and lists below load
            // from the current layout.
            HelperMethods.UpgradeDB();
            _previousDiskID = 0;

            treeListViewFolders.SetObjects(null);
            listViewFiles.ClearObjects();
            imageBoxPreview.Image = null;
            richTextBoxPreview.Text = null;
            // The cached collections are cleared so the rebuild below reloads them from the newly
            // selected database instead of reusing the previous catalog's data.
            Disk.Disks = null;
            Group.Categories = null;
            Group.Locations = null;
            objectListViewDisks.EmptyListMsg = Resources.No_disks_in_the_database;
            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
            GenerateContacts();
            PopulateDisks();
        }

        private void CompactDatabaseToolStripMenuItemClick(object sender, EventArgs e)
        {
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += BackgroundWorkerCompactDBDoWork;

            backgroundWorker.RunWorkerCompleted += BackgroundWorkerCompactDBRunWorkerCompleted;

            backgroundWorker.RunWorkerAsync();
            // The dialog stays modal until the compaction worker finishes and its completed
            // handler closes the dialog.
            _progressReporter = new ProgressReporter(@"Compactng Database Please Wait ...");
            _progressReporter.ShowDialog();
        }

        private static void BackgroundWorkerCompactDBRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _progressReporter.Close();
        }

        private static void BackgroundWorkerCompactDBDoWork(object sender, DoWorkEventArgs e)
        {
            var db = new SQLiteDatabase(false);

            db.CompactDB();
        }

        #endregion
    }
}
