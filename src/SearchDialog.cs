/*
 * Searches the catalog's files and folders whose name or alias matches a wildcard pattern, limited
 * to a scope. Each constructor sets _scope, an SQL condition, and the parameters it needs. Search
 * adds the search text, runs one query over both tables joined to their disks and maps the rows to
 * SearchResults. The Search button lists the results with icons cached by type name, and the
 * context menu opens Explorer, the preview or the metadata of the selected result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Finds catalogued files and folders by name or alias with * and ? wildcards, within all disks,
/// a category or location and its subgroups, the disks lent to a contact, a disk or a folder.
/// </summary>
public class SearchDialog : Form
{
    // The scope as a condition on the searched rows' DiskID and Path, with its parameters.
    private string _scope = "1 = 1";
    private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
    private IContainer components;
    private SplitContainer splitContainer;
    private PictureBox pictureBox;
    private Label labelTitle;
    private TextBox textBoxSearch;
    private Button buttonSearch;
    private ObjectListView objectListViewResults;
    private OLVColumn olvColumnName;
    private OLVColumn olvColumnPath;
    private OLVColumn olvColumnDisk;
    private OLVColumn olvColumnSize;
    private OLVColumn olvColumnType;
    private OLVColumn olvColumnModified;
    private OLVColumn olvColumnComment;
    private ImageList imageListTypes;
    private Label labelCount;
    private ContextMenuStrip contextMenuStripResults;
    private ToolStripMenuItem showInExplorerToolStripMenuItem;
    private ToolStripMenuItem previewToolStripMenuItem;
    private ToolStripMenuItem metadataToolStripMenuItem;

    public SearchDialog()
    {
        InitializeComponent();
        HelperMethods.FixFonts(this);
    }

    public SearchDialog(Group group) : this()
    {
        // Category and location groups differ only in their table and the Disks column.
        var table = group.GroupType.Equals(Group.GroupBy.Category) ? "Categories" : "Locations";
        var column = group.GroupType.Equals(Group.GroupBy.Category) ? "CategoryID" : "LocationID";
        // The recursive query collects the group's ID and every descendant's ID through ParentID,
        // so disks in subgroups match too. Group 3 with child 5 and grandchild 8 gives 3, 5 and 8.
        _scope = $"DiskID IN (SELECT id FROM Disks WHERE {column} IN (WITH RECURSIVE g(id) AS " +
                 $"(SELECT @id UNION SELECT t.id FROM {table} t JOIN g ON t.ParentID = g.id) SELECT id FROM g))";
        _parameters["@id"] = group.ID;
        labelTitle.Text = "Search in " + group.Path;
    }

    /// <summary>
    /// scope is a Contact, a Disk or a FileSystemObject: a folder is searched with what lies under
    /// it, and a file's name is searched for in all disks. imageList holds the results' type icons.
    /// </summary>
    public SearchDialog(object scope, ImageList imageList) : this()
    {
        // Without a list, the form's own imageListTypes stays in use.
        if (imageList != null) objectListViewResults.SmallImageList = imageList;
        switch (scope)
        {
            case Contact contact:
                // Disks whose LoanID refers to a loan of this contact.
                _scope = "DiskID IN (SELECT id FROM Disks WHERE LoanID IN (SELECT id FROM Loan WHERE ContactID = @id))";
                _parameters["@id"] = contact.ID;
                labelTitle.Text = "Search in the disks lent to " + contact.Name;
                break;
            case Disk disk:
                _scope = "DiskID = @id";
                _parameters["@id"] = disk.ID;
                labelTitle.Text = "Search in " + disk.Name;
                break;
            // The folder tree's root (ID 0, no Path) is the disk itself.
            case FileSystemObject { IsFolder: true, ID: 0 } root:
                _scope = "DiskID = @id";
                _parameters["@id"] = root.DiskID;
                labelTitle.Text = "Search in " + root.Name;
                break;
            case FileSystemObject { IsFolder: true } folder:
                // Matches the folder itself and every path that starts with it plus either
                // separator, so for C:\Data, C:\Data\x.txt matches but C:\Database does not.
                _scope = @"DiskID = @id AND (Path = @path OR substr(Path, 1, length(@path) + 1) IN (@path || '\', @path || '/'))";
                _parameters["@id"] = folder.DiskID;
                // Trimmed so the separator added in SQL isn't doubled, and escaped the same way
                // stored paths are.
                _parameters["@path"] = SecurityElement.Escape(folder.Path.TrimEnd('\\', '/'));
                labelTitle.Text = "Search in " + folder.Path;
                break;
            case FileSystemObject file:
                // A file scope keeps the all-disks scope and fills in the name; Load then starts
                // the search.
                textBoxSearch.Text = file.Name;
                break;
        }
    }

    /// <summary>
    /// Returns the files and folders in scope whose name or alias matches text, or null for an
    /// empty text. Names are stored escaped, so the text is escaped the same way.
    /// </summary>
    public List<SearchResults> Search(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;

        // A literal \, % or _ is escaped for LIKE before * and ? become its % and _.
        _parameters["@text"] = SecurityElement.Escape(text).Replace(@"\", @"\\").Replace("%", @"\%")
            .Replace("_", @"\_").Replace('*', '%').Replace('?', '_');
        // UNION ALL lines both tables up with an IsFolder flag and null preview and metadata for
        // folders, and the join adds each disk's name. The pattern a*.txt becomes a%.txt, while
        // 50_off is searched literally as 50\_off.
        var query = "SELECT s.*, d.Name AS DiskName FROM (" +
                    "SELECT 0 AS IsFolder, DiskID, Name, Alias, Type, Size, Path, Modified, Comment, Preview, Metadata FROM Files UNION ALL " +
                    "SELECT 1, DiskID, Name, Alias, Type, Size, Path, Modified, Comment, NULL, NULL FROM Folders) s JOIN Disks d ON d.id = s.DiskID " +
                    @"WHERE (s.Name LIKE @text ESCAPE '\' OR s.Alias LIKE @text ESCAPE '\') AND " + _scope + " ORDER BY s.Path";

        // Stored values come back escaped and are restored with RetrieveOriginal; a blank alias
        // falls back to the name.
        return new SQLiteDatabase(false).GetDataTable(query, _parameters).Rows.Cast<DataRow>().Select(row =>
        {
            var extension = SQLiteDatabase.RetrieveOriginal(row["Type"].ToString());
            var isFolder = Convert.ToBoolean(row["IsFolder"]);
            return new SearchResults
            {
                Name = SQLiteDatabase.RetrieveOriginal(row["Alias"].ToString().Trim().Equals("") ? row["Name"].ToString() : row["Alias"].ToString()),
                Path = SQLiteDatabase.RetrieveOriginal(row["Path"].ToString()),
                DiskID = Convert.ToInt64(row["DiskID"]),
                DiskName = SQLiteDatabase.RetrieveOriginal(row["DiskName"].ToString()),
                Size = Convert.ToInt64(row["Size"]),
                Extension = extension,
                // Folders are "File Folder" unless they are archives, which keep their extension.
                Type = isFolder && !extension.StartsWith(".") ? extension : FileSystemObject.GetType(extension),
                Modified = Convert.ToDateTime(row["Modified"]),
                Comment = SQLiteDatabase.RetrieveOriginal(row["Comment"].ToString()),
                IsFolder = isFolder,
                Preview = FileSystemObject.CreateAbsolutePreviewPath(SQLiteDatabase.RetrieveOriginal(row["Preview"].ToString())),
                Metadata = SQLiteDatabase.RetrieveOriginal(row["Metadata"].ToString())
            };
        }).ToList();
    }

    private void SearchDialogLoad(object sender, EventArgs e)
    {
        olvColumnSize.AspectToStringConverter = HelperMethods.GetSize;
        // A file's search starts at once with its name.
        if (textBoxSearch.Text.Length > 0) ButtonSearchClick(sender, e);
    }

    private void ButtonSearchClick(object sender, EventArgs e)
    {
        var results = Search(textBoxSearch.Text);
        if (results == null)
        {
            MessageBox.Show("Please enter a name to search for. * and ? can stand for any characters.", "Search",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Icons are keyed by type name, as in the file list.
        var images = objectListViewResults.SmallImageList.Images;
        foreach (var result in results)
        {
            // Each type's icon is added once: folders get the folder image and other types the
            // small icon for their extension.
            if (!images.ContainsKey(result.Type))
                images.Add(result.Type, result.Type.Equals("File Folder") ? Resources.folder
                    : FileSystemObject.GetIcon(result.Extension, FileSystemObject.IconSize.Small));
        }

        objectListViewResults.SetObjects(results);
        labelCount.Text = $"{results.Count} files and folders found.";
    }

    private void ContextMenuStripResultsOpening(object sender, CancelEventArgs e)
    {
        var result = objectListViewResults.SelectedObject as SearchResults;
        // The menu doesn't open without a selection. Preview is enabled only when the preview file
        // exists, and Metadata only when the metadata isn't blank.
        e.Cancel = result == null;
        previewToolStripMenuItem.Enabled = File.Exists(result?.Preview);
        metadataToolStripMenuItem.Enabled = !string.IsNullOrWhiteSpace(result?.Metadata);
    }

    private void ShowInExplorerToolStripMenuItemClick(object sender, EventArgs e)
    {
        var result = (SearchResults)objectListViewResults.SelectedObject;
        // Uses the loaded disk list if there is one, else reads it from the catalog, to find the
        // result's disk for Explorer.
        HelperMethods.OpenExplorer(result.Path, (Disk.Disks ?? Disk.GetDisks()).First(disk => disk.ID == result.DiskID));
    }

    private void PreviewToolStripMenuItemClick(object sender, EventArgs e)
    {
        new PreviewDialog((SearchResults)objectListViewResults.SelectedObject).ShowDialog();
    }

    private void MetadataToolStripMenuItemClick(object sender, EventArgs e)
    {
        new MetadataDialog((SearchResults)objectListViewResults.SelectedObject).ShowDialog();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        splitContainer = new System.Windows.Forms.SplitContainer();
        pictureBox = new System.Windows.Forms.PictureBox();
        labelTitle = new System.Windows.Forms.Label();
        textBoxSearch = new System.Windows.Forms.TextBox();
        buttonSearch = new System.Windows.Forms.Button();
        objectListViewResults = new BrightIdeasSoftware.ObjectListView();
        olvColumnName = new BrightIdeasSoftware.OLVColumn();
        olvColumnPath = new BrightIdeasSoftware.OLVColumn();
        olvColumnDisk = new BrightIdeasSoftware.OLVColumn();
        olvColumnSize = new BrightIdeasSoftware.OLVColumn();
        olvColumnType = new BrightIdeasSoftware.OLVColumn();
        olvColumnModified = new BrightIdeasSoftware.OLVColumn();
        olvColumnComment = new BrightIdeasSoftware.OLVColumn();
        imageListTypes = new System.Windows.Forms.ImageList(components);
        labelCount = new System.Windows.Forms.Label();
        contextMenuStripResults = new System.Windows.Forms.ContextMenuStrip(components);
        showInExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        previewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        metadataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        ((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
        splitContainer.Panel1.SuspendLayout();
        splitContainer.Panel2.SuspendLayout();
        splitContainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)objectListViewResults).BeginInit();
        contextMenuStripResults.SuspendLayout();
        SuspendLayout();
        // 
        // splitContainer
        // 
        splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        splitContainer.IsSplitterFixed = true;
        splitContainer.Location = new System.Drawing.Point(0, 0);
        splitContainer.Name = "splitContainer";
        splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContainer.Panel1
        // 
        splitContainer.Panel1.BackColor = System.Drawing.Color.AliceBlue;
        splitContainer.Panel1.Controls.Add(pictureBox);
        splitContainer.Panel1.Controls.Add(labelTitle);
        splitContainer.Panel1.Controls.Add(textBoxSearch);
        splitContainer.Panel1.Controls.Add(buttonSearch);
        // 
        // splitContainer.Panel2
        // 
        splitContainer.Panel2.Controls.Add(objectListViewResults);
        splitContainer.Panel2.Controls.Add(labelCount);
        splitContainer.Size = new System.Drawing.Size(883, 469);
        splitContainer.SplitterDistance = 80;
        splitContainer.SplitterWidth = 1;
        splitContainer.TabIndex = 0;
        // 
        // pictureBox
        // 
        pictureBox.Image = Resources.folder_find;
        pictureBox.Location = new System.Drawing.Point(17, 14);
        pictureBox.Name = "pictureBox";
        pictureBox.Size = new System.Drawing.Size(50, 50);
        pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        pictureBox.TabIndex = 3;
        pictureBox.TabStop = false;
        // 
        // labelTitle
        // 
        labelTitle.AutoSize = true;
        labelTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        labelTitle.Location = new System.Drawing.Point(73, 10);
        labelTitle.Name = "labelTitle";
        labelTitle.TabIndex = 2;
        labelTitle.Text = "Search in all disks";
        // 
        // textBoxSearch
        // 
        textBoxSearch.Location = new System.Drawing.Point(77, 42);
        textBoxSearch.Name = "textBoxSearch";
        textBoxSearch.Size = new System.Drawing.Size(600, 23);
        textBoxSearch.TabIndex = 0;
        // 
        // buttonSearch
        // 
        buttonSearch.Location = new System.Drawing.Point(690, 41);
        buttonSearch.Name = "buttonSearch";
        buttonSearch.Size = new System.Drawing.Size(119, 25);
        buttonSearch.TabIndex = 1;
        buttonSearch.Text = "Search";
        buttonSearch.UseVisualStyleBackColor = true;
        buttonSearch.Click += ButtonSearchClick;
        // 
        // objectListViewResults
        // 
        objectListViewResults.AllColumns.Add(olvColumnName);
        objectListViewResults.AllColumns.Add(olvColumnPath);
        objectListViewResults.AllColumns.Add(olvColumnDisk);
        objectListViewResults.AllColumns.Add(olvColumnSize);
        objectListViewResults.AllColumns.Add(olvColumnType);
        objectListViewResults.AllColumns.Add(olvColumnModified);
        objectListViewResults.AllColumns.Add(olvColumnComment);
        objectListViewResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
        {
            olvColumnName, olvColumnPath, olvColumnDisk, olvColumnSize, olvColumnType, olvColumnModified, olvColumnComment
        });
        objectListViewResults.ContextMenuStrip = contextMenuStripResults;
        objectListViewResults.Dock = System.Windows.Forms.DockStyle.Fill;
        objectListViewResults.EmptyListMsg = "No files or folders found.";
        objectListViewResults.FullRowSelect = true;
        objectListViewResults.HideSelection = false;
        objectListViewResults.MultiSelect = false;
        objectListViewResults.Name = "objectListViewResults";
        objectListViewResults.ShowGroups = false;
        objectListViewResults.SmallImageList = imageListTypes;
        objectListViewResults.TabIndex = 0;
        objectListViewResults.UseCompatibleStateImageBehavior = false;
        objectListViewResults.View = System.Windows.Forms.View.Details;
        // 
        // olvColumnName
        // 
        olvColumnName.AspectName = "Name";
        olvColumnName.ImageAspectName = "Type";
        olvColumnName.IsEditable = false;
        olvColumnName.Text = "Name";
        olvColumnName.Width = 200;
        // 
        // olvColumnPath
        // 
        olvColumnPath.AspectName = "Path";
        olvColumnPath.IsEditable = false;
        olvColumnPath.Text = "Path";
        olvColumnPath.Width = 250;
        // 
        // olvColumnDisk
        // 
        olvColumnDisk.AspectName = "DiskName";
        olvColumnDisk.IsEditable = false;
        olvColumnDisk.Text = "Disk";
        olvColumnDisk.Width = 100;
        // 
        // olvColumnSize
        // 
        olvColumnSize.AspectName = "Size";
        olvColumnSize.IsEditable = false;
        olvColumnSize.Text = "Size";
        olvColumnSize.Width = 80;
        // 
        // olvColumnType
        // 
        olvColumnType.AspectName = "Type";
        olvColumnType.IsEditable = false;
        olvColumnType.Text = "Type";
        olvColumnType.Width = 100;
        // 
        // olvColumnModified
        // 
        olvColumnModified.AspectName = "Modified";
        olvColumnModified.IsEditable = false;
        olvColumnModified.Text = "Modified";
        olvColumnModified.Width = 125;
        // 
        // olvColumnComment
        // 
        olvColumnComment.AspectName = "Comment";
        olvColumnComment.FillsFreeSpace = true;
        olvColumnComment.IsEditable = false;
        olvColumnComment.Text = "Comment";
        olvColumnComment.Width = 150;
        // 
        // imageListTypes
        // 
        imageListTypes.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        imageListTypes.ImageSize = new System.Drawing.Size(16, 16);
        // 
        // labelCount
        // 
        labelCount.Dock = System.Windows.Forms.DockStyle.Bottom;
        labelCount.Name = "labelCount";
        labelCount.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
        labelCount.Size = new System.Drawing.Size(883, 22);
        labelCount.TabIndex = 1;
        labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // contextMenuStripResults
        // 
        contextMenuStripResults.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
        {
            showInExplorerToolStripMenuItem, previewToolStripMenuItem, metadataToolStripMenuItem
        });
        contextMenuStripResults.Name = "contextMenuStripResults";
        contextMenuStripResults.Opening += ContextMenuStripResultsOpening;
        // 
        // showInExplorerToolStripMenuItem
        // 
        showInExplorerToolStripMenuItem.Image = Resources.folders_explorer;
        showInExplorerToolStripMenuItem.Name = "showInExplorerToolStripMenuItem";
        showInExplorerToolStripMenuItem.Text = "Show in Explorer";
        showInExplorerToolStripMenuItem.Click += ShowInExplorerToolStripMenuItemClick;
        // 
        // previewToolStripMenuItem
        // 
        previewToolStripMenuItem.Image = Resources.page_find;
        previewToolStripMenuItem.Name = "previewToolStripMenuItem";
        previewToolStripMenuItem.Text = "Preview";
        previewToolStripMenuItem.Click += PreviewToolStripMenuItemClick;
        // 
        // metadataToolStripMenuItem
        // 
        metadataToolStripMenuItem.Image = Resources.metadata;
        metadataToolStripMenuItem.Name = "metadataToolStripMenuItem";
        metadataToolStripMenuItem.Text = "Metadata";
        metadataToolStripMenuItem.Click += MetadataToolStripMenuItemClick;
        // 
        // SearchDialog
        // 
        AcceptButton = buttonSearch;
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(883, 469);
        Controls.Add(splitContainer);
        Font = new System.Drawing.Font("Segoe UI", 9F);
        MinimizeBox = false;
        Name = "SearchDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "Search";
        Load += SearchDialogLoad;
        splitContainer.Panel1.ResumeLayout(false);
        splitContainer.Panel1.PerformLayout();
        splitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
        splitContainer.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)objectListViewResults).EndInit();
        contextMenuStripResults.ResumeLayout(false);
        ResumeLayout(false);
    }
}
