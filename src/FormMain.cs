/*
 * The main window of a disk catalog. It opens or creates a SQLite catalog file and lists its
 * disks, and it lets the user browse each disk's folders and files, filter the disks through the
 * category, location and contact trees, scan new disks, and rename, remove, export or print them.
 * ClearControls is the hub: given a path, it points SQLiteDatabase at that file and at a previews
 * folder beside it, records the path among the recent files, drops the cached disks and groups,
 * and rebuilds every tree and list. Selecting a disk builds a root folder object that the folder
 * tree expands lazily, and selecting a folder fills the file list with its subfolders and files.
 * _previousDiskID stops a reselected disk from loading again, and every handler that empties the
 * views sets it back to 0. Long database jobs run on a BackgroundWorker while the shared static
 * _progressReporter dialog blocks the window until the completed handler closes it.
 */
using BrightIdeasSoftware;
using CsvHelper;
using Easy_Disk_Catalog_Maker.Properties;
using Microsoft.VisualBasic.FileIO;
using SevenZip;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// The modal dialog shown while a background clear or compact runs. It is static so that
        /// the static completed handlers can close it; each job replaces it with a new dialog.
        /// </summary>
        private static ProgressReporter _progressReporter;
        /// <summary>
        /// ID of the disk whose folder tree is on screen. ObjectListViewDisksSelectionChanged skips
        /// a disk with this ID, so code that empties the tree sets it to 0 to make the next
        /// selection load again.
        /// </summary>
        private long _previousDiskID;
        /// <summary>
        /// Path of the catalog file now open. ClearControls sets it when given a path, and the
        /// database info box reads it for the file size.
        /// </summary>
        private string _currentPath;

        // Each pane menu item with the pane it shows or hides.
        private readonly Dictionary<ToolStripMenuItem, Control> _panes = new Dictionary<ToolStripMenuItem, Control>();
        /// <summary>
        /// Column on the left holding the category, location and contact panes. TogglePane hides
        /// the whole column when all three panes are hidden.
        /// </summary>
        private Panel _leftPanes;

        // The next disk row to print; the pages continue from it.
        private int _printRow;

        public FormMain()
        {
            InitializeComponent();
        }

        #region Start

        /// <summary>
        /// Builds the window in a fixed order: panes, column formatters, the drive box and recent
        /// files, and then the catalog. The catalog is the file in the saved connection string, or
        /// a new default catalog when none is saved or the saved file is gone.
        /// </summary>
        private void FormMainLoad(object sender, EventArgs e)
        {
            // Hands the UI thread's context to FileSystemObject before any folder or file object
            // is created.
            FileSystemObject.SynchronizationContext = SynchronizationContext.Current;
            InitializeDocks();

            // The three lists take the font from the user settings; ApplyOptions sets it again
            // after the options dialog.
            objectListViewDisks.Font = Settings.Default.Font;
            treeListViewFolders.Font = Settings.Default.Font;
            listViewFiles.Font = Settings.Default.Font;

            // A clone of the invariant number format with zero decimals, so the counts show
            // grouped thousands and no fraction: 12345 prints as 12,345.
            var numberFormatInfo = (NumberFormatInfo) CultureInfo.InvariantCulture.NumberFormat.Clone();
            numberFormatInfo.NumberDecimalDigits = 0;
            olvColumnFiles.AspectGetter = rowObject => ((Disk) rowObject).TotalFiles.ToString("n", numberFormatInfo);
            olvColumnFolders.AspectGetter = rowObject => ((Disk) rowObject).TotalFolders.ToString("n", numberFormatInfo);
            // Sizes are kept as numbers, and HelperMethods.GetSize turns them into text only for
            // display.
            olvColumnDiskSize.AspectToStringConverter = HelperMethods.GetSize;
            olvColumnCapacity.AspectToStringConverter = HelperMethods.GetSize;
            olvColumnFreeSpace.AspectToStringConverter = HelperMethods.GetSize;
            // ID 0 means no category or location and shows as empty text.
            olvColumnCategory.AspectToStringConverter = value => (long) value == 0 ? "" : Group.Categories[(long) value].Path;
            // Same rule for locations: a disk with LocationID 0 shows an empty cell, and any other
            // ID shows that group's Path from the cached Group.Locations.
            olvColumnLocation.AspectToStringConverter = value => (long) value == 0 ? "" : Group.Locations[(long) value].Path;
            // Grouping by scan date puts all disks of one month together. Disks scanned on the 3rd
            // and the 17th of the same month both get the first of that month as their key.
            olvColumnScanDate.GroupKeyGetter = rowObject =>
            {
                var disk = (Disk) rowObject;
                return new DateTime(disk.ScanDate.Year, disk.ScanDate.Month, 1);
            };
            // The group title is the long date of that first day of the month.
            olvColumnScanDate.GroupKeyToTitleConverter = key => ((DateTime) key).ToLongDateString();

            // Folders load their children from the catalog as they are expanded.
            treeListViewFolders.CanExpandGetter = x => ((FileSystemObject) x).TotalFolders > 0;
            // GetChildFolders fills SubFolders from the catalog before the list is returned. Only
            // folders whose TotalFolders is above zero get an expander, so a folder with files but
            // no subfolders never reaches this.
            treeListViewFolders.ChildrenGetter = x =>
            {
                var folder = (FileSystemObject) x;
                folder.GetChildFolders();
                return folder.SubFolders;
            };
            // The Size column of the folder tree uses the same size text as the disk list.
            olvColumnSize.AspectToStringConverter = HelperMethods.GetSize;
            // Icons and sorters are set before the catalog loads, so the first disks and folders
            // already use them.
            InitializeBrowse();

            // Each drive the machine reports becomes an item in the toolbar drive box, which the
            // inserted-disk scan, the repeated scan and the tray buttons read.
            foreach (var drive in DriveInfo.GetDrives())
            {
                toolStripComboBoxDrives.Items.Add(new ComboBoxItem {Drive = drive});
            }

            // The first drive is preselected so that those commands have a drive; with no drives
            // reported, the box stays empty.
            if (toolStripComboBoxDrives.Items.Count > 0)
            {
                toolStripComboBoxDrives.SelectedIndex = 0;
            }

            showUpdateNotificationsToolStripMenuItem.Checked = Settings.Default.ShowUpdateNotifications;
            GenerateRecentFilesList();

            // The saved connection string is "data source=" followed by the path, and removing
            // that prefix leaves the path: "data source=D:\cat.edcdb" gives "D:\cat.edcdb". A
            // missing setting becomes an empty string.
            var path = (Settings.Default.ConnectionString ?? "").Replace("data source=", "");
            // A warning appears only when a path was saved but its file is gone; with nothing
            // saved, a new catalog is made without a message.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                if (!string.IsNullOrEmpty(path))
                {
                    MessageBox.Show(string.Format(Resources.Database_file_is_not_present, path), Resources.Database_not_found,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // A new catalog is made in the default place the New and Open dialogs use.
                var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    Application.CompanyName, Application.ProductName);
                // CreateDirectory creates any missing folders on the way and does nothing when the
                // folder already exists.
                Directory.CreateDirectory(directory);
                // The default catalog is named after the product, with the .edcdb extension the
                // catalog files use.
                path = Path.Combine(directory, Application.ProductName + ".edcdb");
                HelperMethods.CreateApplicationDB(path);
            }

            // ClearControls with a path switches to the catalog, records it among the recent files
            // and fills every view from it.
            ClearControls(path);
        }

        /// <summary>
        /// Shown runs after Load, so the disk list is already filled from the catalog here.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            // The first disk is shown at start, so the explorer is not empty.
            if (objectListViewDisks.Items.Count > 0)
            {
                // Selecting the row raises the disk list's SelectionChanged event, which builds
                // that disk's folder tree.
                objectListViewDisks.Items[0].Selected = true;
            }

            objectListViewDisks.Focus();
        }

        /// <summary>
        /// Writes the user settings changed during the session, such as the recent files, the
        /// connection string and the font.
        /// </summary>
        private void FormMainFormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.Save();
        }

        /// <summary>
        /// Reloads the shared Disk.Disks list from the catalog and hands it to the disk list. Later
        /// code reads Disk.Disks directly, for example the Find in ScanDisk, so this must run
        /// before it.
        /// </summary>
        private void PopulateDisks()
        {
            Disk.Disks = Disk.GetDisks();
            objectListViewDisks.SetObjects(Disk.Disks);
        }

        #endregion

        #region Recent Files

        /// <summary>
        /// Rebuilds the Open Recent submenu from the setting. A missing setting counts as empty,
        /// and the menu is disabled when there are no entries.
        /// </summary>
        private void GenerateRecentFilesList()
        {
            openRecentToolStripMenuItem.DropDownItems.Clear();
            // The newest file is kept last in the settings and shown first.
            foreach (var file in (Settings.Default.RecentFiles?.Cast<string>() ?? Enumerable.Empty<string>()).Reverse())
            {
                openRecentToolStripMenuItem.DropDownItems.Add(file);
            }

            openRecentToolStripMenuItem.Enabled = openRecentToolStripMenuItem.DropDownItems.Count > 0;
        }

        /// <summary>
        /// The clicked item's text is the path itself. An existing file is opened; a missing one is
        /// reported, removed from the setting, and the submenu is rebuilt without it.
        /// </summary>
        private void openRecentToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var path = e.ClickedItem.Text;
            if (File.Exists(path))
            {
                ClearControls(path);
                return;
            }

            MessageBox.Show(string.Format(Resources.Database_file_is_not_present, path), Resources.Database_not_found,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The path came from this setting, so the collection exists here. The change is saved
            // right away so that the entry stays gone after a crash.
            Settings.Default.RecentFiles.Remove(path);
            Settings.Default.Save();
            GenerateRecentFilesList();
        }

        #endregion

        #region Database Info and Exit

        /// <summary>
        /// One query returns a single row of three counts, read by position: disks, folders, then
        /// files.
        /// </summary>
        private void DatabaseInfoToolStripMenuItemClick(object sender, EventArgs e)
        {
            var counts = new SQLiteDatabase(false).GetDataTable(
                "SELECT (SELECT COUNT(*) FROM Disks), (SELECT COUNT(*) FROM Folders), (SELECT COUNT(*) FROM Files)").Rows[0];
            // The size is that of the catalog file on disk, read through FileInfo and shown with
            // the same size text as the lists.
            MessageBox.Show($"Database : {_currentPath}\nSize : {HelperMethods.GetSize(new FileInfo(_currentPath).Length)}\n" +
                            $"Disks : {counts[0]}\nFolders : {counts[1]}\nFiles : {counts[2]}",
                databaseInfoToolStripMenuItem.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Close raises FormClosing, which saves the settings.
        /// </summary>
        private void ExitToolStripMenuItemClick(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Panes

        /// <summary>
        /// Lays out the six panes in the content panel: categories, locations and contacts on the
        /// left, disks above the explorer in the middle, the preview on the right.
        /// </summary>
        private void InitializeDocks()
        {
            // The content panel is emptied first and then refilled. CreatePane also takes the
            // lists out of the designer layout by adding them to new panels.
            var content = toolStripContainer.ContentPanel;
            content.Controls.Clear();
            _leftPanes = new Panel {Dock = DockStyle.Left, Width = 230};

            // A later control is docked earlier, so the Fill pane goes in before the Top panes of
            // the same parent. Categories are added last and take the top, locations sit below
            // them, and contacts fill the rest of the column.
            var contacts = CreatePane(Resources.FormMain_InitializeDocks_Contacts, treeViewContacts, DockStyle.Fill, _leftPanes);
            var locations = CreatePane(Resources.FormMain_InitializeDocks_Locations, treeViewLocations, DockStyle.Top, _leftPanes);
            var categories = CreatePane(Resources.FormMain_InitializeDocks_Categories, treeViewCategories, DockStyle.Top, _leftPanes);
            // The same rule applies in the content panel: the left column, added last, is docked
            // first, then its splitter, then the preview on the right and the disks across the top
            // of what is left, and the explorer fills the middle.
            var explorer = CreatePane(Resources.FormMain_InitializeDocks_Explorer, splitContainerExplorer, DockStyle.Fill, content);
            var disks = CreatePane(Resources.FormMain_InitializeDocks_Disks, objectListViewDisks, DockStyle.Top, content);
            var preview = CreatePane(previewToolStripMenuItem.Text, panelPreview, DockStyle.Right, content);
            // This splitter sits between the left column and the middle. It is added before
            // _leftPanes, so it is docked just inside the column.
            content.Controls.Add(new Splitter {Dock = DockStyle.Left});
            content.Controls.Add(_leftPanes);

            // Dictionary.Add throws on a key it already has, so the map is cleared before it is
            // filled.
            _panes.Clear();
            _panes.Add(categoriesToolStripMenuItem, categories);
            _panes.Add(locationsToolStripMenuItem, locations);
            _panes.Add(contactsToolStripMenuItem, contacts);
            _panes.Add(disksToolStripMenuItem, disks);
            _panes.Add(explorerToolStripMenuItem, explorer);
            _panes.Add(previewToolStripMenuItem, preview);
            // Applies the default sizes and shows every pane, which also sets every menu check.
            ResetLayoutToolStripMenuItemClick(null, EventArgs.Empty);
        }

        /// <summary>
        /// A titled pane holding the control, docked in the parent with a splitter beside it.
        /// </summary>
        private static Panel CreatePane(string title, Control control, DockStyle dock, Control parent)
        {
            // The pane takes the given dock, and the control inside it fills everything below the
            // title label.
            var pane = new Panel {Dock = dock};
            control.Dock = DockStyle.Fill;
            pane.Controls.Add(control);
            // The label is added after the control that fills the pane, so it is docked first,
            // takes the top strip, and leaves the rest to the control.
            pane.Controls.Add(new Label {Text = title, Dock = DockStyle.Top, Height = 20, BackColor = System.Drawing.SystemColors.ControlDark});
            parent.Controls.Add(pane);
            // A Fill pane takes whatever space is left, so only panes docked to an edge get a
            // splitter to resize them.
            if (dock != DockStyle.Fill)
            {
                var splitter = new Splitter {Dock = dock};
                parent.Controls.Add(splitter);
                // The splitter is kept in Tag so that TogglePane can hide and show it together
                // with its pane.
                pane.Tag = splitter;
                // The splitter must be docked after its pane, so it goes before it in z-order.
                parent.Controls.SetChildIndex(splitter, parent.Controls.GetChildIndex(pane));
            }

            return pane;
        }

        /// <summary>
        /// With no value, the menu check flips; with a value, the check is set to it. The pane and
        /// its splitter then follow the check, and the left column stays visible while any of its
        /// three panes is checked.
        /// </summary>
        private void TogglePane(ToolStripMenuItem menuItem, bool? visible = null)
        {
            menuItem.Checked = visible ?? !menuItem.Checked;
            var pane = _panes[menuItem];
            pane.Visible = menuItem.Checked;
            if (pane.Tag is Splitter splitter) splitter.Visible = menuItem.Checked;
            // Hiding categories and locations keeps the column for contacts; hiding all three
            // hides the column, and the middle takes its width.
            _leftPanes.Visible = categoriesToolStripMenuItem.Checked || locationsToolStripMenuItem.Checked ||
                                 contactsToolStripMenuItem.Checked;
        }

        private void CategoriesToolStripMenuItemClick(object sender, EventArgs e)
        {
            TogglePane(categoriesToolStripMenuItem);
        }

        private void LocationsToolStripMenuItemClick(object sender, EventArgs e)
        {
            TogglePane(locationsToolStripMenuItem);
        }

        private void ContactsToolStripMenuItemClick(object sender, EventArgs e)
        {
            TogglePane(contactsToolStripMenuItem);
        }

        private void ExplorerToolStripMenuItemClick(object sender, EventArgs e)
        {
            TogglePane(explorerToolStripMenuItem);
        }

        private void DisksToolStripMenuItemClick(object sender, EventArgs e)
        {
            TogglePane(disksToolStripMenuItem);
        }

        private void previewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TogglePane(previewToolStripMenuItem);
        }

        /// <summary>
        /// Sets the default pane sizes and then shows every pane. InitializeDocks calls this with a
        /// null sender to lay out the first view.
        /// </summary>
        private void ResetLayoutToolStripMenuItemClick(object sender, EventArgs e)
        {
            _leftPanes.Width = 230;
            _panes[categoriesToolStripMenuItem].Height = 200;
            _panes[locationsToolStripMenuItem].Height = 200;
            _panes[disksToolStripMenuItem].Height = 220;
            _panes[previewToolStripMenuItem].Width = 250;
            // TogglePane changes only the menu checks and the panes, not the dictionary, so
            // looping over its keys while calling it is fine.
            foreach (var menuItem in _panes.Keys)
            {
                TogglePane(menuItem, true);
            }
        }

        #endregion

        #region Right Click Events

        #region ShowInExplorer

        /// <summary>
        /// The folder menu's item acts on the tree's selected folder, and any other sender acts on
        /// the file list's selection. Only a FileSystemObject is opened, so nothing happens when
        /// nothing is selected.
        /// </summary>
        private void ShowInExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;

            var file = (menuItem != null && menuItem.Equals(showInExplorerFolderToolStripMenuItem)
                ? treeListViewFolders.SelectedObject
                : listViewFiles.SelectedObject) as FileSystemObject;

            if (file != null)
            {
               var disk = (Disk) objectListViewDisks.SelectedObject;
                // The entry's path, or an empty string when it has none, goes to
                // HelperMethods.OpenExplorer together with the disk selected in the disk list.
                HelperMethods.OpenExplorer(file.Path ?? "", disk);
            }
        }

        #endregion

        #region SearchFileFolder

        /// <summary>
        /// Opens a search limited to the selected entry, sharing the file list's small icons so
        /// that results show the same icons.
        /// </summary>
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

        /// <summary>
        /// Each of these view commands changes only how the file list draws its items; the objects,
        /// the filter and the sort stay the same.
        /// </summary>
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

        /// <summary>
        /// Checked before the edit is accepted. A blank value is rejected, a value unchanged after
        /// trimming writes nothing, and any other value is trimmed, set as the alias and written to
        /// the catalog.
        /// </summary>
        private void ListViewFilesCellEditFinishing(object sender, CellEditEventArgs e)
        {
            // An empty or blank edit is rejected outright, so an entry can never be renamed to nothing.
            if (string.IsNullOrWhiteSpace(e.NewValue.ToString()))
            {
                e.Cancel = true;
                return;
            }

            // The new value is compared after trimming, so changing only the surrounding spaces
            // writes nothing: " Docs " typed over "Docs" is cancelled.
            if (e.Value.ToString().Equals(e.NewValue.ToString().Trim()))
            {
                e.Cancel = true;
                return;
            }

            // UpdateFileSystemObject takes no arguments and writes the object as it stands, so the
            // new alias is set on the object first and the old one is kept for a rollback.
            var fileSystemObject = (FileSystemObject) e.RowObject;
            var alias = fileSystemObject.Alias;
            fileSystemObject.Alias = e.NewValue.ToString().Trim();

            // If the catalog update fails, the edit is cancelled and the old alias put back, so the
            // list and the entry keep the old text.
            if (!fileSystemObject.UpdateFileSystemObject())
            {
                fileSystemObject.Alias = alias;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Starts editing the first column of the selected row; ListViewFilesCellEditFinishing then
        /// checks and stores the result.
        /// </summary>
        private void RenameToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (listViewFiles.SelectedItem != null)
            {
                listViewFiles.StartCellEdit(listViewFiles.SelectedItem, 0);
            }
        }

        #endregion

        #region ListViewFiles Double Click

        /// <summary>
        /// Double-clicking a folder in the file list opens it in the tree; double-clicking a file
        /// does nothing.
        /// </summary>
        private void ListViewFilesDoubleClick(object sender, EventArgs e)
        {
            if (listViewFiles.SelectedObject != null)
            {
                var fsObj = (FileSystemObject) listViewFiles.SelectedObject;

                if (!fsObj.IsFolder) return;
                // The tree folder being shown is expanded first so that its child rows exist, then
                // the child is expanded and selected. Selecting it fires the tree's selection
                // handler, which refills this list with the child's contents.
                treeListViewFolders.Expand(treeListViewFolders.SelectedObject);
                treeListViewFolders.Expand(fsObj);
                treeListViewFolders.SelectObject(fsObj);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// With one entry selected, this opens its properties. With several, it opens the
        /// properties of the folder shown in the tree, or the disk's properties when that folder is
        /// the root.
        /// </summary>
        private void ToolStripMenuItemFilePropertiesClick(object sender, EventArgs e)
        {
            // Nothing selected means no dialog.
            if (listViewFiles.SelectedObject == null && listViewFiles.SelectedObjects.Count.Equals(0))
            {
                return;
            }

            var fsObj = (FileSystemObject) listViewFiles.SelectedObject;

            // With several entries selected, SelectedObject is not used; the tree's selected
            // folder is taken instead.
            if (listViewFiles.SelectedObjects.Count > 1)
            {
                fsObj = (FileSystemObject) treeListViewFolders.SelectedObject;

                // The tree's root has ID 0 and stands for the disk itself, so the disk properties
                // dialog opens in place of a folder dialog.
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
                            // After the disk dialog, both group trees are rebuilt from the catalog
                            // so their disk counts match again.
                            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
                            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
                        }
                    }

                    return;
                }
            }

            // Here fsObj is the single selected entry, or the tree folder when several entries are
            // selected.
            var properties = new PropertiesDialog(fsObj);

            if (properties.ShowDialog().Equals(DialogResult.OK))
            {
                // After OK, the rows are redrawn, and a folder's row in the tree is redrawn too,
                // so both places show the edited values.
                listViewFiles.RefreshSelectedObjects();
                if (fsObj != null && fsObj.IsFolder)
                {
                    treeListViewFolders.RefreshObject(fsObj);
                }
            }
        }

        #endregion

        #endregion

        #region File Preview

        /// <summary>
        /// Shows the stored preview of the selected entry. Both preview controls are cleared first,
        /// so an entry with no preview file, a missing file or another extension leaves the pane
        /// empty.
        /// </summary>
        private void listViewFiles_SelectionChanged(object sender, EventArgs e)
        {
            imageBoxPreview.Image = null;
            richTextBoxPreview.Text = null;

            if (listViewFiles.SelectedObject == null)
            {
                return;
            }

            var fileSystemObject = (FileSystemObject) listViewFiles.SelectedObject;

            if (string.IsNullOrEmpty(fileSystemObject.Preview) || !File.Exists(fileSystemObject.Preview))
            {
                return;
            }

            // Image and video extensions both show the stored preview as a picture, so for a video
            // the preview file holds a still image.
            if (Disk.Images.Contains(fileSystemObject.Extension) ||
                Disk.Videos.Contains(fileSystemObject.Extension))
            {
                // The text box is hidden so that the picture box is the one in view.
                richTextBoxPreview.Visible = false;

                try
                {
                    // All bytes are read first, so the preview file itself is closed while the
                    // picture is shown. The memory stream stays with the image, since GDI+ reads
                    // from it later.
                    var stream = new MemoryStream(File.ReadAllBytes(fileSystemObject.Preview));
                    imageBoxPreview.Image = Image.FromStream(stream);
                }
                catch (Exception)
                {
                }
            }
            else if (Disk.PlainTextFiles.Contains(fileSystemObject.Extension))
            {
                // Plain text extensions show the preview file's text in the text box, which is
                // made visible again.
                richTextBoxPreview.Visible = true;
                richTextBoxPreview.Text = HelperMethods.ReadFile(fileSystemObject.Preview);
            }
        }

        /// <summary>
        /// Opens a file manager window with the selected entry's preview file highlighted; any
        /// error from starting the process appears in a message box.
        /// </summary>
        private void previewInExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewFiles.SelectedObject == null)
            {
                return;
            }

            var fileSystemObject = (FileSystemObject) listViewFiles.SelectedObject;

            try
            {
                // The /select switch makes explorer.exe open the folder with the quoted file
                // selected; the quotes keep paths with spaces whole.
                Process.Start("explorer.exe", "/select,\"" + fileSystemObject.Preview + "\"");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A link clicked in the previewed text is handed to explorer.exe, which opens it with the
        /// program set for that kind of link.
        /// </summary>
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

        /// <summary>
        /// A root node, which has no parent, opens an unlimited search; any other node limits the
        /// search to its category.
        /// </summary>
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

        /// <summary>
        /// A TreeView does not select a node on right-click by itself. Selecting on every click
        /// makes the context menu commands act on the node that was clicked.
        /// </summary>
        private void TreeViewCategoriesNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewCategories.SelectedNode = e.Node;
        }

        /// <summary>
        /// Collects the node's group ID followed by the IDs of all its descendants, depth first. A
        /// group 3 with children 5 and 8, where 5 has child 9, gives [3, 5, 9, 8].
        /// </summary>
        private static List<long> GetGroupIDs(TreeNode treeNode)
        {
            var group = (Group) treeNode.Tag;
            var ids = new List<long> {group.ID};

            foreach (TreeNode childNode in treeNode.Nodes)
            {
                ids.AddRange(GetGroupIDs(childNode));
            }

            return ids;
        }

        /// <summary>
        /// Filters the disk list to disks filed under the selected category or any category below
        /// it; the "All" root removes the filter. When the selected disk falls outside the new
        /// filter, its tree, files and preview are cleared.
        /// </summary>
        private void TreeViewCategoriesAfterSelect(object sender, TreeViewEventArgs e)
        {
            var category = (Group) e.Node.Tag;

            // The empty-list message tells an empty catalog apart from a category that simply has
            // no disks.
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
            // ID 0 is the "All" root, so every disk passes and the views stay as they are.
            if (category.ID.Equals(0))
            {
                objectListViewDisks.ModelFilter = new ModelFilter(x => { return true; });
                return;
            }

            var ids = GetGroupIDs(e.Node).ToArray();
            // The selected disk will be filtered out, so its views are emptied here, and
            // _previousDiskID is set to 0 so that selecting it again later loads its tree.
            if (disk != null && !ids.Contains(disk.CategoryID))
            {
                _previousDiskID = 0;
                treeListViewFolders.SetObjects(null);
                listViewFiles.ClearObjects();
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
                imageBoxPreview.Image = null;
                richTextBoxPreview.Text = null;
            }

            // The filter keeps a disk whose CategoryID is in ids. With ids [3, 5, 9, 8], a disk in
            // category 9 stays, and a disk with CategoryID 0 is hidden.
            objectListViewDisks.ModelFilter = new ModelFilter(x =>
            {
                var listedDisk = (Disk) x;
                return ids.Any(id => id.Equals(listedDisk.CategoryID));
            });
            // An empty filtered list resets the remembered disk, so the next selection is treated
            // as a new disk, and leaves no disk for the toolbar buttons.
            if (objectListViewDisks.Items.Count.Equals(0))
            {
                _previousDiskID = 0;
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Edits the selected category in AddGroup and updates the node's text and tag in place.
        /// Nothing happens when no node is selected or when the selected node is the first root.
        /// </summary>
        private void PropertiesCategoryToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewCategories.SelectedNode == null)
            {
                return;
            }

            // Only the first root node is skipped; any other node, nested or not, can be edited.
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

            // The node text is the name followed by the disk count in parentheses, as in "Music
            // (12)".
            var count = Disk.GetDisksCategory(addCategory.Group.ID);
            treeViewCategories.SelectedNode.Text = $@"{addCategory.Group.Name} ({count})";
            treeViewCategories.SelectedNode.Tag = addCategory.Group;
            // The disk list is reloaded so its rows show the edited category.
            PopulateDisks();
        }

        /// <summary>
        /// Creates a category under the selected node. The parent's ID and GroupType go to
        /// AddGroup, so the new group belongs to the same tree.
        /// </summary>
        private void AddToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewCategories.SelectedNode == null)
            {
                return;
            }

            var parentGroup = (Group) treeViewCategories.SelectedNode.Tag;
            var addCategory = new AddGroup(parentGroup.ID, parentGroup.GroupType);

            if (!addCategory.ShowDialog().Equals(DialogResult.OK)) return;

            // A new group holds no disks yet, so its node shows a count of 0 without asking the
            // catalog.
            var node = new TreeNode($@"{addCategory.Group.Name} (0)") {Tag = addCategory.Group};
            treeViewCategories.SelectedNode.Nodes.Add(node);
            treeViewCategories.SelectedNode.Expand();
        }

        /// <summary>
        /// Removes the selected category through RemoveGroup; when that returns false, nothing
        /// changes. The first root cannot be removed.
        /// </summary>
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

            // After a removal, all three trees and the disk list are reloaded from the catalog,
            // and the folder tree, file list and remembered disk are reset.
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            GenerateContacts();
            PopulateDisks();
            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";
            objectListViewDisks.EmptyListMsg = "";
            _previousDiskID = 0;
            treeListViewFolders.SetObjects(null);
            listViewFiles.ClearObjects();
            objectListViewDisks.SetObjects(Disk.Disks);
            // The tree is left on its first root, the "All" node, in place of the removed node.
            treeViewCategories.SelectedNode = treeViewCategories.Nodes[0];
        }

        #endregion

        #region Location

        /// <summary>
        /// Mirrors the category search: the root opens an unlimited search, and any other node
        /// limits it to that location.
        /// </summary>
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

        /// <summary>
        /// Creates a location under the selected node, the same way as AddToolStripMenuItemClick
        /// does for categories.
        /// </summary>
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

        /// <summary>
        /// Removes the selected location with the same steps as the category removal, and then
        /// moves the selection to the first root of the location tree.
        /// </summary>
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
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            GenerateContacts();
            PopulateDisks();
            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";
            objectListViewDisks.EmptyListMsg = "";
            _previousDiskID = 0;
            treeListViewFolders.SetObjects(null);
            listViewFiles.ClearObjects();
            objectListViewDisks.SetObjects(Disk.Disks);
            treeViewLocations.SelectedNode = treeViewLocations.Nodes[0];
        }

        /// <summary>
        /// Mirrors TreeViewCategoriesAfterSelect but matches each disk's LocationID against the
        /// selected location and its descendants.
        /// </summary>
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

            var ids = GetGroupIDs(e.Node).ToArray();
            if (disk != null && !ids.Contains(disk.LocationID))
            {
                _previousDiskID = 0;
                treeListViewFolders.SetObjects(null);
                listViewFiles.ClearObjects();
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
                imageBoxPreview.Image = null;
                richTextBoxPreview.Text = null;
            }

            objectListViewDisks.ModelFilter = new ModelFilter(x =>
            {
                var listedDisk = (Disk) x;
                return ids.Any(id => id.Equals(listedDisk.LocationID));
            });
            // An empty filtered list leaves no disk for the toolbar buttons, and the remembered
            // disk is reset.
            if (objectListViewDisks.Items.Count.Equals(0))
            {
                _previousDiskID = 0;
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Edits the selected location through AddGroup, then updates the node text with the new
        /// name and count and reloads the disk list.
        /// </summary>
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

        /// <summary>
        /// The root opens an unlimited search. A contact passes its Contact tag together with a 16
        /// by 16 icon list holding the documents_email image.
        /// </summary>
        private void SearchContactToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeViewContacts.SelectedNode.Parent == null)
            {
                var search = new SearchDialog();
                search.ShowDialog();
            }
            else
            {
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

        /// <summary>
        /// Rebuilds the contact tree: a root showing the total number of disks, with one child per
        /// contact showing how many disks that contact has. The root's tag is a Contact with ID 0,
        /// which the other contact handlers read as "all contacts".
        /// </summary>
        private void GenerateContacts()
        {
            // Loads the contact icons into the tree before the nodes are built.
            HelperMethods.GetContactIcons(treeViewContacts);
            var contacts = Contact.GetContacts();

            treeViewContacts.Nodes.Clear();

            // Create the root node for the contact tree
            var root = new TreeNode($@"All Contacts ({Disk.GetTotalDisks()})") {Tag = new Contact {ID = 0}};

            foreach (var node in contacts.Select(contact =>
                new TreeNode($@"{contact.Name} ({Disk.GetDisksContact(contact.ID)})") {Tag = contact}))
            {
                root.Nodes.Add(node);
            }

            // Toggle expands the root while it is still collapsed, so the tree is shown open once
            // it is added.
            root.Toggle();
            treeViewContacts.Nodes.Add(root);
        }

        private void TreeViewContactsNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewContacts.SelectedNode = e.Node;
        }

        /// <summary>
        /// Filters the disk list to disks whose ContactID matches the selected contact; the root,
        /// with ID 0, removes the filter. When the selected disk is not linked to that contact, its
        /// views are cleared as in the group trees.
        /// </summary>
        private void TreeViewContactsAfterSelect(object sender, TreeViewEventArgs e)
        {
            var contact = (Contact) e.Node.Tag;
            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";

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
                        _previousDiskID = 0;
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
                    var listedDisk = (Disk) x;
                    return contact.ID.Equals(listedDisk.ContactID);
                });
            }
            else
            {
                objectListViewDisks.ModelFilter = new ModelFilter(x => { return true; });
            }

            // This check runs for both branches, so an empty list after either filter resets the
            // remembered disk and disables the disk buttons.
            if (objectListViewDisks.Items.Count.Equals(0))
            {
                _previousDiskID = 0;
                toolStripButtonProperties.Enabled = false;
                toolStripButtonRemove.Enabled = false;
            }
        }

        /// <summary>
        /// A new contact always goes under the root with a count of 0, and the root is expanded so
        /// the new node is visible.
        /// </summary>
        private void ToolStripMenuItemAddContactClick(object sender, EventArgs e)
        {
            var addContact = new AddContact();

            if (!addContact.ShowDialog().Equals(DialogResult.OK)) return;
            var node = new TreeNode($@"{addContact.Contact.Name} (0)") {Tag = addContact.Contact};
            treeViewContacts.Nodes[0].Nodes.Add(node);
            treeViewContacts.Nodes[0].Expand();
        }

        /// <summary>
        /// Asks for confirmation, then removes the contact through RemoveContact. Only when that
        /// succeeds is its node removed and the disk list reloaded.
        /// </summary>
        private void ToolStripMenuItemRemoveContactClick(object sender, EventArgs e)
        {
            if (treeViewContacts.SelectedNode == null)
            {
                return;
            }

            // The first root node, "All Contacts", cannot be removed.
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

        /// <summary>
        /// Edits the selected contact, then rebuilds the whole contact tree and reloads the disks
        /// so that names and counts agree.
        /// </summary>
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
            GenerateContacts();
            PopulateDisks();
            treeViewContacts.Nodes[0].Expand();
        }

        #endregion

        #region File

        /// <summary>
        /// Creates a new catalog at a name chosen in the save dialog, starting in the same default
        /// folder that Load uses.
        /// </summary>
        private void NewToolStripMenuItemClick(object sender, EventArgs e)
        {
            var initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            saveFileDialog.InitialDirectory = initialDirectory + "\\" + Application.CompanyName +
                                              "\\" + Application.ProductName;
            if (!saveFileDialog.ShowDialog().Equals(DialogResult.OK)) return;

            // A file already at the chosen name is deleted first so that CreateApplicationDB
            // starts from nothing; a failed delete is shown in a message box.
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

            // The new catalog is then created at the chosen name and opened like any other.
            HelperMethods.CreateApplicationDB(saveFileDialog.FileName);
            ClearControls(saveFileDialog.FileName);
        }

        /// <summary>
        /// Asks for confirmation, then empties the catalog on a worker thread while the progress
        /// dialog blocks the window.
        /// </summary>
        private void ClearDatabaseToolStripMenuItemClick(object sender, EventArgs e)
        {
            var result = MessageBox.Show(Resources.clearing_data_from_database,
                Resources.Clear_database,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (!result.Equals(DialogResult.Yes)) return;

            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += BackgroundWorkerClearDBDoWork;

            backgroundWorker.RunWorkerCompleted += BackgroundWorkerClearDBRunWorkerCompleted;

            // The worker starts before the dialog, because ShowDialog does not return until the
            // dialog is closed.
            backgroundWorker.RunWorkerAsync();
            // While the modal dialog is open, its message loop keeps running on this thread, so
            // RunWorkerCompleted arrives here, reloads the views and closes the dialog.
            _progressReporter = new ProgressReporter(@"Clearing Database Please Wait ...");
            _progressReporter.ShowDialog();
        }

        private void BackgroundWorkerClearDBRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Without a path, ClearControls reloads every view from the same catalog, now empty.
            ClearControls();
            _progressReporter.Close();
        }

        /// <summary>
        /// Runs on the worker thread: clears the catalog, then deletes the previews folder and
        /// everything in it.
        /// </summary>
        private static void BackgroundWorkerClearDBDoWork(object sender, DoWorkEventArgs e)
        {
            var db = new SQLiteDatabase(false);

            db.ClearDB();

            try
            {
                // The true argument deletes the folder together with all its files and subfolders.
                Directory.Delete(SQLiteDatabase.PreviewsDirectory, true);
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to remove preview directory. Please remove it manually.", "Error!",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens an existing catalog chosen in the dialog, starting in the same default folder as
        /// New.
        /// </summary>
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

        /// <summary>
        /// With a path, switches to that catalog: connection, window title, recent files and
        /// previews folder. With or without one, it then upgrades the catalog, empties the views
        /// and cached lists, and rebuilds the trees and the disk list.
        /// </summary>
        private void ClearControls(string path = null)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // The connection is switched before anything below reads the catalog.
                SQLiteDatabase.DBConnection = "data source=" + path;
                // Saved with the same prefix that Load strips, so the next start opens this
                // catalog.
                Settings.Default.ConnectionString = @"data source=" + path;
                Text = $@"Easy Disk Catalog Maker - {path}";
                _currentPath = path;

                // Adding the current file to the recent files list.
                if (Settings.Default.RecentFiles != null)
                {
                    // A copy as a List gives Contains on plain strings; removing an existing entry
                    // and adding it again below moves it to the newest end.
                    var list = Settings.Default.RecentFiles.Cast<string>().ToList();
                    if (list.Contains(path))
                    {
                        Settings.Default.RecentFiles.Remove(path);
                    }

                    // At most 10 recent files are kept. At 10, the oldest entry at index 0 is
                    // dropped before the new one is added, so the count stays at 10. A reopened
                    // file was already removed above, leaving 9, so nothing else is dropped.
                    var filesToKeep = 10;
                    if (Settings.Default.RecentFiles.Count == filesToKeep)
                    {
                        Settings.Default.RecentFiles.RemoveAt(0);
                    }
                }
                else
                {
                    // The first recorded file creates the collection.
                    Settings.Default.RecentFiles = new StringCollection();
                }

                // The newest entry always goes last, and GenerateRecentFilesList lists it first.
                Settings.Default.RecentFiles.Add(path);
                Settings.Default.Save();
                GenerateRecentFilesList();

                // Previews live in a folder beside the catalog, named after it:
                // "D:\Cat\Home.edcdb" uses "D:\Cat\Home Previews".
                var previewDir = Path.Combine(Path.GetDirectoryName(path),
                    Path.GetFileNameWithoutExtension(path) + " Previews");
                if (!Directory.Exists(previewDir))
                {
                    Directory.CreateDirectory(previewDir);
                }

                SQLiteDatabase.PreviewsDirectory = previewDir;
            }

            // UpgradeDB runs on every call, including the reloads without a path after a clear or
            // a disk removal.
            HelperMethods.UpgradeDB();
            _previousDiskID = 0;

            treeListViewFolders.SetObjects(null);
            listViewFiles.ClearObjects();
            imageBoxPreview.Image = null;
            richTextBoxPreview.Text = null;
            // The cached disks and groups are dropped so that the rebuilds below read them from
            // the catalog again.
            Disk.Disks = null;
            Group.Categories = null;
            Group.Locations = null;
            // The disk list's empty message is set back to the general one that a group or contact
            // filter had replaced.
            objectListViewDisks.EmptyListMsg = Resources.No_disks_in_the_database;
            treeListViewFolders.EmptyListMsg = "";
            listViewFiles.EmptyListMsg = "";
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
            GenerateContacts();
            PopulateDisks();
        }

        /// <summary>
        /// Compacts the catalog on a worker thread behind the progress dialog, following the same
        /// steps as the clear but without reloading the views.
        /// </summary>
        private void CompactDatabaseToolStripMenuItemClick(object sender, EventArgs e)
        {
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += BackgroundWorkerCompactDBDoWork;

            backgroundWorker.RunWorkerCompleted += BackgroundWorkerCompactDBRunWorkerCompleted;

            backgroundWorker.RunWorkerAsync();
            _progressReporter = new ProgressReporter(@"Compactng Database Please Wait ...");
            _progressReporter.ShowDialog();
        }

        /// <summary>
        /// Only the progress dialog is closed, since compacting leaves the data unchanged.
        /// </summary>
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

        #region Scan

        /// <summary>
        /// Scans the drive or folder through the scan dialog, then refreshes the disks and the
        /// category, location and contact counts and selects the disk. True when a disk was written.
        /// </summary>
        private bool ScanDisk(string path)
        {
            // With a free license no scan runs, and the result is false.
            if (HelperMethods.IsFreeLicense())
            {
                return false;
            }

            ScanDialog scanDialog;
            // An exception from the scan dialog's constructor is shown in a message box and counts
            // as no scan.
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
                // A dialog closed with anything but OK means nothing was written, so no view is
                // reloaded.
                if (scanDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }

                // The disks are reloaded first, so the scanned disk is in Disk.Disks when Find
                // looks for it by ID below.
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

        /// <summary>
        /// Scans a folder picked in the folder browser, owned by this window.
        /// </summary>
        private void ToolStripButtonScanDiskClick(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                ScanDisk(folderBrowserDialog.SelectedPath);
            }
        }

        /// <summary>
        /// Scans the drive chosen in the toolbar box, or, when the sender is the disk menu's
        /// Update, the selected disk again.
        /// </summary>
        private void ScanInsertedDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The disk menu's Update rescans the selected disk from where it was scanned.
            if (sender == updateToolStripMenuItem)
            {
                // The selected disk's DriveLetter is scanned again; with no disk selected, nothing
                // happens.
                if (objectListViewDisks.SelectedObject is Disk disk) ScanDisk(disk.DriveLetter);
            }
            else if (toolStripComboBoxDrives.SelectedItem is ComboBoxItem item)
            {
                ScanDisk(item.Drive.Name);
            }
        }

        /// <summary>
        /// The whole loop sits in its condition. Each pass needs a selected drive, a successful
        /// scan and a Yes to the question, and evaluation stops at the first false part. A
        /// cancelled scan therefore ends the loop without asking, and a No ends it after the scan.
        /// </summary>
        private void ScanRepeatedlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            while (toolStripComboBoxDrives.SelectedItem is ComboBoxItem item && ScanDisk(item.Drive.Name) &&
                   MessageBox.Show(Resources.FormMain_FormMainLoad_Scan_Inserted_Disk, toolStripButtonScanDisk.Text,
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
            }
        }

        /// <summary>
        /// Only file drops show the copy cursor; any other kind of data is refused.
        /// </summary>
        private void ObjectListViewDisksDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void ObjectListViewDisksDragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped path that is an existing folder is scanned; dropped files are
            // skipped, and no folder means no scan.
            var folder = (e.Data.GetData(DataFormats.FileDrop) as string[])?.FirstOrDefault(Directory.Exists);
            if (folder != null)
            {
                ScanDisk(folder);
            }
        }

        #endregion

        #region Browse

        /// <summary>
        /// Folder and file icons, and natural-order sorting of the disk and file lists by the clicked column.
        /// </summary>
        private void InitializeBrowse()
        {
            // Folder icons for the tree and the shared icon lists of FileSystemObject for the file
            // list.
            HelperMethods.GetFolderIcons(treeListViewFolders);
            listViewFiles.SmallImageList = FileSystemObject.SmallImageList;
            listViewFiles.LargeImageList = FileSystemObject.LargeImageList;
            // Each column click builds a new ListViewComparer for that column and sort order;
            // assigning it to ListViewItemSorter makes the list sort again.
            objectListViewDisks.CustomSorter = (column, order) => objectListViewDisks.ListViewItemSorter = new ListViewComparer(column, order);
            listViewFiles.CustomSorter = (column, order) => listViewFiles.ListViewItemSorter = new ListViewComparer(column, order);
        }

        /// <summary>
        /// Enables the disk buttons for any selected disk and loads a folder tree only when the
        /// disk differs from the one shown.
        /// </summary>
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
            // Set, expanded, then selected. Selecting fires
            // TreeListViewFoldersSelectedIndexChanged, which lists the root's children in the file
            // list, so the children must already be loaded.
            treeListViewFolders.SetObjects(new[] {root});
            treeListViewFolders.Expand(root);
            treeListViewFolders.SelectObject(root);
        }

        /// <summary>
        /// Renames a disk from the list cell. A trimmed value that is empty or unchanged is
        /// cancelled; otherwise the name is written to the Disks table, and the row and the tree
        /// root take it.
        /// </summary>
        private void ObjectListViewDisksCellEditFinishing(object sender, CellEditEventArgs e)
        {
            var name = e.NewValue.ToString().Trim();
            if (name.Equals("") || name.Equals(e.Value.ToString()))
            {
                e.Cancel = true;
                return;
            }

            var disk = (Disk) e.RowObject;
            // The stored name goes through SecurityElement.Escape, so "A & B" is written as "A
            // &amp; B". Zero changed rows counts as failure and cancels the edit.
            if (new SQLiteDatabase(false).ExecuteNonQuery("UPDATE Disks SET Name = @name WHERE id = @id",
                    new Dictionary<string, object> {{"@name", SecurityElement.Escape(name)}, {"@id", disk.ID}}).Equals(0))
            {
                e.Cancel = true;
                return;
            }

            // The cell takes the trimmed name, so surrounding spaces typed in the editor are not
            // shown.
            e.NewValue = name;
            disk.Name = name;
            RefreshDiskRoot(disk);
        }

        /// <summary>
        /// Shows a disk's new name on the root of the folder tree when that disk is the one shown.
        /// </summary>
        private void RefreshDiskRoot(Disk disk)
        {
            // The tree's first object is the root; it is checked against the disk because the tree
            // may show another disk or be empty.
            var root = treeListViewFolders.Objects.Cast<FileSystemObject>().FirstOrDefault();
            if (root == null || !root.DiskID.Equals(disk.ID)) return;
            // Name and alias both take the disk's name, since the root shows one or the other.
            root.Alias = root.Name = disk.Name;
            treeListViewFolders.RefreshObject(root);
        }

        /// <summary>
        /// Fills the file list for the selected tree folder: its subfolders first, then its files.
        /// Up is enabled everywhere except at the root.
        /// </summary>
        private void TreeListViewFoldersSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(treeListViewFolders.SelectedObject is FileSystemObject folder))
            {
                return;
            }

            // ID 0 is the disk root, which has nothing above it.
            toolStripButtonUp.Enabled = !folder.ID.Equals(0);
            // The subfolders listed are the tree's own objects, so opening one from the list finds it in the tree.
            var objects = treeListViewFolders.GetChildren(folder).Cast<object>().ToList();
            // GetFiles reads the folder's files on each selection and fills SubFiles, which is
            // read right after.
            folder.GetFiles();
            objects.AddRange(folder.SubFiles);
            listViewFiles.SetObjects(objects);
        }

        /// <summary>
        /// Double-clicking a tree row opens or closes it.
        /// </summary>
        private void TreeListViewFoldersMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (treeListViewFolders.SelectedObject != null)
            {
                treeListViewFolders.ToggleExpansion(treeListViewFolders.SelectedObject);
            }
        }

        /// <summary>
        /// Checks a folder rename in the tree. A blank name is cancelled, and an unchanged name is
        /// accepted without a write. Otherwise the alias is set, the cell takes the trimmed text,
        /// and the edit is cancelled if the catalog update fails.
        /// </summary>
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
                // The header counts the group's entries, as in "None [4 items]".
                group.Header = $"None [{group.Contents.Count} items]";
            }
        }

        /// <summary>
        /// Moves the tree to the parent of the selected folder, which refills the file list; the
        /// root has no parent, so nothing happens there.
        /// </summary>
        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            var parent = treeListViewFolders.GetParent(treeListViewFolders.SelectedObject);
            if (parent != null)
            {
                treeListViewFolders.SelectObject(parent);
            }
        }

        /// <summary>
        /// Shows only entries whose alias contains the typed text, ignoring case, so "doc" matches
        /// "MyDocs". An empty box removes the filter.
        /// </summary>
        private void ToolStripFilterTextBoxFiles_TextChanged(object sender, EventArgs e)
        {
            var text = toolStripFilterTextBoxFiles.Text;
            listViewFiles.ModelFilter = text.Equals("")
                ? null
                : new ModelFilter(x => ((FileSystemObject) x).Alias.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        #endregion

        #region Disk and Folder Menus

        /// <summary>
        /// Starts editing the name cell of the selected disk, found by the column's index;
        /// ObjectListViewDisksCellEditFinishing checks and stores the result.
        /// </summary>
        private void RenameDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (objectListViewDisks.SelectedItem != null)
            {
                objectListViewDisks.StartCellEdit(objectListViewDisks.SelectedItem, olvColumnDiskName.Index);
            }
        }

        /// <summary>
        /// Asks once for all selected disks, with the wording chosen by whether one disk or several
        /// are selected, and removes them only on Yes.
        /// </summary>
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
            // Every RemoveDisk gets the same database object, so all the deletes go into the
            // transaction that is committed after the loop.
            var sqLiteDatabase = new SQLiteDatabase(true);
            foreach (var disk in disks)
            {
                disk.RemoveDisk(sqLiteDatabase);
            }

            sqLiteDatabase.CommitTransaction();
            // Without a path, ClearControls reloads every view, which also drops a removed disk's
            // tree if it was on screen.
            ClearControls();
        }

        /// <summary>
        /// Opens the disk properties dialog. On OK the disk row, the tree root and both group trees
        /// are refreshed; on cancel the using block still disposes the dialog.
        /// </summary>
        private void PropertiesDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (!(objectListViewDisks.SelectedObject is Disk disk)) return;
            using (var diskProperties = new DiskProperties(disk))
            {
                if (!diskProperties.ShowDialog().Equals(DialogResult.OK)) return;
            }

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

        /// <summary>
        /// Opens folder properties for the selected tree folder, or disk properties for the root.
        /// </summary>
        private void PropertiesToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (!(treeListViewFolders.SelectedObject is FileSystemObject folder)) return;

            // The root is the disk itself.
            if (folder.ID.Equals(0))
            {
                PropertiesDiskToolStripMenuItemClick(sender, e);
            }
            else
            {
                using (var propertiesDialog = new PropertiesDialog(folder))
                {
                    if (propertiesDialog.ShowDialog().Equals(DialogResult.OK)) treeListViewFolders.RefreshObject(folder);
                }
            }
        }

        /// <summary>
        /// Commands for one disk need exactly one selected disk; Remove works for any number above
        /// zero.
        /// </summary>
        private void ContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            var count = objectListViewDisks.SelectedObjects.Count;
            renameDiskToolStripMenuItem.Enabled = count.Equals(1);
            loanToolStripMenuItem.Enabled = count.Equals(1);
            propertiesDiskToolStripMenuItem.Enabled = count.Equals(1);
            searchDiskToolStripMenuItem.Enabled = count.Equals(1);
            updateToolStripMenuItem.Enabled = count.Equals(1);
            removeToolStripMenuItem.Enabled = count > 0;
            exportToolStripMenuItem.Enabled = count.Equals(1);
        }

        /// <summary>
        /// Every folder command needs a selected folder.
        /// </summary>
        private void ContextMenuStripFoldersOpening(object sender, CancelEventArgs e)
        {
            var folder = treeListViewFolders.SelectedObject as FileSystemObject;
            showInExplorerFolderToolStripMenuItem.Enabled = folder != null;
            propertiesToolStripMenuItem.Enabled = folder != null;
            searchFolderToolStripMenuItem.Enabled = folder != null;
            // The root is renamed as the disk.
            renameFolderToolStripMenuItem.Enabled = folder != null && !folder.ID.Equals(0);
        }

        /// <summary>
        /// Each single-entry command needs exactly one selected entry, and Preview in Explorer also
        /// needs a stored preview path.
        /// </summary>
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

        #endregion

        #region Drag and Drop

        /// <summary>
        /// The selected disks travel as a Disk[]; the group trees test for that type to accept the
        /// drop and to read it.
        /// </summary>
        private void ObjectListViewDisksItemDrag(object sender, ItemDragEventArgs e)
        {
            objectListViewDisks.DoDragDrop(objectListViewDisks.SelectedObjects.Cast<Disk>().ToArray(), DragDropEffects.Move);
        }

        private void TreeViewCategoriesItemDrag(object sender, ItemDragEventArgs e)
        {
            // The "All" root stays where it is.
            if (((TreeNode) e.Item).Parent != null) treeViewCategories.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Accepts dragged disks or a dragged tree node; whether the node comes from the same tree
        /// is checked only in DropOnGroup.
        /// </summary>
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
            // The location tree accepts the same kinds of data as the category tree.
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
            // The drop point comes in screen coordinates and is turned into tree coordinates; a
            // drop on empty space changes nothing.
            var target = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
            if (target == null) return;
            var group = (Group) target.Tag;
            // The target group's type decides whether the category or the location column and
            // table are written.
            var isCategory = group.GroupType.Equals(Group.GroupBy.Category);

            if (e.Data.GetData(typeof(Disk[])) is Disk[] disks)
            {
                var sqLiteDatabase = new SQLiteDatabase(true);
                foreach (var disk in disks)
                {
                    // Only the column name is built into the command text, picked from two fixed
                    // names; the group and disk IDs go as parameters. Dropping on the "All" root
                    // writes 0.
                    sqLiteDatabase.ExecuteNonQuery($"UPDATE Disks SET {(isCategory ? "CategoryID" : "LocationID")} = @group WHERE id = @id",
                        new Dictionary<string, object> {{"@group", group.ID}, {"@id", disk.ID}});
                }

                sqLiteDatabase.CommitTransaction();
            }
            else if (e.Data.GetData(typeof(TreeNode)) is TreeNode node && node.TreeView == treeView)
            {
                // Walks up from the target to the root. Dropping a group on its child meets the
                // group on the way up, and dropping it on itself matches at once, so both return
                // without changes.
                for (var parent = target; parent != null; parent = parent.Parent)
                {
                    if (parent == node) return;
                }

                // The dragged group takes the target's ID as its ParentID, so dropping on the root
                // makes it a top-level group.
                new SQLiteDatabase(false).ExecuteNonQuery($"UPDATE {(isCategory ? "Categories" : "Locations")} SET ParentID = @parent WHERE id = @id",
                    new Dictionary<string, object> {{"@parent", group.ID}, {"@id", ((Group) node.Tag).ID}});
                // The groups are reloaded, so paths of the moved group and its descendants follow.
                if (isCategory) Group.Categories = null;
                else Group.Locations = null;
            }
            else return;

            // The tree is rebuilt with the same group selected, so counts and the filter follow.
            var selectedID = ((Group) treeView.SelectedNode?.Tag)?.ID ?? 0;
            // Only the tree of the dropped group is rebuilt, with the previous selection kept by
            // ID; no selection gives 0, the "All" root.
            if (isCategory) HelperMethods.GenerateCategories(treeView, selectedID, false, true);
            else HelperMethods.GenerateLocations(treeView, selectedID, false, true);
            // The disks are reloaded so their group columns and the filter follow the new filing.
            PopulateDisks();
        }

        #endregion

        #region Loan and Export

        /// <summary>
        /// Opens the loan dialog for the selected disk; on OK the disks and the contact tree are
        /// reloaded so their columns and counts agree.
        /// </summary>
        private void LoanToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (!(objectListViewDisks.SelectedObject is Disk disk)) return;
            using (var loanDialog = new LoanDialog(disk))
            {
                if (!loanDialog.ShowDialog().Equals(DialogResult.OK)) return;
            }

            PopulateDisks();
            GenerateContacts();
        }

        /// <summary>
        /// Saves the selected disk's tree as CSV, with the disk's name as the suggested file name.
        /// </summary>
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
            // A blank object with only the disk ID set serves as the root; GetStructure loads the
            // disk's whole tree into it from the catalog.
            var root = new FileSystemObject {DiskID = disk.ID};
            root.GetStructure();
            var records = new List<object>();
            // Export appends the records to the list passed by reference.
            root.Export(ref records);
            // CsvHelper writes no anonymous types, so each record goes as its properties by name.
            using (var csv = CsvWriter.ToFile(path))
            {
                csv.WriteRecords(records.Select(record =>
                    record.GetType().GetProperties().ToDictionary(property => property.Name, property => property.GetValue(record))));
            }
        }

        #endregion

        #region Context Menus

        // The menu is for the node under the mouse, which becomes the selected node; the roots
        // can't be removed or edited.
        private static TreeNode MenuNode(TreeView treeView)
        {
            // When the cursor is over no node, the selected node is used instead.
            return treeView.GetNodeAt(treeView.PointToClient(Cursor.Position)) ?? treeView.SelectedNode;
        }

        private void ContextMenuStripCategoriesOpening(object sender, CancelEventArgs e)
        {
            var node = MenuNode(treeViewCategories);
            // Add and Search need any node; Remove and Properties need a node with a parent, which
            // leaves out the root.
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
            // Contacts have no Add here; Search needs a node, and Remove and Properties need a
            // node other than the root.
            searchContactToolStripMenuItem.Enabled = node != null;
            toolStripMenuItemRemoveContact.Enabled = toolStripMenuItemPropertiesContact.Enabled = node?.Parent != null;
        }

        #endregion

        #region Search

        /// <summary>
        /// A search with no limit, over the whole catalog.
        /// </summary>
        private void ToolStripButtonSearchClick(object sender, EventArgs e)
        {
            using (var search = new SearchDialog())
            {
                search.ShowDialog();
            }
        }

        /// <summary>
        /// A search limited to the selected disk, using the file list's small icons for the
        /// results.
        /// </summary>
        private void SearchDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (objectListViewDisks.SelectedObject != null)
            {
                using (var search = new SearchDialog(objectListViewDisks.SelectedObject, FileSystemObject.SmallImageList))
                {
                    search.ShowDialog();
                }
            }
        }

        /// <summary>
        /// A search limited to the selected tree folder.
        /// </summary>
        private void SearchFolderToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeListViewFolders.SelectedObject != null)
            {
                using (var search = new SearchDialog(treeListViewFolders.SelectedObject, FileSystemObject.SmallImageList))
                {
                    search.ShowDialog();
                }
            }
        }

        #endregion

        #region Tools

        private void OptionsToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Dialogs are disposed here: under Mono a form left to the finalizer can crash the program.
            using (var optionsDialog = new OptionsDialog())
            {
                if (optionsDialog.ShowDialog() == DialogResult.OK)
                {
                    ApplyOptions();
                }
            }
        }

        /// <summary>
        /// Reapplies what the options dialog may have changed: the three trees, the folder icons
        /// and the list fonts.
        /// </summary>
        private void ApplyOptions()
        {
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
            GenerateContacts();
            HelperMethods.GetFolderIcons(treeListViewFolders);
            objectListViewDisks.Font = Settings.Default.Font;
            treeListViewFolders.Font = Settings.Default.Font;
            listViewFiles.Font = Settings.Default.Font;
        }

        /// <summary>
        /// Opens the statistics window and disposes it once it is closed.
        /// </summary>
        private void StatisticsToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (var statistics = new Statistics())
            {
                statistics.ShowDialog();
            }
        }

        #endregion

        #region Help

        /// <summary>
        /// The help page, the website and the support mail address all open through OpenPage.
        /// </summary>
        private void HelpToolStripMenuItemClick(object sender, EventArgs e)
        {
            OpenPage("http://vendor.example/help/easy-disk-catalog-maker");
        }

        private void WebsiteToolStripMenuItemClick(object sender, EventArgs e)
        {
            OpenPage("http://vendor.example/");
        }

        private void SupportToolStripMenuItemClick(object sender, EventArgs e)
        {
            OpenPage("mailto:support@vendor.example");
        }

        /// <summary>
        /// explorer.exe hands the address to the shell, which opens the program registered for it;
        /// any error appears in a message box.
        /// </summary>
        private static void OpenPage(string url)
        {
            try
            {
                Process.Start("explorer.exe", url);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AboutToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Product name, version and company come from the assembly through Application.
            MessageBox.Show($"{Application.ProductName}\nVersion {Application.ProductVersion}\n{Application.CompanyName}",
                "About " + Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void OrderOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelperMethods.OrderOnline();
        }

        private void RegistrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var registrationDialog = new RegistrationDialog())
            {
                registrationDialog.ShowDialog();
            }
        }

        /// <summary>
        /// The menu item's current check state is saved as is; the update notifications setting is
        /// read elsewhere.
        /// </summary>
        private void ShowUpdateNotificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.ShowUpdateNotifications = showUpdateNotificationsToolStripMenuItem.Checked;
            Settings.Default.Save();
        }

        #endregion

        #region Print

        /// <summary>
        /// Prints the disk list through a preview dialog, in landscape.
        /// </summary>
        private void ToolStripButtonPrintClick(object sender, EventArgs e)
        {
            var printDocument = new PrintDocument { DocumentName = Text };
            printDocument.DefaultPageSettings.Landscape = true;
            // Printing from the preview runs the document again, and BeginPrint sets _printRow
            // back to 0 so that every run starts at the first disk.
            printDocument.BeginPrint += (o, args) => _printRow = 0;
            printDocument.PrintPage += PrintDisksPage;
            using (var printPreviewDialog = new PrintPreviewDialog { Document = printDocument, Width = 1000, Height = 750 })
            {
                printPreviewDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Draws the disk list's visible columns, in display order and scaled to the page width,
        /// and as many of its rows as fit; the rest go to the next page.
        /// </summary>
        private void PrintDisksPage(object sender, PrintPageEventArgs e)
        {
            // Columns are drawn in display order, so the page follows any reordering of the
            // columns on screen.
            var columns = objectListViewDisks.Columns.Cast<ColumnHeader>().OrderBy(column => column.DisplayIndex).ToList();
            // Scales the column widths to fit the margins: a 1000-unit margin width over columns
            // totalling 1250 gives 0.8, so a 200-wide column prints 160 wide. Math.Max keeps a
            // zero width total from dividing by zero.
            var scale = (float) e.MarginBounds.Width / Math.Max(1, columns.Sum(column => column.Width));
            var font = objectListViewDisks.Font;
            // Each row is the font's height on this page plus 4 units of spacing.
            var height = font.GetHeight(e.Graphics) + 4;
            // Text stays on one line, and text too long for its cell ends in an ellipsis.
            var format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter };
            float y = e.MarginBounds.Top;

            void DrawRow(Func<ColumnHeader, string> text, Font rowFont)
            {
                float x = e.MarginBounds.Left;
                foreach (var column in columns)
                {
                    // Each cell is drawn 4 units narrower than its column, which leaves a gap
                    // before the next one.
                    e.Graphics.DrawString(text(column), rowFont, Brushes.Black, new RectangleF(x, y, column.Width * scale - 4, height), format);
                    x += column.Width * scale;
                }

                y += height;
            }

            using (var bold = new Font(font, FontStyle.Bold))
            {
                // The header row repeats on every page in bold; the bold font is disposed once the
                // header is drawn.
                DrawRow(column => column.Text, bold);
            }

            e.Graphics.DrawLine(Pens.Black, e.MarginBounds.Left, y, e.MarginBounds.Right, y);
            // _printRow carries over between pages, so each page starts where the last one
            // stopped. With 70 disks and room for 30 rows, the pages hold 30, 30 and 10.
            while (_printRow < objectListViewDisks.Items.Count && y + height <= e.MarginBounds.Bottom)
            {
                var item = objectListViewDisks.Items[_printRow++];
                // Sub-items are read by the column's own index, not its display index, so each
                // text lands in its column; a row with fewer sub-items prints empty cells.
                DrawRow(column => column.Index < item.SubItems.Count ? item.SubItems[column.Index].Text : "", font);
            }

            // Another page is asked for while rows remain, and the event runs again for it.
            e.HasMorePages = _printRow < objectListViewDisks.Items.Count;
        }

        #endregion

        #region Tray

        /// <summary>
        /// Opens the tray of the drive chosen in the toolbar and warns when that fails.
        /// </summary>
        private void ToolStripButtonEjectTrayClick(object sender, EventArgs e)
        {
            if (!MoveTray(true))
            {
                MessageBox.Show("The tray could not be opened.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Closes the tray of the drive chosen in the toolbar and warns when that fails.
        /// </summary>
        private void ToolStripButtonCloseTrayClick(object sender, EventArgs e)
        {
            if (!MoveTray(false))
            {
                MessageBox.Show("The tray could not be closed.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens or closes the tray of the drive chosen in the toolbar through the multimedia API;
        /// false when the drive or the API fails (winmm.dll is missing outside Windows).
        /// </summary>
        private bool MoveTray(bool open)
        {
            try
            {
                // The drive letter is the first character of the drive name, so "D:\" gives "D".
                // With no drive selected, the cast throws and the method returns false.
                var letter = ((ComboBoxItem) toolStripComboBoxDrives.SelectedItem).Drive.Name.Substring(0, 1);
                // mciSendString returns 0 on success. The drive is opened as a cdaudio device
                // under the alias "drive", which the later commands use.
                var result = NativeMethods.mciSendString($"open {letter}: type cdaudio alias drive", null, 0, IntPtr.Zero);
                if (result == 0)
                {
                    // The wait flag makes the call return only after the door has finished moving.
                    result = NativeMethods.mciSendString(open ? "set drive door open wait" : "set drive door closed wait", null, 0, IntPtr.Zero);
                    // The alias is closed whenever it was opened, and its result does not replace
                    // that of the door command.
                    NativeMethods.mciSendString("close drive", null, 0, IntPtr.Zero);
                }

                return result == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
