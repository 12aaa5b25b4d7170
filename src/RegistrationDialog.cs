/*
 * Collects a name and key and passes them to Register. The dialog closes with OK only after the
 * key is accepted and stored. A rejected key shows an error and keeps the dialog open for another
 * try.
 */
using System;
using System.Windows.Forms;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Takes the user's name and licence key; a key the licence check accepts is stored.
/// </summary>
public class RegistrationDialog : Form
{
    private Label labelName;
    private Label labelKey;
    private TextBox textBoxName;
    private TextBox textBoxKey;
    private Button buttonOK;
    private Button buttonCancel;

    public RegistrationDialog()
    {
        InitializeComponent();
        HelperMethods.FixFonts(this);
    }

    /// <summary>
    /// Stores the name and key when the licence check accepts the key; false stores nothing.
    /// </summary>
    public static bool Register(string name, string key)
    {
        // Only the key is checked; the name is stored alongside it unchecked.
        if (!HelperMethods.ValidateLicense(key))
            return false;
        HelperMethods.Register(name, key);
        return true;
    }

    private void ButtonOkClick(object sender, EventArgs e)
    {
        // The text box values are passed as typed, without trimming. Register is static, so the
        // same check and storage also work without the dialog.
        if (!Register(textBoxName.Text, textBoxKey.Text))
        {
            MessageBox.Show("The registration key is not valid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        MessageBox.Show(Resources.Registration_Successful_Message, Resources.Registration_Successful,
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        // Setting DialogResult tells the caller that registration succeeded.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void InitializeComponent()
    {
        labelName = new System.Windows.Forms.Label();
        labelKey = new System.Windows.Forms.Label();
        textBoxName = new System.Windows.Forms.TextBox();
        textBoxKey = new System.Windows.Forms.TextBox();
        buttonOK = new System.Windows.Forms.Button();
        buttonCancel = new System.Windows.Forms.Button();
        SuspendLayout();
        // 
        // labelName
        // 
        labelName.AutoSize = true;
        labelName.Location = new System.Drawing.Point(12, 15);
        labelName.Name = "labelName";
        labelName.Text = "Name:";
        // 
        // labelKey
        // 
        labelKey.AutoSize = true;
        labelKey.Location = new System.Drawing.Point(12, 47);
        labelKey.Name = "labelKey";
        labelKey.Text = "Key:";
        // 
        // textBoxName
        // 
        textBoxName.Location = new System.Drawing.Point(70, 12);
        textBoxName.Name = "textBoxName";
        textBoxName.Size = new System.Drawing.Size(300, 23);
        textBoxName.TabIndex = 0;
        // 
        // textBoxKey
        // 
        textBoxKey.Location = new System.Drawing.Point(70, 44);
        textBoxKey.Name = "textBoxKey";
        textBoxKey.Size = new System.Drawing.Size(300, 23);
        textBoxKey.TabIndex = 1;
        // 
        // buttonOK
        // 
        buttonOK.Location = new System.Drawing.Point(170, 80);
        buttonOK.Name = "buttonOK";
        buttonOK.Size = new System.Drawing.Size(97, 25);
        buttonOK.TabIndex = 2;
        buttonOK.Text = "Register";
        buttonOK.UseVisualStyleBackColor = true;
        buttonOK.Click += ButtonOkClick;
        // 
        // buttonCancel
        // 
        buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        buttonCancel.Location = new System.Drawing.Point(273, 80);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(97, 25);
        buttonCancel.TabIndex = 3;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        // 
        // RegistrationDialog
        // 
        AcceptButton = buttonOK;
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new System.Drawing.Size(384, 117);
        Controls.Add(labelName);
        Controls.Add(labelKey);
        Controls.Add(textBoxName);
        Controls.Add(textBoxKey);
        Controls.Add(buttonOK);
        Controls.Add(buttonCancel);
        Font = new System.Drawing.Font("Segoe UI", 9F);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "RegistrationDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Registration";
        ResumeLayout(false);
        PerformLayout();
    }
}
