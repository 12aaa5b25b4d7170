using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        // The next disk row to print; the pages continue from it.
        private int _printRow;

        private void OptionsToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Dialogs are disposed here: under Mono a form left to the finalizer can crash the program.
            using (var optionsDialog = new OptionsDialog())
            {
                if (optionsDialog.ShowDialog() == DialogResult.OK)
                {
                    ApplyOptions();
                }
            }
        }

        private void ApplyOptions()
        {
            HelperMethods.GenerateCategories(treeViewCategories, 0, false, true);
            HelperMethods.GenerateLocations(treeViewLocations, 0, false, true);
            GenerateContacts();
            HelperMethods.GetFolderIcons(treeListViewFolders);
            objectListViewDisks.Font = Settings.Default.Font;
            treeListViewFolders.Font = Settings.Default.Font;
            listViewFiles.Font = Settings.Default.Font;
        }

        private void StatisticsToolStripMenuItemClick(object sender, EventArgs e)
        {
            using (var statistics = new Statistics())
            {
                statistics.ShowDialog();
            }
        }

        private void HelpToolStripMenuItemClick(object sender, EventArgs e)
        {
            OpenPage("http://vendor.example/help/easy-disk-catalog-maker");
        }

        private void WebsiteToolStripMenuItemClick(object sender, EventArgs e)
        {
            OpenPage("http://vendor.example/");
        }

        private void SupportToolStripMenuItemClick(object sender, EventArgs e)
        {
            OpenPage("mailto:support@vendor.example");
        }

        private static void OpenPage(string url)
        {
            try
            {
                Process.Start("explorer.exe", url);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AboutToolStripMenuItemClick(object sender, EventArgs e)
        {
            MessageBox.Show($"{Application.ProductName}\nVersion {Application.ProductVersion}\n{Application.CompanyName}",
                "About " + Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void OrderOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelperMethods.OrderOnline();
        }

        private void RegistrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var registrationDialog = new RegistrationDialog())
            {
                registrationDialog.ShowDialog();
            }
        }

        private void ShowUpdateNotificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.ShowUpdateNotifications = showUpdateNotificationsToolStripMenuItem.Checked;
            Settings.Default.Save();
        }

        #region Print

        private void ToolStripButtonPrintClick(object sender, EventArgs e)
        {
            var printDocument = new PrintDocument { DocumentName = Text };
            printDocument.DefaultPageSettings.Landscape = true;
            printDocument.BeginPrint += (o, args) => _printRow = 0;
            printDocument.PrintPage += PrintDisksPage;
            using (var printPreviewDialog = new PrintPreviewDialog { Document = printDocument, Width = 1000, Height = 750 })
            {
                printPreviewDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Draws the disk list's visible columns, in display order and scaled to the page width,
        /// and as many of its rows as fit; the rest go to the next page.
        /// </summary>
        private void PrintDisksPage(object sender, PrintPageEventArgs e)
        {
            var columns = objectListViewDisks.Columns.Cast<ColumnHeader>().OrderBy(column => column.DisplayIndex).ToList();
            var scale = (float) e.MarginBounds.Width / Math.Max(1, columns.Sum(column => column.Width));
            var font = objectListViewDisks.Font;
            var height = font.GetHeight(e.Graphics) + 4;
            var format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter };
            float y = e.MarginBounds.Top;

            void DrawRow(Func<ColumnHeader, string> text, Font rowFont)
            {
                float x = e.MarginBounds.Left;
                foreach (var column in columns)
                {
                    e.Graphics.DrawString(text(column), rowFont, Brushes.Black, new RectangleF(x, y, column.Width * scale - 4, height), format);
                    x += column.Width * scale;
                }

                y += height;
            }

            using (var bold = new Font(font, FontStyle.Bold))
            {
                DrawRow(column => column.Text, bold);
            }

            e.Graphics.DrawLine(Pens.Black, e.MarginBounds.Left, y, e.MarginBounds.Right, y);
            while (_printRow < objectListViewDisks.Items.Count && y + height <= e.MarginBounds.Bottom)
            {
                var item = objectListViewDisks.Items[_printRow++];
                DrawRow(column => column.Index < item.SubItems.Count ? item.SubItems[column.Index].Text : "", font);
            }

            e.HasMorePages = _printRow < objectListViewDisks.Items.Count;
        }

        #endregion

        #region Tray

        private void ToolStripButtonEjectTrayClick(object sender, EventArgs e)
        {
            if (!MoveTray(true))
            {
                MessageBox.Show("The tray could not be opened.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ToolStripButtonCloseTrayClick(object sender, EventArgs e)
        {
            if (!MoveTray(false))
            {
                MessageBox.Show("The tray could not be closed.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens or closes the tray of the drive chosen in the toolbar through the multimedia API;
        /// false when the drive or the API fails (winmm.dll is missing outside Windows).
        /// </summary>
        private bool MoveTray(bool open)
        {
            try
            {
                var letter = ((ComboBoxItem) toolStripComboBoxDrives.SelectedItem).Drive.Name.Substring(0, 1);
                var result = NativeMethods.mciSendString($"open {letter}: type cdaudio alias drive", null, 0, IntPtr.Zero);
                if (result == 0)
                {
                    result = NativeMethods.mciSendString(open ? "set drive door open wait" : "set drive door closed wait", null, 0, IntPtr.Zero);
                    NativeMethods.mciSendString("close drive", null, 0, IntPtr.Zero);
                }

                return result == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
