/*
 * Shows the disks that may duplicate the one being catalogued and lets the user pick one to
 * update. The constructor stores the candidates and builds the controls. The Load handler sets up
 * how the columns are formatted and fills the list. The OK handler sets SelectedDisk and closes
 * with DialogResult.OK. Cancel and Ignore close through their designer-assigned DialogResult
 * values and leave SelectedDisk null. Callers must pass at least one disk, because both handlers
 * read the first element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker;

public class DuplicateDisk : Form
{
    /// <summary>
    /// Candidate disks in the order the caller supplied; the first one is preselected on load.
    /// </summary>
    private readonly Disk[] _disks;
    private IContainer components;
    private SplitContainer splitContainer;
    private Button buttonCancel;
    private Button buttonIgnore;
    private Button buttonOK;
    private ObjectListView objectListViewDisks;
    private OLVColumn olvColumnDiskID;
    private OLVColumn olvColumnDiskName;
    private OLVColumn olvColumnFiles;
    private OLVColumn olvColumnFolders;
    private OLVColumn olvColumnDiskSize;
    private OLVColumn olvColumnCapacity;
    private OLVColumn olvColumnFreeSpace;
    private OLVColumn olvColumnFileSystem;
    private OLVColumn olvColumnSerialNumber;
    private OLVColumn olvColumnDiskType;
    private OLVColumn olvColumnLabel;
    private OLVColumn olvColumnCategory;
    private OLVColumn olvColumnLocation;
    private OLVColumn olvColumnLoan;
    private OLVColumn olvColumnScanDate;
    private OLVColumn olvColumnDriveLetter;
    private OLVColumn olvColumnDisksComment;
    private PictureBox pictureBox;
    private Label labelTitle;

    public DuplicateDisk(Disk[] disks)
    {
        _disks = disks;
        InitializeComponent();
        HelperMethods.FixFonts(this);
    }

    public Disk SelectedDisk { get; private set; }

    private void DuplicateDiskLoad(object sender, EventArgs e)
    {
        // With a single candidate, the title switches to the singular wording from the resources.
        if (_disks.Length < 2)
            labelTitle.Text = Resources.Possible_duplicate_of_disk;

        olvColumnDiskSize.AspectToStringConverter = HelperMethods.GetSize;
        olvColumnCapacity.AspectToStringConverter = HelperMethods.GetSize;
        olvColumnFreeSpace.AspectToStringConverter = HelperMethods.GetSize;

        // InvariantCulture's NumberFormat is read-only, so it is cloned before being changed. With
        // zero decimal digits, the "n" format adds group separators only: 12345 becomes "12,345".
        var numberFormatInfo = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        numberFormatInfo.NumberDecimalDigits = 0;

        olvColumnFolders.AspectGetter +=
            rowObject => ((Disk)rowObject).TotalFolders.ToString("n", numberFormatInfo);

        olvColumnFiles.AspectGetter += rowObject => ((Disk)rowObject).TotalFiles.ToString("n", numberFormatInfo);

        // Grouping truncates scan dates to the first day of their month, so a disk scanned on 17
        // March joins the 1 March group.
        olvColumnScanDate.GroupKeyGetter = rowObject =>
        {
            var disk = (Disk)rowObject;
            return new DateTime(disk.ScanDate.Year, disk.ScanDate.Month, 1);
        };

        // An ID of 0 means no category and shows as an empty cell; any other ID is looked up for
        // its path. The Location column below does the same.
        olvColumnCategory.AspectToStringConverter = value => (long)value == 0 ? "" : Group.Categories[(long)value].Path;

        olvColumnLocation.AspectToStringConverter = value => (long)value == 0 ? "" : Group.Locations[(long)value].Path;

        olvColumnScanDate.GroupKeyToTitleConverter = key => ((DateTime)key).ToLongDateString();

        objectListViewDisks.SetObjects(_disks);
        objectListViewDisks.SelectObject(_disks[0]);
        objectListViewDisks.Select();
    }

    private void ButtonOkClick(object sender, EventArgs e)
    {
        // With one candidate, OK returns that disk whatever the selection state.
        if (_disks.Length.Equals(1))
        {
            SelectedDisk = _disks[0];
            DialogResult = DialogResult.OK;
            Close();
            return;
        }

        if (objectListViewDisks.SelectedObject != null)
        {
            SelectedDisk = (Disk)objectListViewDisks.SelectedObject;
            DialogResult = DialogResult.OK;
            Close();
            return;
        }

        // With several candidates and nothing selected, the dialog stays open and asks for a
        // selection.
        MessageBox.Show(Resources.Please_select_disk_to_update_from_the_list
            , Resources.Select_Disk, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        splitContainer = new System.Windows.Forms.SplitContainer();
        pictureBox = new System.Windows.Forms.PictureBox();
        labelTitle = new System.Windows.Forms.Label();
        objectListViewDisks = new BrightIdeasSoftware.ObjectListView();
        olvColumnDiskID = new BrightIdeasSoftware.OLVColumn();
        olvColumnDiskName = new BrightIdeasSoftware.OLVColumn();
        olvColumnFiles = new BrightIdeasSoftware.OLVColumn();
        olvColumnFolders = new BrightIdeasSoftware.OLVColumn();
        olvColumnDiskSize = new BrightIdeasSoftware.OLVColumn();
        olvColumnCapacity = new BrightIdeasSoftware.OLVColumn();
        olvColumnFreeSpace = new BrightIdeasSoftware.OLVColumn();
        olvColumnFileSystem = new BrightIdeasSoftware.OLVColumn();
        olvColumnSerialNumber = new BrightIdeasSoftware.OLVColumn();
        olvColumnDiskType = new BrightIdeasSoftware.OLVColumn();
        olvColumnLabel = new BrightIdeasSoftware.OLVColumn();
        olvColumnCategory = new BrightIdeasSoftware.OLVColumn();
        olvColumnLocation = new BrightIdeasSoftware.OLVColumn();
        olvColumnLoan = new BrightIdeasSoftware.OLVColumn();
        olvColumnScanDate = new BrightIdeasSoftware.OLVColumn();
        olvColumnDriveLetter = new BrightIdeasSoftware.OLVColumn();
        olvColumnDisksComment = new BrightIdeasSoftware.OLVColumn();
        buttonCancel = new System.Windows.Forms.Button();
        buttonIgnore = new System.Windows.Forms.Button();
        buttonOK = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
        splitContainer.Panel1.SuspendLayout();
        splitContainer.Panel2.SuspendLayout();
        splitContainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
        ((System.ComponentModel.ISupportInitialize)objectListViewDisks).BeginInit();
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
        // 
        // splitContainer.Panel2
        // 
        splitContainer.Panel2.Controls.Add(objectListViewDisks);
        splitContainer.Panel2.Controls.Add(buttonCancel);
        splitContainer.Panel2.Controls.Add(buttonIgnore);
        splitContainer.Panel2.Controls.Add(buttonOK);
        splitContainer.Size = new System.Drawing.Size(883, 469);
        splitContainer.SplitterDistance = 72;
        splitContainer.SplitterWidth = 1;
        splitContainer.TabIndex = 0;
        // 
        // pictureBox
        // 
        pictureBox.Image = Resources.document_copies;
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
        labelTitle.Location = new System.Drawing.Point(73, 27);
        labelTitle.Name = "labelTitle";
        labelTitle.Size = new System.Drawing.Size(193, 21);
        labelTitle.TabIndex = 0;
        labelTitle.Text = "Possible duplicates of disk.";
        // 
        // objectListViewDisks
        // 
        objectListViewDisks.AllColumns.Add(olvColumnDiskID);
        objectListViewDisks.AllColumns.Add(olvColumnDiskName);
        objectListViewDisks.AllColumns.Add(olvColumnFiles);
        objectListViewDisks.AllColumns.Add(olvColumnFolders);
        objectListViewDisks.AllColumns.Add(olvColumnDiskSize);
        objectListViewDisks.AllColumns.Add(olvColumnCapacity);
        objectListViewDisks.AllColumns.Add(olvColumnFreeSpace);
        objectListViewDisks.AllColumns.Add(olvColumnFileSystem);
        objectListViewDisks.AllColumns.Add(olvColumnSerialNumber);
        objectListViewDisks.AllColumns.Add(olvColumnDiskType);
        objectListViewDisks.AllColumns.Add(olvColumnLabel);
        objectListViewDisks.AllColumns.Add(olvColumnCategory);
        objectListViewDisks.AllColumns.Add(olvColumnLocation);
        objectListViewDisks.AllColumns.Add(olvColumnLoan);
        objectListViewDisks.AllColumns.Add(olvColumnScanDate);
        objectListViewDisks.AllColumns.Add(olvColumnDriveLetter);
        objectListViewDisks.AllColumns.Add(olvColumnDisksComment);
        objectListViewDisks.AlternateRowBackColor = System.Drawing.Color.White;
        objectListViewDisks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
        {
            olvColumnDiskID, olvColumnDiskName, olvColumnFiles, olvColumnFolders, olvColumnDiskSize, olvColumnCapacity,
            olvColumnFreeSpace, olvColumnFileSystem, olvColumnSerialNumber, olvColumnDiskType, olvColumnLabel,
            olvColumnCategory, olvColumnLocation, olvColumnLoan, olvColumnScanDate, olvColumnDriveLetter,
            olvColumnDisksComment
        });
        objectListViewDisks.Cursor = System.Windows.Forms.Cursors.Default;
        objectListViewDisks.EmptyListMsg = "No disks in the database.";
        objectListViewDisks.FullRowSelect = true;
        objectListViewDisks.HideSelection = false;
        objectListViewDisks.Location = new System.Drawing.Point(-1, 4);
        objectListViewDisks.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        objectListViewDisks.Name = "objectListViewDisks";
        objectListViewDisks.SelectAllOnControlA = false;
        objectListViewDisks.ShowCommandMenuOnRightClick = true;
        objectListViewDisks.ShowGroups = false;
        objectListViewDisks.Size = new System.Drawing.Size(883, 348);
        objectListViewDisks.TabIndex = 0;
        objectListViewDisks.UseCompatibleStateImageBehavior = false;
        objectListViewDisks.UseExplorerTheme = true;
        objectListViewDisks.UseFilterIndicator = true;
        objectListViewDisks.UseFiltering = true;
        objectListViewDisks.UseHotItem = true;
        objectListViewDisks.UseTranslucentHotItem = true;
        objectListViewDisks.UseTranslucentSelection = true;
        objectListViewDisks.View = System.Windows.Forms.View.Details;
        // 
        // olvColumnDiskID
        // 
        olvColumnDiskID.AspectName = "ID";
        olvColumnDiskID.Groupable = false;
        olvColumnDiskID.IsEditable = false;
        olvColumnDiskID.Text = "Disk ID";
        // 
        // olvColumnDiskName
        // 
        olvColumnDiskName.AspectName = "Name";
        olvColumnDiskName.Hideable = false;
        olvColumnDiskName.Text = "Name";
        olvColumnDiskName.UseInitialLetterForGroup = true;
        olvColumnDiskName.Width = 150;
        // 
        // olvColumnFiles
        // 
        olvColumnFiles.AspectName = "TotalFiles";
        olvColumnFiles.Groupable = false;
        olvColumnFiles.IsEditable = false;
        olvColumnFiles.Text = "Files";
        // 
        // olvColumnFolders
        // 
        olvColumnFolders.AspectName = "TotalFolders";
        olvColumnFolders.Groupable = false;
        olvColumnFolders.IsEditable = false;
        olvColumnFolders.Text = "Folders";
        // 
        // olvColumnDiskSize
        // 
        olvColumnDiskSize.AspectName = "Size";
        olvColumnDiskSize.Groupable = false;
        olvColumnDiskSize.IsEditable = false;
        olvColumnDiskSize.Text = "Size";
        olvColumnDiskSize.Width = 100;
        // 
        // olvColumnCapacity
        // 
        olvColumnCapacity.AspectName = "Capacity";
        olvColumnCapacity.Groupable = false;
        olvColumnCapacity.IsEditable = false;
        olvColumnCapacity.Text = "Capacity";
        olvColumnCapacity.Width = 100;
        // 
        // olvColumnFreeSpace
        // 
        olvColumnFreeSpace.AspectName = "FreeSpace";
        olvColumnFreeSpace.Groupable = false;
        olvColumnFreeSpace.IsEditable = false;
        olvColumnFreeSpace.Text = "Free Space";
        olvColumnFreeSpace.Width = 100;
        // 
        // olvColumnFileSystem
        // 
        olvColumnFileSystem.AspectName = "FileSystem";
        olvColumnFileSystem.IsEditable = false;
        olvColumnFileSystem.Text = "File System";
        olvColumnFileSystem.Width = 125;
        // 
        // olvColumnSerialNumber
        // 
        olvColumnSerialNumber.AspectName = "SerialNumber";
        olvColumnSerialNumber.IsEditable = false;
        olvColumnSerialNumber.Text = "Serial Number";
        olvColumnSerialNumber.Width = 125;
        // 
        // olvColumnDiskType
        // 
        olvColumnDiskType.AspectName = "DiskType";
        olvColumnDiskType.IsEditable = false;
        olvColumnDiskType.Text = "Type";
        olvColumnDiskType.Width = 125;
        // 
        // olvColumnLabel
        // 
        olvColumnLabel.AspectName = "Label";
        olvColumnLabel.IsEditable = false;
        olvColumnLabel.Text = "Label";
        olvColumnLabel.UseInitialLetterForGroup = true;
        olvColumnLabel.Width = 150;
        // 
        // olvColumnCategory
        // 
        olvColumnCategory.AspectName = "CategoryID";
        olvColumnCategory.IsEditable = false;
        olvColumnCategory.Text = "Category";
        olvColumnCategory.Width = 100;
        // 
        // olvColumnLocation
        // 
        olvColumnLocation.AspectName = "LocationID";
        olvColumnLocation.IsEditable = false;
        olvColumnLocation.Text = "Location";
        olvColumnLocation.Width = 100;
        // 
        // olvColumnLoan
        // 
        olvColumnLoan.AspectName = "Loan";
        olvColumnLoan.IsEditable = false;
        olvColumnLoan.Text = "Loan";
        olvColumnLoan.Width = 100;
        // 
        // olvColumnScanDate
        // 
        olvColumnScanDate.AspectName = "ScanDate";
        olvColumnScanDate.IsEditable = false;
        olvColumnScanDate.Text = "Scan Date";
        olvColumnScanDate.Width = 200;
        // 
        // olvColumnDriveLetter
        // 
        olvColumnDriveLetter.AspectName = "DriveLetter";
        olvColumnDriveLetter.IsEditable = false;
        olvColumnDriveLetter.Text = "DriveLetter"; 
        // 
        // olvColumnDisksComment
        // 
        olvColumnDisksComment.AspectName = "Comment";
        olvColumnDisksComment.Groupable = false;
        olvColumnDisksComment.Text = "Comment";
        olvColumnDisksComment.Width = 200;
        // 
        // buttonCancel
        // 
        buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        buttonCancel.Location = new System.Drawing.Point(752, 359);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(119, 25);
        buttonCancel.TabIndex = 3;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        // 
        // buttonIgnore
        // 
        buttonIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
        buttonIgnore.Location = new System.Drawing.Point(627, 359);
        buttonIgnore.Name = "buttonIgnore";
        buttonIgnore.Size = new System.Drawing.Size(119, 25);
        buttonIgnore.TabIndex = 2;
        buttonIgnore.Text = "Ignore";
        buttonIgnore.UseVisualStyleBackColor = true;
        // 
        // buttonOK
        // 
        buttonOK.Location = new System.Drawing.Point(502, 359);
        buttonOK.Name = "buttonOK";
        buttonOK.Size = new System.Drawing.Size(119, 25);
        buttonOK.TabIndex = 1;
        buttonOK.Text = "Update Disk";
        buttonOK.UseVisualStyleBackColor = true;
        buttonOK.Click += ButtonOkClick;
        // 
        // DuplicateDisk
        // 
        AcceptButton = buttonOK;
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new System.Drawing.Size(883, 469);
        Controls.Add(splitContainer);
        Font = new System.Drawing.Font("Segoe UI", 9F);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DuplicateDisk";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "Duplicate Disk";
        Load += DuplicateDiskLoad;
        splitContainer.Panel1.ResumeLayout(false);
        splitContainer.Panel1.PerformLayout();
        splitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
        splitContainer.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)objectListViewDisks).EndInit();
        ResumeLayout(false);
    }
}
