/*
 * A dialog that shows a Disk's scanned details in a two-column list and lets the user change its
 * name, category, location and comment. The constructor fills the controls from the Disk.
 * ButtonOkClick writes the four edited fields to the Disks row by id, and copies them into the
 * same Disk object only after the update changed a row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Shows a disk's fields and edits its name, category, location and comment. OK saves them to the
/// catalog and to the disk object.
/// </summary>
public class DiskProperties : Form
{
    private readonly Disk _disk;
    private TextBox textBoxName;
    private ComboTreeBox comboTreeBoxCategories;
    private ComboTreeBox comboTreeBoxLocations;
    private ListView listViewInfo;
    private TextBox textBoxComment;
    private Button buttonOK;
    private Button buttonCancel;

    public DiskProperties(Disk disk)
    {
        _disk = disk;
        InitializeComponent();
        HelperMethods.FixFonts(this);

        // Filling the name fires the TextChanged handler attached in InitializeComponent, so OK's
        // enabled state starts out matching the disk's name.
        textBoxName.Text = disk.Name;
        textBoxComment.Text = disk.Comment;
        HelperMethods.GenerateComboBoxCategories(comboTreeBoxCategories, disk.CategoryID);
        HelperMethods.GenerateComboBoxLocations(comboTreeBoxLocations, disk.LocationID);
        foreach (var (field, value) in new[]
                 {
                     ("Label", disk.Label), ("Type", disk.DiskType), ("File System", disk.FileSystem),
                     ("Serial Number", disk.SerialNumber), ("Drive Letter", disk.DriveLetter), ("Computer", disk.ComputerName),
                     ("Size", HelperMethods.GetSize(disk.Size)), ("Capacity", HelperMethods.GetSize(disk.Capacity)),
                     ("Free Space", HelperMethods.GetSize(disk.FreeSpace)), ("Folders", disk.TotalFolders.ToString("n0")),
                     ("Files", disk.TotalFiles.ToString("n0")), ("Scan Date", disk.ScanDate.ToString()), ("Loan", disk.Loan)
                 })
        {
            // Counts use the n0 format, so 12345 files show with group separators, as 12,345 in an
            // English culture.
            listViewInfo.Items.Add(new ListViewItem(new[] {field, value}));
        }
    }

    private void ButtonOkClick(object sender, EventArgs e)
    {
        // Only the name is trimmed; the comment is saved as typed.
        var name = textBoxName.Text.Trim();
        // The root nodes ("Uncategorized", "Unknown") carry 0.
        var categoryID = Convert.ToInt64(comboTreeBoxCategories.SelectedNode?.Tag ?? 0);
        var locationID = Convert.ToInt64(comboTreeBoxLocations.SelectedNode?.Tag ?? 0);
        var parameters = new Dictionary<string, object>
        {
            {"@name", SecurityElement.Escape(name)}, {"@category", categoryID}, {"@location", locationID},
            {"@comment", SecurityElement.Escape(textBoxComment.Text)}, {"@id", _disk.ID}
        };
        // The database gets escaped text while the Disk object keeps the plain text; if no row was
        // updated the dialog stays open and the Disk is unchanged.
        if (new SQLiteDatabase(false).ExecuteNonQuery("UPDATE Disks SET Name = @name, CategoryID = @category, LocationID = @location, " +
                                                      "Comment = @comment WHERE id = @id", parameters).Equals(0)) return;

        _disk.Name = name;
        _disk.CategoryID = categoryID;
        _disk.LocationID = locationID;
        _disk.Comment = textBoxComment.Text;
        DialogResult = DialogResult.OK;
        Close();
    }

    private void InitializeComponent()
    {
        textBoxName = new TextBox {Location = new Point(100, 12), Size = new Size(288, 23), TabIndex = 0};
        comboTreeBoxCategories = new ComboTreeBox {Location = new Point(100, 41), Size = new Size(288, 23), TabIndex = 1};
        comboTreeBoxLocations = new ComboTreeBox {Location = new Point(100, 70), Size = new Size(288, 23), TabIndex = 2};
        listViewInfo = new ListView
        {
            Location = new Point(12, 101), Size = new Size(376, 250), TabIndex = 3, View = View.Details,
            HeaderStyle = ColumnHeaderStyle.None, FullRowSelect = true
        };
        listViewInfo.Columns.Add("Field", 110);
        listViewInfo.Columns.Add("Value", 230);
        textBoxComment = new TextBox
        {
            Location = new Point(12, 378), Size = new Size(376, 80), TabIndex = 4, Multiline = true, ScrollBars = ScrollBars.Vertical
        };
        buttonOK = new Button {Location = new Point(232, 467), Size = new Size(75, 25), TabIndex = 5, Text = "OK"};
        buttonOK.Click += ButtonOkClick;
        buttonCancel = new Button
        {
            Location = new Point(313, 467), Size = new Size(75, 25), TabIndex = 6, Text = "Cancel", DialogResult = DialogResult.Cancel
        };
        // A disk keeps a name: OK waits for one.
        textBoxName.TextChanged += (sender, e) => buttonOK.Enabled = textBoxName.Text.Trim().Length > 0;

        Controls.AddRange(new Control[]
        {
            new Label {Location = new Point(12, 15), AutoSize = true, Text = "Name:"}, textBoxName,
            new Label {Location = new Point(12, 44), AutoSize = true, Text = "Category:"}, comboTreeBoxCategories,
            new Label {Location = new Point(12, 73), AutoSize = true, Text = "Location:"}, comboTreeBoxLocations,
            listViewInfo, new Label {Location = new Point(12, 359), AutoSize = true, Text = "Comment:"}, textBoxComment,
            buttonOK, buttonCancel
        });
        AcceptButton = buttonOK;
        CancelButton = buttonCancel;
        ClientSize = new Size(400, 504);
        Font = new Font("Segoe UI", 9F);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DiskProperties";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Disk Properties";
    }
}
