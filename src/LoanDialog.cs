/*
 * A dialog with two modes, picked by the disk's LoanID. With LoanID 0 it lends: the user picks a
 * contact and dates, and OK inserts a Loan row and stores its id on the disk. Otherwise the
 * constructor loads that loan, locks every input and relabels OK; then OK marks the loan returned
 * and sets the disk's LoanID back to 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Lends a disk to a contact (a Loan row and the disk's LoanID). For a disk on loan it shows
/// the loan and OK records the return instead: the loan is marked returned and LoanID is 0.
/// </summary>
public class LoanDialog : Form
{
    private readonly Disk _disk;
    private ComboBox comboBoxContacts;
    private DateTimePicker dateTimePickerStart;
    private DateTimePicker dateTimePickerReturn;
    private TextBox textBoxComment;
    private Button buttonOK;
    private Button buttonCancel;

    public LoanDialog(Disk disk)
    {
        _disk = disk;
        InitializeComponent();
        HelperMethods.FixFonts(this);
        comboBoxContacts.Items.AddRange(Contact.GetContacts().ToArray<object>());
        Text = "Loan " + disk.Name;
        if (disk.LoanID.Equals(0L)) return;

        var loan = new SQLiteDatabase(false).GetDataTable("SELECT ContactID, StartDate, ReturnDate, Comment FROM Loan WHERE id = @id",
            new Dictionary<string, object> { { "@id", disk.LoanID } }).Rows.Cast<DataRow>().FirstOrDefault();
        // If the loan row is missing the fields keep their defaults, but the dialog still switches
        // to return mode below.
        if (loan != null)
        {
            // The contact is matched by ID among the freshly loaded contacts; no match leaves
            // nothing selected.
            comboBoxContacts.SelectedItem = comboBoxContacts.Items.Cast<Contact>().FirstOrDefault(contact => contact.ID.Equals(Convert.ToInt64(loan["ContactID"])));
            dateTimePickerStart.Value = DateTime.Parse(loan["StartDate"].ToString());
            dateTimePickerReturn.Value = DateTime.Parse(loan["ReturnDate"].ToString());
            textBoxComment.Text = SQLiteDatabase.RetrieveOriginal(loan["Comment"].ToString());
        }

        comboBoxContacts.Enabled = dateTimePickerStart.Enabled = dateTimePickerReturn.Enabled = textBoxComment.Enabled = false;
        buttonOK.Text = "Returned";
    }

    private void ButtonOkClick(object sender, EventArgs e)
    {
        // A loan needs a contact; without one the dialog stays open.
        var contact = comboBoxContacts.SelectedItem as Contact;
        if (_disk.LoanID.Equals(0L) && contact == null) return;

        // Both writes go through this one SQLiteDatabase object and are finished by the single
        // CommitTransaction call below.
        var sqLiteDatabase = new SQLiteDatabase(true);
        // Stays 0 on the return path, which is what clears the disk's LoanID.
        var loanID = 0L;
        if (_disk.LoanID.Equals(0L))
        {
            // Dates are stored as yyyy-MM-dd text; the return date defaults to 14 days from today.
            loanID = sqLiteDatabase.Insert("Loan", new Dictionary<string, string>
            {
                { "ContactID", contact.ID.ToString() },
                { "DiskID", _disk.ID.ToString() },
                { "StartDate", dateTimePickerStart.Value.ToString("yyyy-MM-dd") },
                { "ReturnDate", dateTimePickerReturn.Value.ToString("yyyy-MM-dd") },
                { "Lent", "1" },
                { "Comment", SecurityElement.Escape(textBoxComment.Text) }
            });
        }
        else
        {
            sqLiteDatabase.ExecuteNonQuery("UPDATE Loan SET Returned = 1 WHERE id = @id", new Dictionary<string, object> { { "@id", _disk.LoanID } });
        }

        sqLiteDatabase.ExecuteNonQuery("UPDATE Disks SET LoanID = @loan WHERE id = @id",
            new Dictionary<string, object> { { "@loan", loanID }, { "@id", _disk.ID } });
        sqLiteDatabase.CommitTransaction();
        DialogResult = DialogResult.OK;
        Close();
    }

    private void InitializeComponent()
    {
        Controls.Add(new Label { Text = "Contact:", Location = new Point(12, 15), AutoSize = true });
        comboBoxContacts = new ComboBox
        {
            Location = new Point(110, 12), Size = new Size(262, 23), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", TabIndex = 0
        };
        Controls.Add(new Label { Text = "Start date:", Location = new Point(12, 44), AutoSize = true });
        dateTimePickerStart = new DateTimePicker { Location = new Point(110, 41), Size = new Size(262, 23), TabIndex = 1 };
        Controls.Add(new Label { Text = "Return date:", Location = new Point(12, 73), AutoSize = true });
        dateTimePickerReturn = new DateTimePicker { Location = new Point(110, 70), Size = new Size(262, 23), TabIndex = 2, Value = DateTime.Today.AddDays(14) };
        Controls.Add(new Label { Text = "Comment:", Location = new Point(12, 102), AutoSize = true });
        textBoxComment = new TextBox
        {
            Location = new Point(110, 99), Size = new Size(262, 81), Multiline = true, ScrollBars = ScrollBars.Vertical, TabIndex = 3
        };
        buttonOK = new Button { Text = "Lend", Location = new Point(216, 190), Size = new Size(75, 25), TabIndex = 4 };
        buttonOK.Click += ButtonOkClick;
        buttonCancel = new Button
        {
            Text = "Cancel", Location = new Point(297, 190), Size = new Size(75, 25), TabIndex = 5, DialogResult = DialogResult.Cancel
        };
        Controls.AddRange(new Control[] { comboBoxContacts, dateTimePickerStart, dateTimePickerReturn, textBoxComment, buttonOK, buttonCancel });
        AcceptButton = buttonOK;
        CancelButton = buttonCancel;
        ClientSize = new Size(384, 227);
        Font = new Font("Segoe UI", 9F);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "LoanDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }
}
