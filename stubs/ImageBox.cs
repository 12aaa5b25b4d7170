// Stands in for Cyotek.Windows.Forms.ImageBox: shows its Image scaled to fit, keeping the aspect ratio.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Cyotek.Windows.Forms;

public class ImageBox : Control
{
    private Image _image;

    public ImageBox()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
    }

    /// <summary>
    /// Only stored: this stub has no zoom or scrolling, which the real ImageBox drives with the
    /// mouse wheel.
    /// </summary>
    public bool AllowUnfocusedMouseWheel { get; set; }

    public Image Image
    {
        get => _image;
        set { _image = value; Invalidate(); }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (_image == null || ClientSize.Width <= 0 || ClientSize.Height <= 0) return;
        var scale = Math.Min((float)ClientSize.Width / _image.Width, (float)ClientSize.Height / _image.Height);
        var width = _image.Width * scale;
        var height = _image.Height * scale;
        e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        e.Graphics.DrawImage(_image, (ClientSize.Width - width) / 2, (ClientSize.Height - height) / 2, width, height);
    }
}
