using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        private static ProgressReporter _progressReporter;
        private long _previousDiskID;
        private string _currentPath;

        // Each pane menu item with the pane it shows or hides.
        private readonly Dictionary<ToolStripMenuItem, Control> _panes = new Dictionary<ToolStripMenuItem, Control>();
        private Panel _leftPanes;

        public FormMain()
        {
            InitializeComponent();
        }

        #region Start

        private void FormMainLoad(object sender, EventArgs e)
        {
            FileSystemObject.SynchronizationContext = SynchronizationContext.Current;
            InitializeDocks();

            objectListViewDisks.Font = Settings.Default.Font;
            treeListViewFolders.Font = Settings.Default.Font;
            listViewFiles.Font = Settings.Default.Font;

            var numberFormatInfo = (NumberFormatInfo) CultureInfo.InvariantCulture.NumberFormat.Clone();
            numberFormatInfo.NumberDecimalDigits = 0;
            olvColumnFiles.AspectGetter = rowObject => ((Disk) rowObject).TotalFiles.ToString("n", numberFormatInfo);
            olvColumnFolders.AspectGetter = rowObject => ((Disk) rowObject).TotalFolders.ToString("n", numberFormatInfo);
            olvColumnDiskSize.AspectToStringConverter = HelperMethods.GetSize;
            olvColumnCapacity.AspectToStringConverter = HelperMethods.GetSize;
            olvColumnFreeSpace.AspectToStringConverter = HelperMethods.GetSize;
            // ID 0 means no category or location and shows as empty text.
            olvColumnCategory.AspectToStringConverter = value => (long) value == 0 ? "" : Group.Categories[(long) value].Path;
            olvColumnLocation.AspectToStringConverter = value => (long) value == 0 ? "" : Group.Locations[(long) value].Path;
            olvColumnScanDate.GroupKeyGetter = rowObject =>
            {
                var disk = (Disk) rowObject;
                return new DateTime(disk.ScanDate.Year, disk.ScanDate.Month, 1);
            };
            olvColumnScanDate.GroupKeyToTitleConverter = key => ((DateTime) key).ToLongDateString();

            // Folders load their children from the catalog as they are expanded.
            treeListViewFolders.CanExpandGetter = x => ((FileSystemObject) x).TotalFolders > 0;
            treeListViewFolders.ChildrenGetter = x =>
            {
                var folder = (FileSystemObject) x;
                folder.GetChildFolders();
                return folder.SubFolders;
            };
            olvColumnSize.AspectToStringConverter = HelperMethods.GetSize;
            InitializeBrowse();

            foreach (var drive in DriveInfo.GetDrives())
            {
                toolStripComboBoxDrives.Items.Add(new ComboBoxItem {Drive = drive});
            }

            if (toolStripComboBoxDrives.Items.Count > 0)
            {
                toolStripComboBoxDrives.SelectedIndex = 0;
            }

            showUpdateNotificationsToolStripMenuItem.Checked = Settings.Default.ShowUpdateNotifications;
            GenerateRecentFilesList();

            var path = (Settings.Default.ConnectionString ?? "").Replace("data source=", "");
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
                Directory.CreateDirectory(directory);
                path = Path.Combine(directory, Application.ProductName + ".edcdb");
                HelperMethods.CreateApplicationDB(path);
            }

            ClearControls(path);
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            // The first disk is shown at start, so the explorer is not empty.
            if (objectListViewDisks.Items.Count > 0)
            {
                objectListViewDisks.Items[0].Selected = true;
            }

            objectListViewDisks.Focus();
        }

        private void FormMainFormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.Save();
        }

        private void PopulateDisks()
        {
            Disk.Disks = Disk.GetDisks();
            objectListViewDisks.SetObjects(Disk.Disks);
        }

        #endregion

        #region Recent Files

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
            Settings.Default.RecentFiles.Remove(path);
            Settings.Default.Save();
            GenerateRecentFilesList();
        }

        #endregion

        #region File

        private void DatabaseInfoToolStripMenuItemClick(object sender, EventArgs e)
        {
            var counts = new SQLiteDatabase(false).GetDataTable(
                "SELECT (SELECT COUNT(*) FROM Disks), (SELECT COUNT(*) FROM Folders), (SELECT COUNT(*) FROM Files)").Rows[0];
            MessageBox.Show($"Database : {_currentPath}\nSize : {HelperMethods.GetSize(new FileInfo(_currentPath).Length)}\n" +
                            $"Disks : {counts[0]}\nFolders : {counts[1]}\nFiles : {counts[2]}",
                databaseInfoToolStripMenuItem.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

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
            var content = toolStripContainer.ContentPanel;
            content.Controls.Clear();
            _leftPanes = new Panel {Dock = DockStyle.Left, Width = 230};

            var contacts = CreatePane(Resources.FormMain_InitializeDocks_Contacts, treeViewContacts, DockStyle.Fill, _leftPanes);
            var locations = CreatePane(Resources.FormMain_InitializeDocks_Locations, treeViewLocations, DockStyle.Top, _leftPanes);
            var categories = CreatePane(Resources.FormMain_InitializeDocks_Categories, treeViewCategories, DockStyle.Top, _leftPanes);
            var explorer = CreatePane(Resources.FormMain_InitializeDocks_Explorer, splitContainerExplorer, DockStyle.Fill, content);
            var disks = CreatePane(Resources.FormMain_InitializeDocks_Disks, objectListViewDisks, DockStyle.Top, content);
            var preview = CreatePane(previewToolStripMenuItem.Text, panelPreview, DockStyle.Right, content);
            content.Controls.Add(new Splitter {Dock = DockStyle.Left});
            content.Controls.Add(_leftPanes);

            _panes.Clear();
            _panes.Add(categoriesToolStripMenuItem, categories);
            _panes.Add(locationsToolStripMenuItem, locations);
            _panes.Add(contactsToolStripMenuItem, contacts);
            _panes.Add(disksToolStripMenuItem, disks);
            _panes.Add(explorerToolStripMenuItem, explorer);
            _panes.Add(previewToolStripMenuItem, preview);
            ResetLayoutToolStripMenuItemClick(null, EventArgs.Empty);
        }

        /// <summary>
        /// A titled pane holding the control, docked in the parent with a splitter beside it.
        /// </summary>
        private static Panel CreatePane(string title, Control control, DockStyle dock, Control parent)
        {
            var pane = new Panel {Dock = dock};
            control.Dock = DockStyle.Fill;
            pane.Controls.Add(control);
            pane.Controls.Add(new Label {Text = title, Dock = DockStyle.Top, Height = 20, BackColor = System.Drawing.SystemColors.ControlDark});
            parent.Controls.Add(pane);
            if (dock != DockStyle.Fill)
            {
                var splitter = new Splitter {Dock = dock};
                parent.Controls.Add(splitter);
                pane.Tag = splitter;
                // The splitter must be docked after its pane, so it goes before it in z-order.
                parent.Controls.SetChildIndex(splitter, parent.Controls.GetChildIndex(pane));
            }

            return pane;
        }

        private void TogglePane(ToolStripMenuItem menuItem, bool? visible = null)
        {
            menuItem.Checked = visible ?? !menuItem.Checked;
            var pane = _panes[menuItem];
            pane.Visible = menuItem.Checked;
            if (pane.Tag is Splitter splitter) splitter.Visible = menuItem.Checked;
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

        private void ResetLayoutToolStripMenuItemClick(object sender, EventArgs e)
        {
            _leftPanes.Width = 230;
            _panes[categoriesToolStripMenuItem].Height = 200;
            _panes[locationsToolStripMenuItem].Height = 200;
            _panes[disksToolStripMenuItem].Height = 220;
            _panes[previewToolStripMenuItem].Width = 250;
            foreach (var menuItem in _panes.Keys)
            {
                TogglePane(menuItem, true);
            }
        }

        #endregion
    }
}
