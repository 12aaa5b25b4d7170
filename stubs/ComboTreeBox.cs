// Stands in for the ComboTreeBox control: a drop-down list showing nested nodes, indented by depth.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware;

public class ComboTreeNode
{
    internal ComboTreeBox OwnerBox;

    public ComboTreeNode(string text)
    {
        Text = text;
        Nodes = new ComboTreeNodeCollection(this, null);
    }

    public string Text { get; set; }
    public object Tag { get; set; }
    public ComboTreeNode Parent { get; internal set; }
    public ComboTreeNodeCollection Nodes { get; }
    internal ComboTreeBox Box => Parent != null ? Parent.Box : OwnerBox;
    internal int Depth => Parent == null ? 0 : Parent.Depth + 1;
    public override string ToString() => Text;
}

public class ComboTreeNodeCollection : Collection<ComboTreeNode>
{
    private readonly ComboTreeNode _owner;
    private readonly ComboTreeBox _box;

    internal ComboTreeNodeCollection(ComboTreeNode owner, ComboTreeBox box)
    {
        _owner = owner;
        _box = box;
    }

    private void Attach(ComboTreeNode node, bool attach)
    {
        node.Parent = attach ? _owner : null;
        node.OwnerBox = attach ? _box : null;
    }

    protected override void InsertItem(int index, ComboTreeNode item)
    {
        Attach(item, true);
        base.InsertItem(index, item);
        (_box ?? _owner.Box)?.Fill();
    }

    protected override void SetItem(int index, ComboTreeNode item)
    {
        Attach(this[index], false);
        Attach(item, true);
        base.SetItem(index, item);
        (_box ?? _owner.Box)?.Fill();
    }

    protected override void RemoveItem(int index)
    {
        Attach(this[index], false);
        base.RemoveItem(index);
        (_box ?? _owner.Box)?.Fill();
    }

    protected override void ClearItems()
    {
        foreach (var node in this) Attach(node, false);
        base.ClearItems();
        (_box ?? _owner.Box)?.Fill();
    }
}

public class ComboTreeBox : ComboBox
{
    public ComboTreeBox()
    {
        DropDownStyle = ComboBoxStyle.DropDownList;
        DrawMode = DrawMode.OwnerDrawFixed;
        ItemHeight = 18;
        Nodes = new ComboTreeNodeCollection(null, this);
    }

    public ComboTreeNodeCollection Nodes { get; }

    public ImageList Images { get; set; }

    public ComboTreeNode SelectedNode
    {
        get => SelectedItem as ComboTreeNode;
        set => SelectedItem = value;
    }

    /// <summary>All nodes are always listed; this refreshes the list.</summary>
    public void ExpandAll() => Fill();

    /// <summary>
    /// Every node is listed, depth-first with each parent before its children; the real
    /// ComboTreeBox lets nodes collapse so that their children leave the drop-down.
    /// </summary>
    private static IEnumerable<ComboTreeNode> Flatten(IEnumerable<ComboTreeNode> nodes) =>
        nodes.SelectMany(node => new[] { node }.Concat(Flatten(node.Nodes)));

    internal void Fill()
    {
        var selected = SelectedNode;
        BeginUpdate();
        Items.Clear();
        Items.AddRange(Flatten(Nodes).Cast<object>().ToArray());
        SelectedItem = selected != null && Items.Contains(selected) ? selected : null;
        EndUpdate();
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        e.DrawBackground();
        if (e.Index >= 0 && Items[e.Index] is ComboTreeNode node)
        {
            var x = e.Bounds.X + 2 + ((e.State & DrawItemState.ComboBoxEdit) == 0 ? node.Depth * 16 : 0);
            if (Images != null && Images.Images.Count > 0)
            {
                // Every row draws image 0 of Images, while the real control's nodes can each
                // choose their own image, which these stub nodes cannot.
                Images.Draw(e.Graphics, x, e.Bounds.Y + (e.Bounds.Height - Images.ImageSize.Height) / 2, 0);
                x += Images.ImageSize.Width + 3;
            }
            TextRenderer.DrawText(e.Graphics, node.Text, e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height),
                e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
        e.DrawFocusRectangle();
    }
}
