using System.Drawing;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    /// <summary>
    /// Small modal window that shows its message while a background worker runs; the worker's
    /// completed handler closes it.
    /// </summary>
    public class ProgressReporter : Form
    {
        public ProgressReporter(string message)
        {
            var label = new Label { Text = message, Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
            var progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Top, Height = 20 };
            Controls.Add(progressBar);
            Controls.Add(label);
            Text = Application.ProductName;
            ClientSize = new Size(320, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            HelperMethods.FixFonts(this);
        }
    }
}
