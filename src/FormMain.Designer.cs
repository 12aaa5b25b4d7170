namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openRecentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compactDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.categoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.explorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.websiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registrationMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orderOnlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.richTextBoxPreview = new System.Windows.Forms.RichTextBox();
            this.imageBoxPreview = new Cyotek.Windows.Forms.ImageBox();
            this.objectListViewDisks = new BrightIdeasSoftware.ObjectListView();
            this.olvColumnDiskID = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnDiskName = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnFiles = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnFolders = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnDiskSize = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnCapacity = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnFreeSpace = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnFileSystem = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnSerialNumber = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnDiskType = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnLabel = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnCategory = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnLocation = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnLoan = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnScanDate = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnDriveLetter = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnDisksComment = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameDiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesDiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchDiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerExplorer = new System.Windows.Forms.SplitContainer();
            this.treeListViewFolders = new BrightIdeasSoftware.TreeListView();
            this.olvFoldersColumnName = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStripFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showInExplorerFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelFiles = new System.Windows.Forms.Panel();
            this.listViewFiles = new BrightIdeasSoftware.ObjectListView();
            this.olvColumnName = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnSize = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnType = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnModified = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnComment = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStripFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showInExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previewInExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFileProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.searchFileFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.toolStripExplorer = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripFilterTextBoxFiles = new Easy_Disk_Catalog_Maker.ToolStripFilterTextBox();
            this.treeViewCategories = new System.Windows.Forms.TreeView();
            this.contextMenuStripCategories = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewLocations = new System.Windows.Forms.TreeView();
            this.contextMenuStripLocations = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewContacts = new System.Windows.Forms.TreeView();
            this.contextMenuStripContacts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddContact = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveContact = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPropertiesContact = new System.Windows.Forms.ToolStripMenuItem();
            this.searchContactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonScanDisk = new System.Windows.Forms.ToolStripSplitButton();
            this.scanDiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanInsertedDiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanRepeatedlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonProperties = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStatistics = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorDrive = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCloseTray = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEjectTray = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxDrives = new System.Windows.Forms.ToolStripComboBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.showUpdateNotificationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.panelPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListViewDisks)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerExplorer)).BeginInit();
            this.splitContainerExplorer.Panel1.SuspendLayout();
            this.splitContainerExplorer.Panel2.SuspendLayout();
            this.splitContainerExplorer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListViewFolders)).BeginInit();
            this.contextMenuStripFolders.SuspendLayout();
            this.panelFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewFiles)).BeginInit();
            this.contextMenuStripFiles.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.toolStripExplorer.SuspendLayout();
            this.contextMenuStripCategories.SuspendLayout();
            this.contextMenuStripLocations.SuspendLayout();
            this.contextMenuStripContacts.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewSettingsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.registrationMenuToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1022, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.openRecentToolStripMenuItem,
            this.clearDatabaseToolStripMenuItem,
            this.compactDatabaseToolStripMenuItem,
            this.databaseInfoToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.database_add;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.NewToolStripMenuItemClick);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.database_connect;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItemClick);
            // 
            // openRecentToolStripMenuItem
            // 
            this.openRecentToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.database_go;
            this.openRecentToolStripMenuItem.Name = "openRecentToolStripMenuItem";
            this.openRecentToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.openRecentToolStripMenuItem.Text = "Open Recent";
            this.openRecentToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.openRecentToolStripMenuItem_DropDownItemClicked);
            // 
            // clearDatabaseToolStripMenuItem
            // 
            this.clearDatabaseToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.database_lightning;
            this.clearDatabaseToolStripMenuItem.Name = "clearDatabaseToolStripMenuItem";
            this.clearDatabaseToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.clearDatabaseToolStripMenuItem.Text = "Clear Database";
            this.clearDatabaseToolStripMenuItem.Click += new System.EventHandler(this.ClearDatabaseToolStripMenuItemClick);
            // 
            // compactDatabaseToolStripMenuItem
            // 
            this.compactDatabaseToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.database_refresh;
            this.compactDatabaseToolStripMenuItem.Name = "compactDatabaseToolStripMenuItem";
            this.compactDatabaseToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.compactDatabaseToolStripMenuItem.Text = "Compact Database";
            this.compactDatabaseToolStripMenuItem.Click += new System.EventHandler(this.CompactDatabaseToolStripMenuItemClick);
            // 
            // databaseInfoToolStripMenuItem
            // 
            this.databaseInfoToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.database_gear;
            this.databaseInfoToolStripMenuItem.Name = "databaseInfoToolStripMenuItem";
            this.databaseInfoToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.databaseInfoToolStripMenuItem.Text = "Database Info";
            this.databaseInfoToolStripMenuItem.Click += new System.EventHandler(this.DatabaseInfoToolStripMenuItemClick);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.delete_16;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
            // 
            // viewSettingsToolStripMenuItem
            // 
            this.viewSettingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.panesToolStripMenuItem,
            this.resetLayoutToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.statisticsToolStripMenuItem});
            this.viewSettingsToolStripMenuItem.Name = "viewSettingsToolStripMenuItem";
            this.viewSettingsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewSettingsToolStripMenuItem.Text = "View";
            // 
            // panesToolStripMenuItem
            // 
            this.panesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.categoriesToolStripMenuItem,
            this.locationsToolStripMenuItem,
            this.contactsToolStripMenuItem,
            this.explorerToolStripMenuItem,
            this.disksToolStripMenuItem,
            this.previewToolStripMenuItem});
            this.panesToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.layouts_select_sidebar;
            this.panesToolStripMenuItem.Name = "panesToolStripMenuItem";
            this.panesToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.panesToolStripMenuItem.Text = "Panes";
            // 
            // categoriesToolStripMenuItem
            // 
            this.categoriesToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.storage_small;
            this.categoriesToolStripMenuItem.Name = "categoriesToolStripMenuItem";
            this.categoriesToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.categoriesToolStripMenuItem.Text = "Categories";
            this.categoriesToolStripMenuItem.Click += new System.EventHandler(this.CategoriesToolStripMenuItemClick);
            // 
            // locationsToolStripMenuItem
            // 
            this.locationsToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.server_stanchion_small;
            this.locationsToolStripMenuItem.Name = "locationsToolStripMenuItem";
            this.locationsToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.locationsToolStripMenuItem.Text = "Locations";
            this.locationsToolStripMenuItem.Click += new System.EventHandler(this.LocationsToolStripMenuItemClick);
            // 
            // contactsToolStripMenuItem
            // 
            this.contactsToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.documents_email;
            this.contactsToolStripMenuItem.Name = "contactsToolStripMenuItem";
            this.contactsToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.contactsToolStripMenuItem.Text = "Contacts";
            this.contactsToolStripMenuItem.Click += new System.EventHandler(this.ContactsToolStripMenuItemClick);
            // 
            // explorerToolStripMenuItem
            // 
            this.explorerToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folders_explorer;
            this.explorerToolStripMenuItem.Name = "explorerToolStripMenuItem";
            this.explorerToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.explorerToolStripMenuItem.Text = "Explorer";
            this.explorerToolStripMenuItem.Click += new System.EventHandler(this.ExplorerToolStripMenuItemClick);
            // 
            // disksToolStripMenuItem
            // 
            this.disksToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.drive;
            this.disksToolStripMenuItem.Name = "disksToolStripMenuItem";
            this.disksToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.disksToolStripMenuItem.Text = "Disks";
            this.disksToolStripMenuItem.Click += new System.EventHandler(this.DisksToolStripMenuItemClick);
            // 
            // previewToolStripMenuItem
            // 
            this.previewToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.application_view_gallery;
            this.previewToolStripMenuItem.Name = "previewToolStripMenuItem";
            this.previewToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.previewToolStripMenuItem.Text = "Preview";
            this.previewToolStripMenuItem.Click += new System.EventHandler(this.previewToolStripMenuItem_Click);
            // 
            // resetLayoutToolStripMenuItem
            // 
            this.resetLayoutToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.layout;
            this.resetLayoutToolStripMenuItem.Name = "resetLayoutToolStripMenuItem";
            this.resetLayoutToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.resetLayoutToolStripMenuItem.Text = "Reset Layout";
            this.resetLayoutToolStripMenuItem.Click += new System.EventHandler(this.ResetLayoutToolStripMenuItemClick);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.interface_preferences;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.OptionsToolStripMenuItemClick);
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.statistics_16;
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            this.statisticsToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.statisticsToolStripMenuItem.Text = "Statistics";
            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.StatisticsToolStripMenuItemClick);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showUpdateNotificationsToolStripMenuItem,
            this.helpToolStripMenuItem1,
            this.websiteToolStripMenuItem,
            this.supportToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.book;
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(215, 22);
            this.helpToolStripMenuItem1.Text = "Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.HelpToolStripMenuItemClick);
            // 
            // websiteToolStripMenuItem
            // 
            this.websiteToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.home_page;
            this.websiteToolStripMenuItem.Name = "websiteToolStripMenuItem";
            this.websiteToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.websiteToolStripMenuItem.Text = "Website";
            this.websiteToolStripMenuItem.Click += new System.EventHandler(this.WebsiteToolStripMenuItemClick);
            // 
            // supportToolStripMenuItem
            // 
            this.supportToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.email;
            this.supportToolStripMenuItem.Name = "supportToolStripMenuItem";
            this.supportToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.supportToolStripMenuItem.Text = "Support";
            this.supportToolStripMenuItem.Click += new System.EventHandler(this.SupportToolStripMenuItemClick);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.document_info;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
            // 
            // registrationMenuToolStripMenuItem
            // 
            this.registrationMenuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.orderOnlineToolStripMenuItem,
            this.registrationToolStripMenuItem});
            this.registrationMenuToolStripMenuItem.Name = "registrationMenuToolStripMenuItem";
            this.registrationMenuToolStripMenuItem.Size = new System.Drawing.Size(82, 20);
            this.registrationMenuToolStripMenuItem.Text = "Registration";
            // 
            // orderOnlineToolStripMenuItem
            // 
            this.orderOnlineToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.cart_full_16;
            this.orderOnlineToolStripMenuItem.Name = "orderOnlineToolStripMenuItem";
            this.orderOnlineToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.orderOnlineToolStripMenuItem.Text = "Order Online";
            this.orderOnlineToolStripMenuItem.Click += new System.EventHandler(this.OrderOnlineToolStripMenuItem_Click);
            // 
            // registrationToolStripMenuItem
            // 
            this.registrationToolStripMenuItem.Name = "registrationToolStripMenuItem";
            this.registrationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.registrationToolStripMenuItem.Text = "Registration";
            this.registrationToolStripMenuItem.Click += new System.EventHandler(this.RegistrationToolStripMenuItem_Click);
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.BottomToolStripPanel
            // 
            this.toolStripContainer.BottomToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.panelPreview);
            this.toolStripContainer.ContentPanel.Controls.Add(this.objectListViewDisks);
            this.toolStripContainer.ContentPanel.Controls.Add(this.splitContainerExplorer);
            this.toolStripContainer.ContentPanel.Controls.Add(this.treeViewCategories);
            this.toolStripContainer.ContentPanel.Controls.Add(this.treeViewLocations);
            this.toolStripContainer.ContentPanel.Controls.Add(this.treeViewContacts);
            this.toolStripContainer.ContentPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(1022, 608);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer.LeftToolStripPanel
            // 
            this.toolStripContainer.LeftToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripContainer.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.toolStripContainer.Name = "toolStripContainer";
            // 
            // toolStripContainer.RightToolStripPanel
            // 
            this.toolStripContainer.RightToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripContainer.Size = new System.Drawing.Size(1022, 647);
            this.toolStripContainer.TabIndex = 1;
            this.toolStripContainer.Text = "toolStripContainer1";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.toolStrip);
            this.toolStripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // panelPreview
            // 
            this.panelPreview.AutoScroll = true;
            this.panelPreview.Controls.Add(this.richTextBoxPreview);
            this.panelPreview.Controls.Add(this.imageBoxPreview);
            this.panelPreview.Location = new System.Drawing.Point(783, 271);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(200, 100);
            this.panelPreview.TabIndex = 5;
            // 
            // richTextBoxPreview
            // 
            this.richTextBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxPreview.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxPreview.Name = "richTextBoxPreview";
            this.richTextBoxPreview.ReadOnly = true;
            this.richTextBoxPreview.Size = new System.Drawing.Size(200, 100);
            this.richTextBoxPreview.TabIndex = 0;
            this.richTextBoxPreview.Text = "";
            this.richTextBoxPreview.WordWrap = false;
            this.richTextBoxPreview.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.RichTextBoxPreview_LinkClicked);
            // 
            // imageBoxPreview
            // 
            this.imageBoxPreview.AllowUnfocusedMouseWheel = true;
            this.imageBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imageBoxPreview.Location = new System.Drawing.Point(0, 0);
            this.imageBoxPreview.Name = "imageBoxPreview";
            this.imageBoxPreview.Size = new System.Drawing.Size(200, 100);
            this.imageBoxPreview.TabIndex = 0;
            // 
            // objectListViewDisks
            // 
            this.objectListViewDisks.AllColumns.Add(this.olvColumnDiskID);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnDiskName);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnFiles);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnFolders);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnDiskSize);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnCapacity);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnFreeSpace);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnFileSystem);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnSerialNumber);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnDiskType);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnLabel);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnCategory);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnLocation);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnLoan);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnScanDate);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnDriveLetter);
            this.objectListViewDisks.AllColumns.Add(this.olvColumnDisksComment);
            this.objectListViewDisks.AllowDrop = true;
            this.objectListViewDisks.AlternateRowBackColor = System.Drawing.Color.White;
            this.objectListViewDisks.CellEditUseWholeCell = false;
            this.objectListViewDisks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnDiskID,
            this.olvColumnDiskName,
            this.olvColumnFiles,
            this.olvColumnFolders,
            this.olvColumnDiskSize,
            this.olvColumnCapacity,
            this.olvColumnFreeSpace,
            this.olvColumnFileSystem,
            this.olvColumnSerialNumber,
            this.olvColumnDiskType,
            this.olvColumnLabel,
            this.olvColumnCategory,
            this.olvColumnLocation,
            this.olvColumnLoan,
            this.olvColumnScanDate,
            this.olvColumnDriveLetter,
            this.olvColumnDisksComment});
            this.objectListViewDisks.ContextMenuStrip = this.contextMenuStrip;
            this.objectListViewDisks.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListViewDisks.EmptyListMsg = "No disks in the database.";
            this.objectListViewDisks.FullRowSelect = true;
            this.objectListViewDisks.HideSelection = false;
            this.objectListViewDisks.Location = new System.Drawing.Point(263, 4);
            this.objectListViewDisks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.objectListViewDisks.Name = "objectListViewDisks";
            this.objectListViewDisks.SelectAllOnControlA = false;
            this.objectListViewDisks.ShowCommandMenuOnRightClick = true;
            this.objectListViewDisks.ShowGroups = false;
            this.objectListViewDisks.Size = new System.Drawing.Size(644, 260);
            this.objectListViewDisks.TabIndex = 3;
            this.objectListViewDisks.UseCompatibleStateImageBehavior = false;
            this.objectListViewDisks.UseExplorerTheme = true;
            this.objectListViewDisks.UseFilterIndicator = true;
            this.objectListViewDisks.UseFiltering = true;
            this.objectListViewDisks.UseHotItem = true;
            this.objectListViewDisks.UseTranslucentHotItem = true;
            this.objectListViewDisks.UseTranslucentSelection = true;
            this.objectListViewDisks.View = System.Windows.Forms.View.Details;
            this.objectListViewDisks.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.ObjectListViewDisksCellEditFinishing);
            this.objectListViewDisks.SelectionChanged += new System.EventHandler(this.ObjectListViewDisksSelectionChanged);
            this.objectListViewDisks.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ObjectListViewDisksItemDrag);
            this.objectListViewDisks.DragDrop += new System.Windows.Forms.DragEventHandler(this.ObjectListViewDisksDragDrop);
            this.objectListViewDisks.DragEnter += new System.Windows.Forms.DragEventHandler(this.ObjectListViewDisksDragEnter);
            // 
            // olvColumnDiskID
            // 
            this.olvColumnDiskID.AspectName = "ID";
            this.olvColumnDiskID.Groupable = false;
            this.olvColumnDiskID.IsEditable = false;
            this.olvColumnDiskID.Text = "Disk ID";
            // 
            // olvColumnDiskName
            // 
            this.olvColumnDiskName.AspectName = "Name";
            this.olvColumnDiskName.Hideable = false;
            this.olvColumnDiskName.Text = "Name";
            this.olvColumnDiskName.UseInitialLetterForGroup = true;
            this.olvColumnDiskName.Width = 150;
            // 
            // olvColumnFiles
            // 
            this.olvColumnFiles.AspectName = "TotalFiles";
            this.olvColumnFiles.AspectToStringFormat = "";
            this.olvColumnFiles.Groupable = false;
            this.olvColumnFiles.IsEditable = false;
            this.olvColumnFiles.Text = "Files";
            // 
            // olvColumnFolders
            // 
            this.olvColumnFolders.AspectName = "TotalFolders";
            this.olvColumnFolders.AspectToStringFormat = "";
            this.olvColumnFolders.Groupable = false;
            this.olvColumnFolders.IsEditable = false;
            this.olvColumnFolders.Text = "Folders";
            // 
            // olvColumnDiskSize
            // 
            this.olvColumnDiskSize.AspectName = "Size";
            this.olvColumnDiskSize.Groupable = false;
            this.olvColumnDiskSize.IsEditable = false;
            this.olvColumnDiskSize.Text = "Size";
            this.olvColumnDiskSize.Width = 100;
            // 
            // olvColumnCapacity
            // 
            this.olvColumnCapacity.AspectName = "Capacity";
            this.olvColumnCapacity.Groupable = false;
            this.olvColumnCapacity.IsEditable = false;
            this.olvColumnCapacity.Text = "Capacity";
            this.olvColumnCapacity.Width = 100;
            // 
            // olvColumnFreeSpace
            // 
            this.olvColumnFreeSpace.AspectName = "FreeSpace";
            this.olvColumnFreeSpace.Groupable = false;
            this.olvColumnFreeSpace.IsEditable = false;
            this.olvColumnFreeSpace.Text = "Free Space";
            this.olvColumnFreeSpace.Width = 100;
            // 
            // olvColumnFileSystem
            // 
            this.olvColumnFileSystem.AspectName = "FileSystem";
            this.olvColumnFileSystem.IsEditable = false;
            this.olvColumnFileSystem.Text = "File System";
            this.olvColumnFileSystem.Width = 125;
            // 
            // olvColumnSerialNumber
            // 
            this.olvColumnSerialNumber.AspectName = "SerialNumber";
            this.olvColumnSerialNumber.IsEditable = false;
            this.olvColumnSerialNumber.Text = "Serial Number";
            this.olvColumnSerialNumber.Width = 125;
            // 
            // olvColumnDiskType
            // 
            this.olvColumnDiskType.AspectName = "DiskType";
            this.olvColumnDiskType.IsEditable = false;
            this.olvColumnDiskType.Text = "Type";
            this.olvColumnDiskType.Width = 125;
            // 
            // olvColumnLabel
            // 
            this.olvColumnLabel.AspectName = "Label";
            this.olvColumnLabel.IsEditable = false;
            this.olvColumnLabel.Text = "Label";
            this.olvColumnLabel.UseInitialLetterForGroup = true;
            this.olvColumnLabel.Width = 150;
            // 
            // olvColumnCategory
            // 
            this.olvColumnCategory.AspectName = "CategoryID";
            this.olvColumnCategory.IsEditable = false;
            this.olvColumnCategory.Text = "Category";
            this.olvColumnCategory.Width = 100;
            // 
            // olvColumnLocation
            // 
            this.olvColumnLocation.AspectName = "LocationID";
            this.olvColumnLocation.IsEditable = false;
            this.olvColumnLocation.Text = "Location";
            this.olvColumnLocation.Width = 100;
            // 
            // olvColumnLoan
            // 
            this.olvColumnLoan.AspectName = "Loan";
            this.olvColumnLoan.IsEditable = false;
            this.olvColumnLoan.Text = "Loan";
            this.olvColumnLoan.Width = 100;
            // 
            // olvColumnScanDate
            // 
            this.olvColumnScanDate.AspectName = "ScanDate";
            this.olvColumnScanDate.IsEditable = false;
            this.olvColumnScanDate.Text = "Scan Date";
            this.olvColumnScanDate.Width = 200;
            // 
            // olvColumnDriveLetter
            // 
            this.olvColumnDriveLetter.AspectName = "DriveLetter";
            this.olvColumnDriveLetter.IsEditable = false;
            this.olvColumnDriveLetter.Text = "DriveLetter";
            // 
            // olvColumnDisksComment
            // 
            this.olvColumnDisksComment.AspectName = "Comment";
            this.olvColumnDisksComment.Groupable = false;
            this.olvColumnDisksComment.Text = "Comment";
            this.olvColumnDisksComment.Width = 200;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameDiskToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.loanToolStripMenuItem,
            this.propertiesDiskToolStripMenuItem,
            this.searchDiskToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(128, 158);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripOpening);
            // 
            // renameDiskToolStripMenuItem
            // 
            this.renameDiskToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.textfield_rename;
            this.renameDiskToolStripMenuItem.Name = "renameDiskToolStripMenuItem";
            this.renameDiskToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.renameDiskToolStripMenuItem.Text = "Rename";
            this.renameDiskToolStripMenuItem.Click += new System.EventHandler(this.RenameDiskToolStripMenuItemClick);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.delete_16;
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.RemoveToolStripMenuItemClick);
            // 
            // loanToolStripMenuItem
            // 
            this.loanToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("loanToolStripMenuItem.Image")));
            this.loanToolStripMenuItem.Name = "loanToolStripMenuItem";
            this.loanToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.loanToolStripMenuItem.Text = "Loan";
            this.loanToolStripMenuItem.Click += new System.EventHandler(this.LoanToolStripMenuItemClick);
            // 
            // propertiesDiskToolStripMenuItem
            // 
            this.propertiesDiskToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.gear_16;
            this.propertiesDiskToolStripMenuItem.Name = "propertiesDiskToolStripMenuItem";
            this.propertiesDiskToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.propertiesDiskToolStripMenuItem.Text = "Properties";
            this.propertiesDiskToolStripMenuItem.Click += new System.EventHandler(this.PropertiesDiskToolStripMenuItemClick);
            // 
            // searchDiskToolStripMenuItem
            // 
            this.searchDiskToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folder_find_small;
            this.searchDiskToolStripMenuItem.Name = "searchDiskToolStripMenuItem";
            this.searchDiskToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.searchDiskToolStripMenuItem.Text = "Search";
            this.searchDiskToolStripMenuItem.Click += new System.EventHandler(this.SearchDiskToolStripMenuItemClick);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.drive_disk;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.ScanInsertedDiskToolStripMenuItemClick);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.export_excel;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // splitContainerExplorer
            // 
            this.splitContainerExplorer.Location = new System.Drawing.Point(236, 321);
            this.splitContainerExplorer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.splitContainerExplorer.Name = "splitContainerExplorer";
            // 
            // splitContainerExplorer.Panel1
            // 
            this.splitContainerExplorer.Panel1.Controls.Add(this.treeListViewFolders);
            // 
            // splitContainerExplorer.Panel2
            // 
            this.splitContainerExplorer.Panel2.Controls.Add(this.panelFiles);
            this.splitContainerExplorer.Panel2.Controls.Add(this.panelFilter);
            this.splitContainerExplorer.Panel2.Padding = new System.Windows.Forms.Padding(2, 0, 4, 0);
            this.splitContainerExplorer.Size = new System.Drawing.Size(680, 189);
            this.splitContainerExplorer.SplitterDistance = 210;
            this.splitContainerExplorer.SplitterWidth = 2;
            this.splitContainerExplorer.TabIndex = 0;
            // 
            // treeListViewFolders
            // 
            this.treeListViewFolders.AllColumns.Add(this.olvFoldersColumnName);
            this.treeListViewFolders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeListViewFolders.CellEditUseWholeCell = false;
            this.treeListViewFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvFoldersColumnName});
            this.treeListViewFolders.ContextMenuStrip = this.contextMenuStripFolders;
            this.treeListViewFolders.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeListViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListViewFolders.EmptyListMsg = "";
            this.treeListViewFolders.FullRowSelect = true;
            this.treeListViewFolders.HideSelection = false;
            this.treeListViewFolders.Location = new System.Drawing.Point(0, 0);
            this.treeListViewFolders.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeListViewFolders.MultiSelect = false;
            this.treeListViewFolders.Name = "treeListViewFolders";
            this.treeListViewFolders.SelectAllOnControlA = false;
            this.treeListViewFolders.ShowCommandMenuOnRightClick = true;
            this.treeListViewFolders.ShowGroups = false;
            this.treeListViewFolders.Size = new System.Drawing.Size(210, 189);
            this.treeListViewFolders.TabIndex = 0;
            this.treeListViewFolders.UseCompatibleStateImageBehavior = false;
            this.treeListViewFolders.UseExplorerTheme = true;
            this.treeListViewFolders.UseHotItem = true;
            this.treeListViewFolders.UseTranslucentHotItem = true;
            this.treeListViewFolders.UseTranslucentSelection = true;
            this.treeListViewFolders.View = System.Windows.Forms.View.Details;
            this.treeListViewFolders.VirtualMode = true;
            this.treeListViewFolders.CellEditValidating += new BrightIdeasSoftware.CellEditEventHandler(this.TreeListViewFoldersCellEditValidating);
            this.treeListViewFolders.SelectedIndexChanged += new System.EventHandler(this.TreeListViewFoldersSelectedIndexChanged);
            this.treeListViewFolders.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TreeListViewFoldersMouseDoubleClick);
            // 
            // olvFoldersColumnName
            // 
            this.olvFoldersColumnName.AspectName = "Alias";
            this.olvFoldersColumnName.FillsFreeSpace = true;
            this.olvFoldersColumnName.ImageAspectName = "Type";
            this.olvFoldersColumnName.IsEditable = false;
            this.olvFoldersColumnName.Text = "Name";
            this.olvFoldersColumnName.Width = 450;
            // 
            // contextMenuStripFolders
            // 
            this.contextMenuStripFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showInExplorerFolderToolStripMenuItem,
            this.renameFolderToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.searchFolderToolStripMenuItem});
            this.contextMenuStripFolders.Name = "contextMenuStripFolders";
            this.contextMenuStripFolders.Size = new System.Drawing.Size(163, 92);
            this.contextMenuStripFolders.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripFoldersOpening);
            // 
            // showInExplorerFolderToolStripMenuItem
            // 
            this.showInExplorerFolderToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folders_explorer;
            this.showInExplorerFolderToolStripMenuItem.Name = "showInExplorerFolderToolStripMenuItem";
            this.showInExplorerFolderToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.showInExplorerFolderToolStripMenuItem.Text = "Show in Explorer";
            this.showInExplorerFolderToolStripMenuItem.Click += new System.EventHandler(this.ShowInExplorerToolStripMenuItem_Click);
            // 
            // renameFolderToolStripMenuItem
            // 
            this.renameFolderToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.textfield_rename;
            this.renameFolderToolStripMenuItem.Name = "renameFolderToolStripMenuItem";
            this.renameFolderToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.renameFolderToolStripMenuItem.Text = "Rename";
            this.renameFolderToolStripMenuItem.Click += new System.EventHandler(this.RenameFolderToolStripMenuItemClick);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.document_properties;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.PropertiesToolStripMenuItemClick);
            // 
            // searchFolderToolStripMenuItem
            // 
            this.searchFolderToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folder_find_small;
            this.searchFolderToolStripMenuItem.Name = "searchFolderToolStripMenuItem";
            this.searchFolderToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.searchFolderToolStripMenuItem.Text = "Search";
            this.searchFolderToolStripMenuItem.Click += new System.EventHandler(this.SearchFolderToolStripMenuItemClick);
            // 
            // panelFiles
            // 
            this.panelFiles.Controls.Add(this.listViewFiles);
            this.panelFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFiles.Location = new System.Drawing.Point(2, 30);
            this.panelFiles.Name = "panelFiles";
            this.panelFiles.Size = new System.Drawing.Size(462, 159);
            this.panelFiles.TabIndex = 2;
            // 
            // listViewFiles
            // 
            this.listViewFiles.AllColumns.Add(this.olvColumnName);
            this.listViewFiles.AllColumns.Add(this.olvColumnSize);
            this.listViewFiles.AllColumns.Add(this.olvColumnType);
            this.listViewFiles.AllColumns.Add(this.olvColumnModified);
            this.listViewFiles.AllColumns.Add(this.olvColumnComment);
            this.listViewFiles.AllowColumnReorder = true;
            this.listViewFiles.AlternateRowBackColor = System.Drawing.Color.White;
            this.listViewFiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewFiles.CellEditTabChangesRows = true;
            this.listViewFiles.CellEditUseWholeCell = false;
            this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnName,
            this.olvColumnSize,
            this.olvColumnType,
            this.olvColumnModified,
            this.olvColumnComment});
            this.listViewFiles.ContextMenuStrip = this.contextMenuStripFiles;
            this.listViewFiles.Cursor = System.Windows.Forms.Cursors.Default;
            this.listViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFiles.FullRowSelect = true;
            this.listViewFiles.HideSelection = false;
            this.listViewFiles.Location = new System.Drawing.Point(0, 0);
            this.listViewFiles.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.SelectAllOnControlA = false;
            this.listViewFiles.ShowCommandMenuOnRightClick = true;
            this.listViewFiles.ShowGroups = false;
            this.listViewFiles.ShowItemCountOnGroups = true;
            this.listViewFiles.Size = new System.Drawing.Size(462, 159);
            this.listViewFiles.TabIndex = 0;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.UseFilterIndicator = true;
            this.listViewFiles.UseFiltering = true;
            this.listViewFiles.UseHotItem = true;
            this.listViewFiles.UseTranslucentHotItem = true;
            this.listViewFiles.UseTranslucentSelection = true;
            this.listViewFiles.View = System.Windows.Forms.View.Details;
            this.listViewFiles.AboutToCreateGroups += new System.EventHandler<BrightIdeasSoftware.CreateGroupsEventArgs>(this.ListViewFilesAboutToCreateGroups);
            this.listViewFiles.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.ListViewFilesCellEditFinishing);
            this.listViewFiles.SelectionChanged += new System.EventHandler(this.listViewFiles_SelectionChanged);
            this.listViewFiles.DoubleClick += new System.EventHandler(this.ListViewFilesDoubleClick);
            // 
            // olvColumnName
            // 
            this.olvColumnName.AspectName = "Alias";
            this.olvColumnName.ImageAspectName = "Type";
            this.olvColumnName.MinimumWidth = 100;
            this.olvColumnName.Text = "Name";
            this.olvColumnName.UseInitialLetterForGroup = true;
            this.olvColumnName.Width = 150;
            // 
            // olvColumnSize
            // 
            this.olvColumnSize.AspectName = "Size";
            this.olvColumnSize.IsEditable = false;
            this.olvColumnSize.IsTileViewColumn = true;
            this.olvColumnSize.MinimumWidth = 100;
            this.olvColumnSize.Text = "Size";
            this.olvColumnSize.Width = 100;
            // 
            // olvColumnType
            // 
            this.olvColumnType.AspectName = "Type";
            this.olvColumnType.IsEditable = false;
            this.olvColumnType.IsTileViewColumn = true;
            this.olvColumnType.MinimumWidth = 100;
            this.olvColumnType.Text = "Type";
            this.olvColumnType.Width = 150;
            // 
            // olvColumnModified
            // 
            this.olvColumnModified.AspectName = "Modified";
            this.olvColumnModified.IsEditable = false;
            this.olvColumnModified.MinimumWidth = 100;
            this.olvColumnModified.Text = "Modified";
            this.olvColumnModified.Width = 125;
            // 
            // olvColumnComment
            // 
            this.olvColumnComment.AspectName = "Comment";
            this.olvColumnComment.FillsFreeSpace = true;
            this.olvColumnComment.MinimumWidth = 100;
            this.olvColumnComment.Text = "Comment";
            this.olvColumnComment.Width = 200;
            // 
            // contextMenuStripFiles
            // 
            this.contextMenuStripFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showInExplorerToolStripMenuItem,
            this.previewInExplorerToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.toolStripMenuItemFileProperties,
            this.searchFileFolderToolStripMenuItem,
            this.viewToolStripMenuItem});
            this.contextMenuStripFiles.Name = "contextMenuStripFolders";
            this.contextMenuStripFiles.Size = new System.Drawing.Size(175, 136);
            this.contextMenuStripFiles.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripFilesOpening);
            // 
            // showInExplorerToolStripMenuItem
            // 
            this.showInExplorerToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folders_explorer;
            this.showInExplorerToolStripMenuItem.Name = "showInExplorerToolStripMenuItem";
            this.showInExplorerToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.showInExplorerToolStripMenuItem.Text = "Show in Explorer";
            this.showInExplorerToolStripMenuItem.Click += new System.EventHandler(this.ShowInExplorerToolStripMenuItem_Click);
            // 
            // previewInExplorerToolStripMenuItem
            // 
            this.previewInExplorerToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folder_explorer_16;
            this.previewInExplorerToolStripMenuItem.Name = "previewInExplorerToolStripMenuItem";
            this.previewInExplorerToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.previewInExplorerToolStripMenuItem.Text = "Preview in Explorer";
            this.previewInExplorerToolStripMenuItem.Click += new System.EventHandler(this.previewInExplorerToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.textfield_rename;
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.RenameToolStripMenuItemClick);
            // 
            // toolStripMenuItemFileProperties
            // 
            this.toolStripMenuItemFileProperties.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.document_properties;
            this.toolStripMenuItemFileProperties.Name = "toolStripMenuItemFileProperties";
            this.toolStripMenuItemFileProperties.Size = new System.Drawing.Size(174, 22);
            this.toolStripMenuItemFileProperties.Text = "Properties";
            this.toolStripMenuItemFileProperties.Click += new System.EventHandler(this.ToolStripMenuItemFilePropertiesClick);
            // 
            // searchFileFolderToolStripMenuItem
            // 
            this.searchFileFolderToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folder_find_small;
            this.searchFileFolderToolStripMenuItem.Name = "searchFileFolderToolStripMenuItem";
            this.searchFileFolderToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.searchFileFolderToolStripMenuItem.Text = "Search";
            this.searchFileFolderToolStripMenuItem.Click += new System.EventHandler(this.SearchFileFolderToolStripMenuItemClick);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.largeIconToolStripMenuItem,
            this.detailsToolStripMenuItem,
            this.smallIconToolStripMenuItem,
            this.listToolStripMenuItem,
            this.tileToolStripMenuItem});
            this.viewToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.viewstack;
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // largeIconToolStripMenuItem
            // 
            this.largeIconToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.application_view_gallery;
            this.largeIconToolStripMenuItem.Name = "largeIconToolStripMenuItem";
            this.largeIconToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.largeIconToolStripMenuItem.Text = "Large Icon";
            this.largeIconToolStripMenuItem.Click += new System.EventHandler(this.LargeIconToolStripMenuItemClick);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.application_view_detail;
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.detailsToolStripMenuItem.Text = "Details";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.DetailsToolStripMenuItemClick);
            // 
            // smallIconToolStripMenuItem
            // 
            this.smallIconToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.application_view_icons;
            this.smallIconToolStripMenuItem.Name = "smallIconToolStripMenuItem";
            this.smallIconToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.smallIconToolStripMenuItem.Text = "Small Icon";
            this.smallIconToolStripMenuItem.Click += new System.EventHandler(this.SmallIconToolStripMenuItemClick);
            // 
            // listToolStripMenuItem
            // 
            this.listToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.application_view_list;
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.listToolStripMenuItem.Text = "List";
            this.listToolStripMenuItem.Click += new System.EventHandler(this.ListToolStripMenuItemClick);
            // 
            // tileToolStripMenuItem
            // 
            this.tileToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.application_view_tile;
            this.tileToolStripMenuItem.Name = "tileToolStripMenuItem";
            this.tileToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.tileToolStripMenuItem.Text = "Tile";
            this.tileToolStripMenuItem.Click += new System.EventHandler(this.TileToolStripMenuItemClick);
            // 
            // panelFilter
            // 
            this.panelFilter.Controls.Add(this.toolStripExplorer);
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilter.Location = new System.Drawing.Point(2, 0);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panelFilter.Size = new System.Drawing.Size(462, 30);
            this.panelFilter.TabIndex = 1;
            // 
            // toolStripExplorer
            // 
            this.toolStripExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripExplorer.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripExplorer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUp,
            this.toolStripFilterTextBoxFiles});
            this.toolStripExplorer.Location = new System.Drawing.Point(0, 3);
            this.toolStripExplorer.Name = "toolStripExplorer";
            this.toolStripExplorer.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripExplorer.Size = new System.Drawing.Size(462, 24);
            this.toolStripExplorer.TabIndex = 0;
            this.toolStripExplorer.Text = "Explorer Actions";
            // 
            // toolStripButtonUp
            // 
            this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUp.Enabled = false;
            this.toolStripButtonUp.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.arrow_up;
            this.toolStripButtonUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Size = new System.Drawing.Size(23, 21);
            this.toolStripButtonUp.Text = "Go up to parent folder";
            this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // toolStripFilterTextBoxFiles
            // 
            this.toolStripFilterTextBoxFiles.ClearButtonImage = global::Easy_Disk_Catalog_Maker.Properties.Resources.delete_16;
            this.toolStripFilterTextBoxFiles.Name = "toolStripFilterTextBoxFiles";
            this.toolStripFilterTextBoxFiles.Size = new System.Drawing.Size(407, 21);
            this.toolStripFilterTextBoxFiles.TextChanged += new System.EventHandler(this.ToolStripFilterTextBoxFiles_TextChanged);
            // 
            // treeViewCategories
            // 
            this.treeViewCategories.AllowDrop = true;
            this.treeViewCategories.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewCategories.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewCategories.ContextMenuStrip = this.contextMenuStripCategories;
            this.treeViewCategories.HideSelection = false;
            this.treeViewCategories.Location = new System.Drawing.Point(12, 4);
            this.treeViewCategories.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeViewCategories.Name = "treeViewCategories";
            this.treeViewCategories.Size = new System.Drawing.Size(224, 58);
            this.treeViewCategories.TabIndex = 0;
            this.treeViewCategories.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeViewCategoriesItemDrag);
            this.treeViewCategories.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewCategoriesAfterSelect);
            this.treeViewCategories.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewCategoriesNodeMouseClick);
            this.treeViewCategories.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeViewCategoriesDragDrop);
            this.treeViewCategories.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeViewCategoriesDragEnter);
            // 
            // contextMenuStripCategories
            // 
            this.contextMenuStripCategories.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeCategoryToolStripMenuItem,
            this.propertiesCategoryToolStripMenuItem,
            this.searchCategoryToolStripMenuItem});
            this.contextMenuStripCategories.Name = "contextMenuStrip1";
            this.contextMenuStripCategories.Size = new System.Drawing.Size(128, 92);
            this.contextMenuStripCategories.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripCategoriesOpening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.plus_16;
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.AddToolStripMenuItemClick);
            // 
            // removeCategoryToolStripMenuItem
            // 
            this.removeCategoryToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.delete_16;
            this.removeCategoryToolStripMenuItem.Name = "removeCategoryToolStripMenuItem";
            this.removeCategoryToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.removeCategoryToolStripMenuItem.Text = "Remove";
            this.removeCategoryToolStripMenuItem.Click += new System.EventHandler(this.RemoveCategoryToolStripMenuItemClick);
            // 
            // propertiesCategoryToolStripMenuItem
            // 
            this.propertiesCategoryToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.document_info;
            this.propertiesCategoryToolStripMenuItem.Name = "propertiesCategoryToolStripMenuItem";
            this.propertiesCategoryToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.propertiesCategoryToolStripMenuItem.Text = "Properties";
            this.propertiesCategoryToolStripMenuItem.Click += new System.EventHandler(this.PropertiesCategoryToolStripMenuItemClick);
            // 
            // searchCategoryToolStripMenuItem
            // 
            this.searchCategoryToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folder_find_small;
            this.searchCategoryToolStripMenuItem.Name = "searchCategoryToolStripMenuItem";
            this.searchCategoryToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.searchCategoryToolStripMenuItem.Text = "Search";
            this.searchCategoryToolStripMenuItem.Click += new System.EventHandler(this.SearchCategoryToolStripMenuItemClick);
            // 
            // treeViewLocations
            // 
            this.treeViewLocations.AllowDrop = true;
            this.treeViewLocations.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewLocations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewLocations.ContextMenuStrip = this.contextMenuStripLocations;
            this.treeViewLocations.HideSelection = false;
            this.treeViewLocations.Location = new System.Drawing.Point(12, 214);
            this.treeViewLocations.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeViewLocations.Name = "treeViewLocations";
            this.treeViewLocations.Size = new System.Drawing.Size(224, 168);
            this.treeViewLocations.TabIndex = 2;
            this.treeViewLocations.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeViewLocationsItemDrag);
            this.treeViewLocations.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewLocationsAfterSelect);
            this.treeViewLocations.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewLocationsNodeMouseClick);
            this.treeViewLocations.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeViewLocationsDragDrop);
            this.treeViewLocations.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeViewLocationsDragEnter);
            // 
            // contextMenuStripLocations
            // 
            this.contextMenuStripLocations.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddLocation,
            this.toolStripMenuItemRemove,
            this.propertiesLocationToolStripMenuItem,
            this.searchLocationToolStripMenuItem});
            this.contextMenuStripLocations.Name = "contextMenuStripLocations";
            this.contextMenuStripLocations.Size = new System.Drawing.Size(128, 92);
            this.contextMenuStripLocations.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripLocationsOpening);
            // 
            // toolStripMenuItemAddLocation
            // 
            this.toolStripMenuItemAddLocation.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.plus_16;
            this.toolStripMenuItemAddLocation.Name = "toolStripMenuItemAddLocation";
            this.toolStripMenuItemAddLocation.Size = new System.Drawing.Size(127, 22);
            this.toolStripMenuItemAddLocation.Text = "Add";
            this.toolStripMenuItemAddLocation.Click += new System.EventHandler(this.ToolStripMenuItemAddLocationClick);
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.delete_16;
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            this.toolStripMenuItemRemove.Size = new System.Drawing.Size(127, 22);
            this.toolStripMenuItemRemove.Text = "Remove";
            this.toolStripMenuItemRemove.Click += new System.EventHandler(this.ToolStripMenuItemRemoveClick);
            // 
            // propertiesLocationToolStripMenuItem
            // 
            this.propertiesLocationToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.document_info;
            this.propertiesLocationToolStripMenuItem.Name = "propertiesLocationToolStripMenuItem";
            this.propertiesLocationToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.propertiesLocationToolStripMenuItem.Text = "Properties";
            this.propertiesLocationToolStripMenuItem.Click += new System.EventHandler(this.PropertiesLocationToolStripMenuItemClick);
            // 
            // searchLocationToolStripMenuItem
            // 
            this.searchLocationToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folder_find_small;
            this.searchLocationToolStripMenuItem.Name = "searchLocationToolStripMenuItem";
            this.searchLocationToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.searchLocationToolStripMenuItem.Text = "Search";
            this.searchLocationToolStripMenuItem.Click += new System.EventHandler(this.SearchLocationToolStripMenuItemClick);
            // 
            // treeViewContacts
            // 
            this.treeViewContacts.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewContacts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewContacts.ContextMenuStrip = this.contextMenuStripContacts;
            this.treeViewContacts.HideSelection = false;
            this.treeViewContacts.Location = new System.Drawing.Point(12, 69);
            this.treeViewContacts.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.treeViewContacts.Name = "treeViewContacts";
            this.treeViewContacts.Size = new System.Drawing.Size(224, 128);
            this.treeViewContacts.TabIndex = 1;
            this.treeViewContacts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewContactsAfterSelect);
            this.treeViewContacts.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewContactsNodeMouseClick);
            // 
            // contextMenuStripContacts
            // 
            this.contextMenuStripContacts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddContact,
            this.toolStripMenuItemRemoveContact,
            this.toolStripMenuItemPropertiesContact,
            this.searchContactToolStripMenuItem});
            this.contextMenuStripContacts.Name = "contextMenuStripContacts";
            this.contextMenuStripContacts.Size = new System.Drawing.Size(128, 92);
            this.contextMenuStripContacts.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripContactsOpening);
            // 
            // toolStripMenuItemAddContact
            // 
            this.toolStripMenuItemAddContact.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.plus_16;
            this.toolStripMenuItemAddContact.Name = "toolStripMenuItemAddContact";
            this.toolStripMenuItemAddContact.Size = new System.Drawing.Size(127, 22);
            this.toolStripMenuItemAddContact.Text = "Add";
            this.toolStripMenuItemAddContact.Click += new System.EventHandler(this.ToolStripMenuItemAddContactClick);
            // 
            // toolStripMenuItemRemoveContact
            // 
            this.toolStripMenuItemRemoveContact.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.delete_16;
            this.toolStripMenuItemRemoveContact.Name = "toolStripMenuItemRemoveContact";
            this.toolStripMenuItemRemoveContact.Size = new System.Drawing.Size(127, 22);
            this.toolStripMenuItemRemoveContact.Text = "Remove";
            this.toolStripMenuItemRemoveContact.Click += new System.EventHandler(this.ToolStripMenuItemRemoveContactClick);
            // 
            // toolStripMenuItemPropertiesContact
            // 
            this.toolStripMenuItemPropertiesContact.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.document_info;
            this.toolStripMenuItemPropertiesContact.Name = "toolStripMenuItemPropertiesContact";
            this.toolStripMenuItemPropertiesContact.Size = new System.Drawing.Size(127, 22);
            this.toolStripMenuItemPropertiesContact.Text = "Properties";
            this.toolStripMenuItemPropertiesContact.Click += new System.EventHandler(this.ToolStripMenuItemPropertiesContactClick);
            // 
            // searchContactToolStripMenuItem
            // 
            this.searchContactToolStripMenuItem.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folder_find_small;
            this.searchContactToolStripMenuItem.Name = "searchContactToolStripMenuItem";
            this.searchContactToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.searchContactToolStripMenuItem.Text = "Search";
            this.searchContactToolStripMenuItem.Click += new System.EventHandler(this.SearchContactToolStripMenuItemClick);
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonScanDisk,
            this.toolStripButtonProperties,
            this.toolStripButtonRemove,
            this.toolStripSeparator,
            this.toolStripButtonPrint,
            this.toolStripButtonSearch,
            this.toolStripButtonStatistics,
            this.toolStripSeparatorDrive,
            this.toolStripButtonCloseTray,
            this.toolStripButtonEjectTray,
            this.toolStripComboBoxDrives});
            this.toolStrip.Location = new System.Drawing.Point(3, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(526, 39);
            this.toolStrip.TabIndex = 0;
            // 
            // toolStripButtonScanDisk
            // 
            this.toolStripButtonScanDisk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonScanDisk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanDiskToolStripMenuItem,
            this.scanInsertedDiskToolStripMenuItem,
            this.scanRepeatedlyToolStripMenuItem});
            this.toolStripButtonScanDisk.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.plus_32;
            this.toolStripButtonScanDisk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonScanDisk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonScanDisk.Name = "toolStripButtonScanDisk";
            this.toolStripButtonScanDisk.Size = new System.Drawing.Size(48, 36);
            this.toolStripButtonScanDisk.Text = "Scan Disk";
            this.toolStripButtonScanDisk.ButtonClick += new System.EventHandler(this.ToolStripButtonScanDiskClick);
            // 
            // scanDiskToolStripMenuItem
            // 
            this.scanDiskToolStripMenuItem.Name = "scanDiskToolStripMenuItem";
            this.scanDiskToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.scanDiskToolStripMenuItem.Text = "Scan Disk";
            this.scanDiskToolStripMenuItem.Click += new System.EventHandler(this.ToolStripButtonScanDiskClick);
            // 
            // scanInsertedDiskToolStripMenuItem
            // 
            this.scanInsertedDiskToolStripMenuItem.Name = "scanInsertedDiskToolStripMenuItem";
            this.scanInsertedDiskToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.scanInsertedDiskToolStripMenuItem.Text = "Scan Inserted Disk";
            this.scanInsertedDiskToolStripMenuItem.Click += new System.EventHandler(this.ScanInsertedDiskToolStripMenuItemClick);
            // 
            // scanRepeatedlyToolStripMenuItem
            // 
            this.scanRepeatedlyToolStripMenuItem.Name = "scanRepeatedlyToolStripMenuItem";
            this.scanRepeatedlyToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.scanRepeatedlyToolStripMenuItem.Text = "Scan Repeatedly";
            this.scanRepeatedlyToolStripMenuItem.Click += new System.EventHandler(this.ScanRepeatedlyToolStripMenuItem_Click);
            // 
            // toolStripButtonProperties
            // 
            this.toolStripButtonProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonProperties.Enabled = false;
            this.toolStripButtonProperties.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.gear_32;
            this.toolStripButtonProperties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonProperties.Name = "toolStripButtonProperties";
            this.toolStripButtonProperties.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonProperties.Text = "Properties";
            this.toolStripButtonProperties.Click += new System.EventHandler(this.PropertiesDiskToolStripMenuItemClick);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemove.Enabled = false;
            this.toolStripButtonRemove.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.delete_32;
            this.toolStripButtonRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonRemove.Text = "Remove";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.RemoveToolStripMenuItemClick);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.printer;
            this.toolStripButtonPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonPrint.Text = "Print";
            this.toolStripButtonPrint.Click += new System.EventHandler(this.ToolStripButtonPrintClick);
            // 
            // toolStripButtonSearch
            // 
            this.toolStripButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearch.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.folder_find;
            this.toolStripButtonSearch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSearch.Name = "toolStripButtonSearch";
            this.toolStripButtonSearch.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonSearch.Text = "Search";
            this.toolStripButtonSearch.Click += new System.EventHandler(this.ToolStripButtonSearchClick);
            // 
            // toolStripButtonStatistics
            // 
            this.toolStripButtonStatistics.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStatistics.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.statistics_32;
            this.toolStripButtonStatistics.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonStatistics.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStatistics.Name = "toolStripButtonStatistics";
            this.toolStripButtonStatistics.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonStatistics.Text = "Statistics";
            this.toolStripButtonStatistics.Click += new System.EventHandler(this.StatisticsToolStripMenuItemClick);
            // 
            // toolStripSeparatorDrive
            // 
            this.toolStripSeparatorDrive.Name = "toolStripSeparatorDrive";
            this.toolStripSeparatorDrive.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonCloseTray
            // 
            this.toolStripButtonCloseTray.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCloseTray.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.drive_cd_empty;
            this.toolStripButtonCloseTray.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCloseTray.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCloseTray.Name = "toolStripButtonCloseTray";
            this.toolStripButtonCloseTray.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonCloseTray.Text = "Close Tray";
            this.toolStripButtonCloseTray.Click += new System.EventHandler(this.ToolStripButtonCloseTrayClick);
            // 
            // toolStripButtonEjectTray
            // 
            this.toolStripButtonEjectTray.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEjectTray.Image = global::Easy_Disk_Catalog_Maker.Properties.Resources.drive_cd_large;
            this.toolStripButtonEjectTray.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonEjectTray.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEjectTray.Name = "toolStripButtonEjectTray";
            this.toolStripButtonEjectTray.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonEjectTray.Text = "Eject Tray";
            this.toolStripButtonEjectTray.Click += new System.EventHandler(this.ToolStripButtonEjectTrayClick);
            // 
            // toolStripComboBoxDrives
            // 
            this.toolStripComboBoxDrives.Name = "toolStripComboBoxDrives";
            this.toolStripComboBoxDrives.Size = new System.Drawing.Size(200, 39);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog.ShowNewFolderButton = false;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Easy Disk Catalog Maker Database file (*.edcdb)|*.edcdb";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Easy Disk Catalog Maker Database file (*.edcdb)|*.edcdb";
            // 
            // showUpdateNotificationsToolStripMenuItem
            // 
            this.showUpdateNotificationsToolStripMenuItem.CheckOnClick = true;
            this.showUpdateNotificationsToolStripMenuItem.Name = "showUpdateNotificationsToolStripMenuItem";
            this.showUpdateNotificationsToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.showUpdateNotificationsToolStripMenuItem.Text = "Show Update Notifications";
            this.showUpdateNotificationsToolStripMenuItem.Click += new System.EventHandler(this.ShowUpdateNotificationsToolStripMenuItem_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1022, 671);
            this.Controls.Add(this.toolStripContainer);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(640, 511);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Easy Disk Catalog Maker";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMainFormClosing);
            this.Load += new System.EventHandler(this.FormMainLoad);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.panelPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListViewDisks)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.splitContainerExplorer.Panel1.ResumeLayout(false);
            this.splitContainerExplorer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerExplorer)).EndInit();
            this.splitContainerExplorer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListViewFolders)).EndInit();
            this.contextMenuStripFolders.ResumeLayout(false);
            this.panelFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewFiles)).EndInit();
            this.contextMenuStripFiles.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.panelFilter.PerformLayout();
            this.toolStripExplorer.ResumeLayout(false);
            this.toolStripExplorer.PerformLayout();
            this.contextMenuStripCategories.ResumeLayout(false);
            this.contextMenuStripLocations.ResumeLayout(false);
            this.contextMenuStripContacts.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openRecentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compactDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem databaseInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem panesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem categoriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem locationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contactsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem explorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem websiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registrationMenuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem orderOnlineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registrationToolStripMenuItem;
        private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.Panel panelPreview;
        private System.Windows.Forms.RichTextBox richTextBoxPreview;
        private Cyotek.Windows.Forms.ImageBox imageBoxPreview;
        private BrightIdeasSoftware.ObjectListView objectListViewDisks;
        private BrightIdeasSoftware.OLVColumn olvColumnDiskID;
        private BrightIdeasSoftware.OLVColumn olvColumnDiskName;
        private BrightIdeasSoftware.OLVColumn olvColumnFiles;
        private BrightIdeasSoftware.OLVColumn olvColumnFolders;
        private BrightIdeasSoftware.OLVColumn olvColumnDiskSize;
        private BrightIdeasSoftware.OLVColumn olvColumnCapacity;
        private BrightIdeasSoftware.OLVColumn olvColumnFreeSpace;
        private BrightIdeasSoftware.OLVColumn olvColumnFileSystem;
        private BrightIdeasSoftware.OLVColumn olvColumnSerialNumber;
        private BrightIdeasSoftware.OLVColumn olvColumnDiskType;
        private BrightIdeasSoftware.OLVColumn olvColumnLabel;
        private BrightIdeasSoftware.OLVColumn olvColumnCategory;
        private BrightIdeasSoftware.OLVColumn olvColumnLocation;
        private BrightIdeasSoftware.OLVColumn olvColumnLoan;
        private BrightIdeasSoftware.OLVColumn olvColumnScanDate;
        private BrightIdeasSoftware.OLVColumn olvColumnDriveLetter;
        private BrightIdeasSoftware.OLVColumn olvColumnDisksComment;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem renameDiskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesDiskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchDiskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainerExplorer;
        private BrightIdeasSoftware.TreeListView treeListViewFolders;
        private BrightIdeasSoftware.OLVColumn olvFoldersColumnName;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFolders;
        private System.Windows.Forms.ToolStripMenuItem showInExplorerFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchFolderToolStripMenuItem;
        private System.Windows.Forms.Panel panelFiles;
        private BrightIdeasSoftware.ObjectListView listViewFiles;
        private BrightIdeasSoftware.OLVColumn olvColumnName;
        private BrightIdeasSoftware.OLVColumn olvColumnSize;
        private BrightIdeasSoftware.OLVColumn olvColumnType;
        private BrightIdeasSoftware.OLVColumn olvColumnModified;
        private BrightIdeasSoftware.OLVColumn olvColumnComment;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFiles;
        private System.Windows.Forms.ToolStripMenuItem showInExplorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previewInExplorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFileProperties;
        private System.Windows.Forms.ToolStripMenuItem searchFileFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileToolStripMenuItem;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.ToolStrip toolStripExplorer;
        private System.Windows.Forms.ToolStripButton toolStripButtonUp;
        private Easy_Disk_Catalog_Maker.ToolStripFilterTextBox toolStripFilterTextBoxFiles;
        private System.Windows.Forms.TreeView treeViewCategories;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripCategories;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeCategoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesCategoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchCategoryToolStripMenuItem;
        private System.Windows.Forms.TreeView treeViewLocations;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLocations;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddLocation;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemove;
        private System.Windows.Forms.ToolStripMenuItem propertiesLocationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchLocationToolStripMenuItem;
        private System.Windows.Forms.TreeView treeViewContacts;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripContacts;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddContact;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveContact;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPropertiesContact;
        private System.Windows.Forms.ToolStripMenuItem searchContactToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonScanDisk;
        private System.Windows.Forms.ToolStripMenuItem scanDiskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanInsertedDiskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanRepeatedlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonProperties;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonSearch;
        private System.Windows.Forms.ToolStripButton toolStripButtonStatistics;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDrive;
        private System.Windows.Forms.ToolStripButton toolStripButtonCloseTray;
        private System.Windows.Forms.ToolStripButton toolStripButtonEjectTray;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxDrives;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripMenuItem showUpdateNotificationsToolStripMenuItem;
    }
}
