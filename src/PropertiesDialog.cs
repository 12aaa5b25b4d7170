/*
 * Fills a tabbed dialog from one FileSystemObject. The General tab lists its fields, set
 * attributes and, for folders, its counts. The Preview tab shows its stored preview file as text
 * or as an image, and the Metadata tab shows its metadata text. A tab with no content is removed
 * from the control. On OK, only the alias and comment are written back to the object and saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Shows a folder's or file's fields, a file's preview and metadata, and edits its alias and
/// comment. OK saves them through UpdateFileSystemObject.
/// </summary>
public class PropertiesDialog : Form
{
    /// <summary>
    /// The same object whose alias and comment ButtonOkClick overwrites before saving.
    /// </summary>
    private readonly FileSystemObject _fileSystemObject;
    private TabControl tabControl;
    private TabPage tabPagePreview;
    private TabPage tabPageMetadata;
    private TextBox textBoxName;
    private ListView listViewInfo;
    private TextBox textBoxComment;
    private PictureBox pictureBoxPreview;
    private RichTextBox richTextBoxPreview;
    private RichTextBox richTextBoxMetadata;
    private Button buttonOK;
    private Button buttonCancel;

    public PropertiesDialog(FileSystemObject fileSystemObject)
    {
        _fileSystemObject = fileSystemObject;
        InitializeComponent();
        HelperMethods.FixFonts(this);

        textBoxName.Text = fileSystemObject.Alias;
        textBoxComment.Text = fileSystemObject.Comment;
        // Keeps only the names of attributes that are set. A read-only hidden file gives
        // "Read-only, Hidden", and a file with none gives an empty value.
        var attributes = new[]
        {
            ("Read-only", fileSystemObject.ReadOnly), ("Hidden", fileSystemObject.Hidden), ("System", fileSystemObject.SystemFile),
            ("Archive", fileSystemObject.Archive), ("Compressed", fileSystemObject.Compressed), ("Encrypted", fileSystemObject.Encrypted)
        }.Where(attribute => attribute.Item2).Select(attribute => attribute.Item1);
        var info = new List<(string, string)>
        {
            ("Name", fileSystemObject.Name), ("Type", fileSystemObject.Type), ("Path", fileSystemObject.Path),
            ("Size", fileSystemObject.GetSize()), ("Created", fileSystemObject.Created.ToString()),
            ("Modified", fileSystemObject.Modified.ToString()), ("Accessed", fileSystemObject.Accessed.ToString()),
            ("Attributes", string.Join(", ", attributes))
        };
        // Counts appear only for folders and use group separators, so 12345 shows as "12,345"
        // under an English culture.
        if (fileSystemObject.IsFolder)
        {
            info.Add(("Folders", fileSystemObject.TotalFolders.ToString("n0")));
            info.Add(("Files", fileSystemObject.TotalFiles.ToString("n0")));
        }

        foreach (var (field, value) in info)
        {
            listViewInfo.Items.Add(new ListViewItem(new[] {field, value}));
        }

        // Images and videos have an image preview, plain text files a text one.
        if (string.IsNullOrEmpty(fileSystemObject.Preview) || !File.Exists(fileSystemObject.Preview))
        {
            // A preview path that is empty or points at a missing file removes the tab rather than
            // showing it empty.
            tabControl.TabPages.Remove(tabPagePreview);
        }
        else if (Disk.PlainTextFiles.Contains(fileSystemObject.Extension))
        {
            // The entry's own extension, not the preview file's, decides between the text view and
            // the image view.
            richTextBoxPreview.Text = HelperMethods.ReadFile(fileSystemObject.Preview);
        }
        else
        {
            richTextBoxPreview.Visible = false;
            try
            {
                // Loading from an in-memory copy of the bytes leaves the preview file unlocked. A
                // file that cannot be decoded leaves the picture blank because the exception is
                // swallowed.
                pictureBoxPreview.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileSystemObject.Preview)));
            }
            catch (Exception)
            {
            }
        }

        if (string.IsNullOrWhiteSpace(fileSystemObject.Metadata))
        {
            tabControl.TabPages.Remove(tabPageMetadata);
        }
        else
        {
            richTextBoxMetadata.Text = fileSystemObject.Metadata;
        }
    }

    private void ButtonOkClick(object sender, EventArgs e)
    {
        _fileSystemObject.Alias = textBoxName.Text.Trim();
        _fileSystemObject.Comment = textBoxComment.Text;
        // When the save returns false the dialog stays open, though the trimmed alias and the
        // comment are already assigned to the object.
        if (!_fileSystemObject.UpdateFileSystemObject()) return;

        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Builds all controls in code. The Preview tab holds both a text box and a picture box, and
    /// the constructor hides the text box when the preview is an image.
    /// </summary>
    private void InitializeComponent()
    {
        textBoxName = new TextBox {Location = new Point(80, 12), Size = new Size(270, 23), TabIndex = 0};
        listViewInfo = new ListView
        {
            Location = new Point(6, 44), Size = new Size(344, 250), TabIndex = 1, View = View.Details,
            HeaderStyle = ColumnHeaderStyle.None, FullRowSelect = true
        };
        listViewInfo.Columns.Add("Field", 90);
        listViewInfo.Columns.Add("Value", 240);
        textBoxComment = new TextBox
        {
            Location = new Point(6, 320), Size = new Size(344, 70), TabIndex = 2, Multiline = true, ScrollBars = ScrollBars.Vertical
        };
        var tabPageGeneral = new TabPage("General");
        tabPageGeneral.Controls.AddRange(new Control[]
        {
            new Label {Location = new Point(6, 15), AutoSize = true, Text = "Name:"}, textBoxName, listViewInfo,
            new Label {Location = new Point(6, 301), AutoSize = true, Text = "Comment:"}, textBoxComment
        });
        pictureBoxPreview = new PictureBox {Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom};
        richTextBoxPreview = new RichTextBox {Dock = DockStyle.Fill, ReadOnly = true};
        tabPagePreview = new TabPage("Preview");
        tabPagePreview.Controls.AddRange(new Control[] {richTextBoxPreview, pictureBoxPreview});
        richTextBoxMetadata = new RichTextBox {Dock = DockStyle.Fill, ReadOnly = true};
        tabPageMetadata = new TabPage("Metadata");
        tabPageMetadata.Controls.Add(richTextBoxMetadata);
        tabControl = new TabControl {Location = new Point(12, 12), Size = new Size(366, 424), TabIndex = 0};
        tabControl.TabPages.AddRange(new[] {tabPageGeneral, tabPagePreview, tabPageMetadata});
        buttonOK = new Button {Location = new Point(222, 445), Size = new Size(75, 25), TabIndex = 1, Text = "OK"};
        buttonOK.Click += ButtonOkClick;
        buttonCancel = new Button
        {
            Location = new Point(303, 445), Size = new Size(75, 25), TabIndex = 2, Text = "Cancel", DialogResult = DialogResult.Cancel
        };
        // An entry keeps a name: OK waits for one.
        textBoxName.TextChanged += (sender, e) => buttonOK.Enabled = textBoxName.Text.Trim().Length > 0;

        Controls.AddRange(new Control[] {tabControl, buttonOK, buttonCancel});
        AcceptButton = buttonOK;
        CancelButton = buttonCancel;
        ClientSize = new Size(390, 482);
        Font = new Font("Segoe UI", 9F);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "PropertiesDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Properties";
    }
}
