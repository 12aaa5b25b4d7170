/*
 * A dialog that creates a group of the kind given by Group.GroupBy under a parent ID, or edits an
 * existing group's name and comment. ButtonOkClick calls AddGroup when no Group was passed in and
 * UpdateGroup otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Adds a category or location under a parent, or edits one's name and comment. OK saves the
/// group and sets Group; an empty name is refused.
/// </summary>
public class AddGroup : Form
{
    private readonly long _parentID;
    private readonly Group.GroupBy _groupBy;
    private TextBox textBoxName;
    private TextBox textBoxComment;
    private Button buttonOK;
    private Button buttonCancel;

    public Group Group { get; private set; }

    /// <summary>
    /// Chains to the other constructor with the group's own parent and type; filling the name box
    /// fires TextChanged, which enables OK.
    /// </summary>
    public AddGroup(Group group) : this(group.ParentID, group.GroupType)
    {
        Group = group;
        Text = group.GroupType + " Properties";
        textBoxName.Text = group.Name;
        textBoxComment.Text = group.Comment;
    }

    public AddGroup(long parentID, Group.GroupBy groupBy)
    {
        _parentID = parentID;
        _groupBy = groupBy;
        InitializeComponent();
        HelperMethods.FixFonts(this);
        Text = "Add " + groupBy;
    }

    private void TextBoxNameTextChanged(object sender, EventArgs e)
    {
        buttonOK.Enabled = textBoxName.Text.Trim().Length > 0;
    }

    private void ButtonOkClick(object sender, EventArgs e)
    {
        if (textBoxName.Text.Trim().Length.Equals(0)) return;

        // A new group is saved under its parent; an edited one keeps its place.
        var group = Group ?? new Group(_groupBy) { ParentID = _parentID };
        group.Name = textBoxName.Text.Trim();
        group.Comment = textBoxComment.Text;
        // When the save reports false the dialog stays open and Group is left as it was.
        if (!(Group == null ? group.AddGroup() : group.UpdateGroup())) return;

        Group = group;
        DialogResult = DialogResult.OK;
        Close();
    }

    private void InitializeComponent()
    {
        Controls.Add(new Label { Text = "Name:", Location = new Point(12, 15), AutoSize = true });
        textBoxName = new TextBox { Location = new Point(95, 12), Size = new Size(257, 23), TabIndex = 0 };
        textBoxName.TextChanged += TextBoxNameTextChanged;
        Controls.Add(new Label { Text = "Comment:", Location = new Point(12, 44), AutoSize = true });
        textBoxComment = new TextBox { Location = new Point(95, 41), Size = new Size(257, 90), Multiline = true, ScrollBars = ScrollBars.Vertical, TabIndex = 1 };
        buttonOK = new Button { Text = "OK", Location = new Point(196, 140), Size = new Size(75, 25), TabIndex = 2, Enabled = false };
        buttonOK.Click += ButtonOkClick;
        buttonCancel = new Button { Text = "Cancel", Location = new Point(277, 140), Size = new Size(75, 25), TabIndex = 3, DialogResult = DialogResult.Cancel };
        AcceptButton = buttonOK;
        CancelButton = buttonCancel;
        ClientSize = new Size(364, 177);
        Controls.AddRange(new Control[] { textBoxName, textBoxComment, buttonOK, buttonCancel });
        Font = new Font("Segoe UI", 9F);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AddGroup";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }
}
