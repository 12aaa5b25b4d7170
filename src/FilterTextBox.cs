using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// TextBox with a clear button docked at its right edge, shown only while there is text.
/// </summary>
public class FilterTextBox : TextBox
{
    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

    private Button ClearButton { get; set; }

    [Category("Appearance"), Description("Image for clear button.")]
    public Image ClearButtonImage { get; set; }

    protected override void OnCreateControl()
    {
        // The check keeps this to a single button if the method runs again.
        if (!Controls.Contains(ClearButton))
        {
            // Create and set up the button
            ClearButton = new Button
            {
                FlatStyle = FlatStyle.Flat,
                Image = ClearButtonImage,
                FlatAppearance = { BorderSize = 0 },
                Size = new Size(24, ClientSize.Height + 2),
                Dock = DockStyle.Right,
                Visible = !string.IsNullOrEmpty(Text),
                Cursor = Cursors.Default
            };
            // Clear() raises OnTextChanged, which hides the button again.
            ClearButton.Click += (d, e) => { Clear(); };

            // Add the button to our control
            Controls.Add(ClearButton);

            // EM_SETMARGINS with EC_RIGHTMARGIN (0x02): the high word of LPARAM holds the
            // right margin, so text does not run under the clear button.
            SendMessage(Handle, 0xd3 /* EM_SETMARGINS */, new IntPtr(0x0002),
                new IntPtr(ClearButton.Width << 16));
        }

        base.OnCreateControl();
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        // Visibility follows the text, so the button appears on the first character and hides when
        // the text is empty. Text set before the control is created is shown when the button is made.
        if (ClearButton != null) ClearButton.Visible = !string.IsNullOrEmpty(Text);
    }
}
