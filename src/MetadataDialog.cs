/*
 * Shows a search result's metadata as read-only, unwrapped text in a monospace font. Clicking a
 * link the rich text box detects passes its text to explorer.exe. Any exception from that launch
 * is shown in an error message box instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker;

public class MetadataDialog : Form
{
    private IContainer components;
    private RichTextBox richTextBoxMetadata;

    public MetadataDialog(SearchResults searchResult)
    {
        InitializeComponent();
        HelperMethods.FixFonts(this);
        // Keeps the font size the form has after FixFonts and changes only the face, so columns
        // line up.
        richTextBoxMetadata.Font = new Font("Lucida Console", Font.Size);
        richTextBoxMetadata.Text = searchResult.Metadata;
    }

    private void richTextBoxMetadata_LinkClicked(object sender, LinkClickedEventArgs e)
    {
        try
        {
            Process.Start("explorer.exe", e.LinkText);
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, exception.GetType().ToString(), MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        richTextBoxMetadata = new System.Windows.Forms.RichTextBox();
        SuspendLayout();
        // 
        // richTextBoxMetadata
        // 
        richTextBoxMetadata.Dock = System.Windows.Forms.DockStyle.Fill;
        richTextBoxMetadata.Location = new System.Drawing.Point(0, 0);
        richTextBoxMetadata.Name = "richTextBoxMetadata";
        richTextBoxMetadata.ReadOnly = true;
        richTextBoxMetadata.Size = new System.Drawing.Size(728, 509);
        richTextBoxMetadata.TabIndex = 0;
        richTextBoxMetadata.Text = "";
        richTextBoxMetadata.WordWrap = false;
        richTextBoxMetadata.LinkClicked += richTextBoxMetadata_LinkClicked;
        // 
        // MetadataDialog
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(728, 509);
        Controls.Add(richTextBoxMetadata);
        Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        MinimizeBox = false;
        Name = "MetadataDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Metadata";
        ResumeLayout(false);
    }
}
