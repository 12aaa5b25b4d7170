/*
 * Shows a preview for one search result: an image for image and video files, plain text for text
 * files, and nothing for other types or when the preview file is missing. The file extension, in
 * lower case, picks the control, and the preview file named in the result supplies the content.
 * Links in the text box open through explorer.exe, and any error from that is shown in a message
 * box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyotek.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public partial class PreviewDialog : Form
    {
        public PreviewDialog(SearchResults searchResult)
        {
            InitializeComponent();
            HelperMethods.FixFonts(this);
            richTextBoxPreview.Font = new System.Drawing.Font(@"Lucida Console", Font.Size);
            // The lower-cased extension is what is compared against the Disk type lists.
            var fileExt = Path.GetExtension(searchResult.Path).ToLower();
            if (!string.IsNullOrEmpty(searchResult.Preview) && File.Exists(searchResult.Preview))
            {
                if (Disk.Images.Contains(fileExt) || Disk.Videos.Contains(fileExt))
                {
                    richTextBoxPreview.Visible = false;

                    try
                    {
                        // ReadAllBytes closes the file once it is read, and the image then decodes
                        // from memory; an image that fails to decode leaves the box empty.
                        var stream = new MemoryStream(File.ReadAllBytes(searchResult.Preview));
                        imageBoxPreview.Image = System.Drawing.Image.FromStream(stream);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
                else
                {
                    // Other file types return with no content loaded.
                    if (!Disk.PlainTextFiles.Contains(fileExt)) return;
                    
                    richTextBoxPreview.Visible = true;
                    richTextBoxPreview.Text = HelperMethods.ReadFile(searchResult.Preview);
                }
            }
        }

        private void RichTextBoxPreview_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", e.LinkText);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, exception.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
