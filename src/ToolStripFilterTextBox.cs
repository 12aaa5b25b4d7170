using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
/// Hosts a FilterTextBox on a ToolStrip. Mono's ToolStripControlHost neither forwards the box's
/// TextChanged nor sizes the box to the item, so both are done here.
/// </summary>
public class ToolStripFilterTextBox : ToolStripControlHost
{
    public ToolStripFilterTextBox() : base(new FilterTextBox())
    {
        if (Type.GetType("Mono.Runtime") != null)
        {
            Control.TextChanged += (sender, e) => OnTextChanged(e);
        }
    }

    [Category("Appearance"), Description("Image for clear button.")]
    public Image ClearButtonImage
    {
        get => ((FilterTextBox)Control).ClearButtonImage;
        set => ((FilterTextBox)Control).ClearButtonImage = value;
    }

    public override string Text
    {
        get => Control.Text;
        set => Control.Text = value;
    }

    public override Size GetPreferredSize(Size constrainingSize) => Control.Size;

    protected override void OnBoundsChanged()
    {
        Control.Size = Bounds.Size;
        base.OnBoundsChanged();
    }
}
