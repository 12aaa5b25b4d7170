/*
 * A dialog that creates a contact or edits a given one. AddField lays out the labelled boxes, and
 * the name box's TextChanged handler enables OK only for a non-blank name. ButtonOkClick copies
 * the boxes into a Contact and saves it through AddContact or UpdateContact. Whether the
 * constructor set Contact decides between insert and update, and after OK, Contact holds the saved
 * object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Adds a contact or edits one. OK saves it and sets Contact; an empty name is refused.
/// </summary>
public class AddContact : Form
{
    private TextBox textBoxName;
    private TextBox textBoxAddress;
    private TextBox textBoxHomePhone;
    private TextBox textBoxMobilePhone;
    private TextBox textBoxEmail;
    private TextBox textBoxComment;
    private Button buttonOK;
    private Button buttonCancel;

    public Contact Contact { get; private set; }

    public AddContact()
    {
        InitializeComponent();
        HelperMethods.FixFonts(this);
    }

    public AddContact(Contact contact) : this()
    {
        // Setting Contact here switches ButtonOkClick to the update path, and the name assignment
        // below fires TextChanged, which enables OK.
        Contact = contact;
        Text = "Contact Properties";
        textBoxName.Text = contact.Name;
        textBoxAddress.Text = contact.Address;
        textBoxHomePhone.Text = contact.HomePhone;
        textBoxMobilePhone.Text = contact.MobilePhone;
        textBoxEmail.Text = contact.Email;
        textBoxComment.Text = contact.Comment;
    }

    private void TextBoxNameTextChanged(object sender, EventArgs e)
    {
        buttonOK.Enabled = textBoxName.Text.Trim().Length > 0;
    }

    private void ButtonOkClick(object sender, EventArgs e)
    {
        // The name is checked again on click, so a blank or whitespace-only name is never saved;
        // only the name is trimmed.
        if (textBoxName.Text.Trim().Length.Equals(0)) return;

        var contact = Contact ?? new Contact();
        contact.Name = textBoxName.Text.Trim();
        contact.Address = textBoxAddress.Text;
        contact.HomePhone = textBoxHomePhone.Text;
        contact.MobilePhone = textBoxMobilePhone.Text;
        contact.Email = textBoxEmail.Text;
        contact.Comment = textBoxComment.Text;
        // When the save returns false the dialog stays open.
        if (!(Contact == null ? contact.AddContact() : contact.UpdateContact())) return;

        Contact = contact;
        DialogResult = DialogResult.OK;
        Close();
    }

    // A label and its box on one row; multiline boxes take height rows.
    private TextBox AddField(string label, int row, int height = 1)
    {
        Controls.Add(new Label { Text = label, Location = new Point(12, 15 + row * 29), AutoSize = true });
        var textBox = new TextBox
        {
            Location = new Point(110, 12 + row * 29), Size = new Size(262, 23 + (height - 1) * 29), Multiline = height > 1,
            ScrollBars = height > 1 ? ScrollBars.Vertical : ScrollBars.None, TabIndex = row
        };
        Controls.Add(textBox);
        return textBox;
    }

    private void InitializeComponent()
    {
        textBoxName = AddField("Name:", 0);
        textBoxName.TextChanged += TextBoxNameTextChanged;
        textBoxAddress = AddField("Address:", 1, 2);
        textBoxHomePhone = AddField("Home phone:", 3);
        textBoxMobilePhone = AddField("Mobile phone:", 4);
        textBoxEmail = AddField("E-mail:", 5);
        textBoxComment = AddField("Comment:", 6, 2);
        buttonOK = new Button { Text = "OK", Location = new Point(216, 240), Size = new Size(75, 25), TabIndex = 8, Enabled = false };
        buttonOK.Click += ButtonOkClick;
        buttonCancel = new Button
        {
            Text = "Cancel", Location = new Point(297, 240), Size = new Size(75, 25), TabIndex = 9, DialogResult = DialogResult.Cancel
        };
        Controls.AddRange(new Control[] { buttonOK, buttonCancel });
        AcceptButton = buttonOK;
        CancelButton = buttonCancel;
        ClientSize = new Size(384, 277);
        Font = new Font("Segoe UI", 9F);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AddContact";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Add Contact";
    }
}
