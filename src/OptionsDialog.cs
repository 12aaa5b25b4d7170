/*
 * Copies the application settings into an Options object shown in a property grid, then copies
 * them back on OK. Both directions walk the public properties of Options by reflection and match
 * each one to the setting of the same name. So every Options property needs a setting with that
 * exact name and a compatible type. StringCollection settings appear as one ';'-joined string and
 * are split again on save; Cancel only closes the dialog, so edits stay in Values and never reach
 * Settings.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Edits a copy of the settings in a property grid (lists as ';'-separated text, like Archives);
/// OK writes the copy to the settings and saves them, Cancel leaves them as they were.
/// </summary>
public class OptionsDialog : Form
{
    private PropertyGrid propertyGrid;
    private Button buttonOK;
    private Button buttonCancel;

    /// <summary>
    /// The settings the program reads, under the same names as in Settings.
    /// </summary>
    public class Options
    {
        [Category("Scan")] public string ExcludeFromScan { get; set; }
        [Category("Scan")] public string Archives { get; set; }
        [Category("Scan")] public bool ScanMetadata { get; set; }
        [Category("Scan")] public bool MetadataFromSelectedArchives { get; set; }
        [Category("Preview")] public string PreviewFileExtensions { get; set; }
        [Category("Preview")] public bool PreviewsFromSelectedArchives { get; set; }
        [Category("Preview")] public int ImagePreviewScaling { get; set; }
        [Category("Preview")] public string ImagePreviewMaxSize { get; set; }
        [Category("Video Preview")] public bool VideoPreviewCreateGif { get; set; }
        [Category("Video Preview")] public bool VideoPreviewCompressSnapshot { get; set; }
        [Category("Video Preview")] public int VideoPreviewFromPercentage { get; set; }
        [Category("Video Preview")] public int VideoPreviewGifLength { get; set; }
        [Category("Video Preview")] public int VideoPreviewGifResolution { get; set; }
        [Category("Video Preview")] public bool VideoPreviewGifFromDifferentParts { get; set; }
        [Category("Video Preview")] public int VideoPreviewGifNumberOfParts { get; set; }
        [Category("View")] public bool FoldersIconLarge { get; set; }
        [Category("View")] public bool CategoriesIconLarge { get; set; }
        [Category("View")] public bool LocationsIconLarge { get; set; }
        [Category("View")] public bool ContactsIconLarge { get; set; }
        [Category("View")] public Font Font { get; set; }
    }

    public OptionsDialog()
    {
        InitializeComponent();
        HelperMethods.FixFonts(this);
        foreach (var property in typeof(Options).GetProperties())
        {
            var value = Settings.Default[property.Name];
            // Example: a list setting holding zip and rar shows as zip;rar; other values are
            // assigned as they are.
            property.SetValue(Values, IsList(property) ? string.Join(";", ((StringCollection) value).Cast<string>()) : value);
        }
        propertyGrid.SelectedObject = Values;
    }

    /// <summary>
    /// Initialized before the constructor body runs, so the loop above can fill it.
    /// </summary>
    public Options Values { get; } = new Options();

    /// <summary>
    /// A property counts as a list when its setting's declared type is StringCollection, not by the
    /// Options property's own type, which is string.
    /// </summary>
    private static bool IsList(PropertyInfo property) =>
        Settings.Default.Properties[property.Name].PropertyType == typeof(StringCollection);

    private void ButtonOkClick(object sender, EventArgs e)
    {
        foreach (var property in typeof(Options).GetProperties())
        {
            var value = property.GetValue(Values);
            if (IsList(property))
            {
                var list = new StringCollection();
                // Empty entries are dropped, so "zip;;rar;" saves as two items and an empty string
                // saves an empty collection.
                list.AddRange(((string) value).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                value = list;
            }
            Settings.Default[property.Name] = value;
        }
        // Saves all settings at once, after every value has been assigned.
        Settings.Default.Save();
        DialogResult = DialogResult.OK;
        Close();
    }

    private void InitializeComponent()
    {
        propertyGrid = new System.Windows.Forms.PropertyGrid();
        buttonOK = new System.Windows.Forms.Button();
        buttonCancel = new System.Windows.Forms.Button();
        SuspendLayout();
        // 
        // propertyGrid
        // 
        propertyGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        propertyGrid.Location = new System.Drawing.Point(12, 12);
        propertyGrid.Name = "propertyGrid";
        propertyGrid.Size = new System.Drawing.Size(580, 470);
        propertyGrid.TabIndex = 0;
        propertyGrid.HelpVisible = false;
        propertyGrid.ToolbarVisible = false;
        // 
        // buttonOK
        // 
        buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        buttonOK.Location = new System.Drawing.Point(392, 492);
        buttonOK.Name = "buttonOK";
        buttonOK.Size = new System.Drawing.Size(97, 25);
        buttonOK.TabIndex = 1;
        buttonOK.Text = "OK";
        buttonOK.UseVisualStyleBackColor = true;
        buttonOK.Click += ButtonOkClick;
        // 
        // buttonCancel
        // 
        buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        buttonCancel.Location = new System.Drawing.Point(495, 492);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(97, 25);
        buttonCancel.TabIndex = 2;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        // 
        // OptionsDialog
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new System.Drawing.Size(604, 529);
        Controls.Add(propertyGrid);
        Controls.Add(buttonOK);
        Controls.Add(buttonCancel);
        Font = new System.Drawing.Font("Segoe UI", 9F);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "OptionsDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Options";
        ResumeLayout(false);
    }
}
