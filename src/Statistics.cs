/*
 * Lists statistics per disk type in a read-only list, with folder and file counts as whole numbers
 * using group separators, and sizes formatted through HelperMethods.GetSize. The rows come from
 * Disk.GetStatistics when the form loads.
 */
using System;
using System.Globalization;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker
{
    public partial class Statistics : System.Windows.Forms.Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Statistics"/> class.
        /// </summary>
        public Statistics()
        {
            InitializeComponent();
            
            HelperMethods.FixFonts(this);
            objectListView.Font = Properties.Settings.Default.Font;

            // InvariantCulture's format is read-only, so a clone is changed; with no decimals, "n"
            // turns 12345 into "12,345".
            var numFormatInfo = (NumberFormatInfo) CultureInfo.InvariantCulture.NumberFormat.Clone();
            numFormatInfo.NumberDecimalDigits = 0;

            olvColumnFolders.AspectGetter += delegate(object rowObject) { return ((Disk)rowObject).TotalFolders.ToString("n", numFormatInfo); };

            olvColumnFiles.AspectGetter += delegate(object rowObject) { return ((Disk)rowObject).TotalFiles.ToString("n", numFormatInfo); };
        }
        /// <summary>
        /// Sizes are converted here and the rows loaded, so they appear once the form shows.
        /// </summary>
        private void StatisticsLoad(object sender, EventArgs e)
        {
            olvColumnSize.AspectToStringConverter = HelperMethods.GetSize;
            objectListView.SetObjects(Disk.GetStatistics());
        }

    }
}
