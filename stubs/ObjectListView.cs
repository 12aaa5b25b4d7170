// Stands in for the ObjectListView library (namespace BrightIdeasSoftware): a ListView that shows model
// objects through its columns' aspects, with filtering, sorting, grouping, cell editing and a tree variant.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware;

public delegate object AspectGetterDelegate(object rowObject);
public delegate string AspectToStringConverterDelegate(object value);
public delegate object GroupKeyGetterDelegate(object rowObject);
public delegate string GroupKeyToTitleConverterDelegate(object groupKey);
public delegate void SortDelegate(OLVColumn column, SortOrder sortOrder);
public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

public class ModelFilter
{
    private readonly Predicate<object> _predicate;
    public ModelFilter(Predicate<object> predicate) => _predicate = predicate;
    public virtual bool Filter(object modelObject) => _predicate == null || _predicate(modelObject);
}

public class CellEditEventArgs : EventArgs
{
    public CellEditEventArgs(OLVColumn column, ListViewItem item)
    {
        Column = column;
        RowObject = (item as OLVListItem)?.RowObject;
    }
    public OLVColumn Column { get; }
    public object RowObject { get; }
    public object Value { get; set; }
    public object NewValue { get; set; }
    public bool Cancel { get; set; }
}

public class OLVGroup
{
    public object Key { get; set; }
    public string Header { get; set; }
    public List<object> Contents { get; } = new();
}

public class CreateGroupsEventArgs : EventArgs
{
    public CreateGroupsEventArgs(OLVColumn column, List<OLVGroup> groups) { Column = column; Groups = groups; }
    public OLVColumn Column { get; }
    public List<OLVGroup> Groups { get; set; }
    public bool Canceled { get; set; }
}

public class OLVListItem : ListViewItem
{
    public OLVListItem(object rowObject) => RowObject = rowObject;
    public object RowObject { get; }
}

public class OLVColumn : ColumnHeader
{
    public string AspectName { get; set; }
    public AspectGetterDelegate AspectGetter { get; set; }
    public AspectToStringConverterDelegate AspectToStringConverter { get; set; }
    public string AspectToStringFormat { get; set; }
    public string ImageAspectName { get; set; }
    public GroupKeyGetterDelegate GroupKeyGetter { get; set; }
    public GroupKeyToTitleConverterDelegate GroupKeyToTitleConverter { get; set; }
    public bool UseInitialLetterForGroup { get; set; }
    public bool Groupable { get; set; } = true;
    public bool Sortable { get; set; } = true;
    public bool IsEditable { get; set; } = true;
    /// <summary>
    /// Hideable and IsTileViewColumn are only stored; this stub has no column chooser and no tile
    /// view columns, which the real ObjectListView builds from them.
    /// </summary>
    public bool Hideable { get; set; } = true;
    public bool FillsFreeSpace { get; set; }
    public bool IsTileViewColumn { get; set; }
    public int MinimumWidth { get; set; } = -1;

    /// <summary>
    /// An aspect name is looked up as one public property or field of the row, so a dotted path
    /// such as a.b gives null here, while the real library follows such paths.
    /// </summary>
    private static MemberInfo Member(object row, string name) =>
        row == null || string.IsNullOrEmpty(name) ? null
            : (MemberInfo)row.GetType().GetProperty(name) ?? row.GetType().GetField(name);

    private static object Read(object row, string name) => Member(row, name) switch
    {
        PropertyInfo p => p.GetValue(row, null),
        FieldInfo f => f.GetValue(row),
        _ => null
    };

    public object GetValue(object rowObject) => AspectGetter != null ? AspectGetter(rowObject) : Read(rowObject, AspectName);

    public string ValueToString(object value)
    {
        if (AspectToStringConverter != null) return AspectToStringConverter(value) ?? "";
        if (!string.IsNullOrEmpty(AspectToStringFormat)) return string.Format(AspectToStringFormat, value);
        return value?.ToString() ?? "";
    }

    public string GetStringValue(object rowObject) => ValueToString(GetValue(rowObject));

    public string GetImageKey(object rowObject) => Read(rowObject, ImageAspectName)?.ToString();

    public void PutValue(object rowObject, object value)
    {
        var member = Member(rowObject, AspectName);
        var type = member is PropertyInfo p ? p.PropertyType : (member as FieldInfo)?.FieldType;
        if (type == null || member is PropertyInfo { CanWrite: false }) return;
        var target = Nullable.GetUnderlyingType(type) ?? type;
        if (value != null && !target.IsInstanceOfType(value))
            try { value = Convert.ChangeType(value, target); } catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException) { return; }
        if (member is PropertyInfo pi) pi.SetValue(rowObject, value, null); else ((FieldInfo)member).SetValue(rowObject, value);
    }

    public object GetGroupKey(object rowObject)
    {
        if (GroupKeyGetter != null) return GroupKeyGetter(rowObject);
        var value = GetValue(rowObject);
        if (!UseInitialLetterForGroup) return value;
        var s = value?.ToString();
        return string.IsNullOrEmpty(s) ? "" : s.Substring(0, 1).ToUpperInvariant();
    }

    public string ConvertGroupKeyToTitle(object key) =>
        GroupKeyToTitleConverter != null ? GroupKeyToTitleConverter(key) : key == null ? "" : ValueToString(key);
}

public class ObjectListView : ListView, ISupportInitialize
{
    private List<object> _objects = new();
    private ModelFilter _modelFilter;
    private bool _building, _selectionPending;
    private MouseButtons _headerButton;
    private readonly Label _emptyLabel = new() { AutoSize = false, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gray, Visible = false };
    private TextBox _editor;
    private CellEditEventArgs _editArgs;

    public ObjectListView()
    {
        View = View.Details;
        EditorHost.Controls.Add(_emptyLabel);
        HookHeader();
    }

    /// <summary>
    /// Nothing in this stub reads AllColumns; in the real ObjectListView it holds every column,
    /// shown or hidden, and is used when columns are rebuilt.
    /// </summary>
    public List<OLVColumn> AllColumns { get; } = new();
    public Color AlternateRowBackColor { get; set; } = Color.Empty;
    public bool UseAlternatingBackColors { get; set; }
    /// <summary>
    /// Both are only stored: the editor here covers the label or column rectangle and Tab does not
    /// move it, whereas the real control honours both settings.
    /// </summary>
    public bool CellEditUseWholeCell { get; set; }
    public bool CellEditTabChangesRows { get; set; }
    public bool SelectAllOnControlA { get; set; } = true;
    public bool ShowCommandMenuOnRightClick { get; set; }
    public bool ShowItemCountOnGroups { get; set; }
    /// <summary>
    /// These display flags are only stored and change no drawing here, unlike the real control.
    /// </summary>
    public bool UseExplorerTheme { get; set; }
    public bool UseFilterIndicator { get; set; }
    /// <summary>
    /// Only stored: ModelFilter is applied whatever this is, while the real ObjectListView ignores
    /// ModelFilter unless UseFiltering is true.
    /// </summary>
    public bool UseFiltering { get; set; }
    public bool UseHotItem { get; set; }
    public bool UseTranslucentHotItem { get; set; }
    public bool UseTranslucentSelection { get; set; }
    /// <summary>
    /// Hides ListView.VirtualMode and is only stored, so the list always holds real items and never
    /// raises RetrieveVirtualItem.
    /// </summary>
    public new bool VirtualMode { get; set; }
    public SortDelegate CustomSorter { get; set; }
    public OLVColumn LastSortColumn { get; private set; }
    public SortOrder LastSortOrder { get; private set; } = SortOrder.None;
    public OLVColumn GroupByColumn { get; private set; }

    public event EventHandler SelectionChanged;
    public event CellEditEventHandler CellEditValidating;
    public event CellEditEventHandler CellEditFinishing;
    public event EventHandler<CreateGroupsEventArgs> AboutToCreateGroups;

    public void BeginInit() { }
    public void EndInit() { }

    public string EmptyListMsg
    {
        get => _emptyLabel.Text;
        set { _emptyLabel.Text = value; UpdateEmptyListMsg(); }
    }

    public new View View
    {
        get => base.View;
        set { try { base.View = value; } catch (Exception e) when (e is NotSupportedException or NotImplementedException or InvalidOperationException) { base.View = View.LargeIcon; } }
    }

    public IEnumerable Objects { get => _objects; set => SetObjects(value); }

    public ModelFilter ModelFilter
    {
        get => _modelFilter;
        set { _modelFilter = value; BuildList(); }
    }

    public virtual void SetObjects(IEnumerable collection)
    {
        _objects = collection == null ? new List<object>() : collection.Cast<object>().ToList();
        BuildList();
    }

    public void ClearObjects() => SetObjects(null);

    public OLVListItem ModelToItem(object modelObject) =>
        Items.OfType<OLVListItem>().FirstOrDefault(i => Equals(i.RowObject, modelObject));

    public virtual void RefreshObject(object modelObject)
    {
        var item = ModelToItem(modelObject);
        if (item != null) FillItem(item);
    }

    public void RefreshSelectedObjects() { foreach (var o in SelectedObjects) RefreshObject(o); }

    public ListViewItem SelectedItem
    {
        get => SelectedItems.Count > 0 ? SelectedItems[0] : null;
        set { SelectedItems.Clear(); if (value != null) { value.Selected = true; value.Focused = true; value.EnsureVisible(); } }
    }

    public object SelectedObject
    {
        get => (SelectedItem as OLVListItem)?.RowObject;
        set => SelectObject(value);
    }

    public IList SelectedObjects => new ArrayList(SelectedItems.OfType<OLVListItem>().Select(i => i.RowObject).ToList());

    public void SelectObject(object modelObject) => SelectedItem = ModelToItem(modelObject);

    protected virtual IEnumerable<object> DisplayedObjects() => SortModels(_objects.Where(o => _modelFilter == null || _modelFilter.Filter(o)));

    protected List<object> SortModels(IEnumerable<object> models)
    {
        var list = models.ToList();
        if (LastSortColumn == null || CustomSorter != null || LastSortOrder == SortOrder.None) return list;
        var col = LastSortColumn;
        var sorted = list.Select((o, i) => (o, i, v: col.GetValue(o))).ToList();
        sorted.Sort((a, b) =>
        {
            var r = CompareValues(a.v, b.v);
            return r != 0 ? (LastSortOrder == SortOrder.Descending ? -r : r) : a.i.CompareTo(b.i);
        });
        return sorted.Select(t => t.o).ToList();
    }

    private static int CompareValues(object a, object b)
    {
        if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
        if (a.GetType() == b.GetType() && a is IComparable c) return c.CompareTo(b);
        return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
    }

    protected virtual string PrefixFor(object modelObject) => "";
    protected virtual int IndentFor(object modelObject) => 0;

    protected void FillItem(OLVListItem item)
    {
        var model = item.RowObject;
        var cols = Columns.Cast<ColumnHeader>().ToList();
        var texts = cols.Select(c => c is OLVColumn oc ? oc.GetStringValue(model) : "").ToList();
        if (texts.Count == 0) texts.Add(model?.ToString() ?? "");
        item.SubItems.Clear();
        item.Text = PrefixFor(model) + texts[0];
        for (var i = 1; i < texts.Count; i++) item.SubItems.Add(texts[i]);
        var key = cols.FirstOrDefault() is OLVColumn first ? first.GetImageKey(model) : null;
        if (key != null) item.ImageKey = key;
        item.IndentCount = IndentFor(model);
    }

    public virtual void BuildList()
    {
        var selected = SelectedObjects;
        var top = View == View.Details ? TopItem?.Index ?? 0 : 0;
        _building = true;
        BeginUpdate();
        try
        {
            Items.Clear();
            Groups.Clear();
            var models = DisplayedObjects().ToList();
            var items = models.Select(m => { var it = new OLVListItem(m); FillItem(it); return it; }).ToList();
            // With AlternateRowBackColor left empty no row is tinted here, where the real control
            // falls back to a default colour.
            if (UseAlternatingBackColors && !AlternateRowBackColor.IsEmpty)
                for (var i = 1; i < items.Count; i += 2) items[i].BackColor = AlternateRowBackColor;
            var grouped = GroupByColumn != null && MakeGroups(models, items);
            base.ShowGroups = grouped;
            Items.AddRange(items.ToArray());
            foreach (var it in items) it.Selected = selected.Contains(it.RowObject);
            if (top > 0 && top < Items.Count) TopItem = Items[top];
        }
        finally
        {
            EndUpdate();
            _building = false;
        }
        if (CustomSorter != null && LastSortColumn != null && LastSortOrder != SortOrder.None) CustomSorter(LastSortColumn, LastSortOrder);
        AutoSizeFillColumns();
        UpdateEmptyListMsg();
        if (!selected.Cast<object>().SequenceEqual(SelectedObjects.Cast<object>())) OnSelectedIndexChanged(EventArgs.Empty);
    }

    private bool MakeGroups(List<object> models, List<OLVListItem> items)
    {
        var col = GroupByColumn;
        var groups = new List<OLVGroup>();
        var byKey = new Dictionary<object, OLVGroup>();
        var nullGroup = (OLVGroup)null;
        foreach (var m in models)
        {
            var key = col.GetGroupKey(m);
            OLVGroup g;
            if (key == null) g = nullGroup ??= new OLVGroup { Key = null };
            else if (!byKey.TryGetValue(key, out g)) byKey[key] = g = new OLVGroup { Key = key };
            if (g.Contents.Count == 0 && !groups.Contains(g)) groups.Add(g);
            g.Contents.Add(m);
        }
        groups.Sort((a, b) => CompareValues(a.Key, b.Key) * (LastSortColumn == col && LastSortOrder == SortOrder.Descending ? -1 : 1));
        foreach (var g in groups)
        {
            g.Header = col.ConvertGroupKeyToTitle(g.Key);
            if (ShowItemCountOnGroups) g.Header = $"{g.Header} [{g.Contents.Count} items]";
        }
        var args = new CreateGroupsEventArgs(col, groups);
        AboutToCreateGroups?.Invoke(this, args);
        if (args.Canceled || args.Groups == null) return false;
        var itemOf = new Dictionary<object, OLVListItem>(new RefComparer());
        foreach (var it in items) itemOf[it.RowObject ?? it] = it;
        foreach (var g in args.Groups)
        {
            var lvg = new ListViewGroup(g.Header ?? "") { Tag = g };
            Groups.Add(lvg);
            foreach (var m in g.Contents)
                if (m != null && itemOf.TryGetValue(m, out var it)) it.Group = lvg;
        }
        return true;
    }

    private class RefComparer : IEqualityComparer<object>
    {
        public new bool Equals(object x, object y) => ReferenceEquals(x, y);
        public int GetHashCode(object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
    }

    /// <summary>Groups the rows by the column's group key; null turns groups off.</summary>
    public void BuildGroups(OLVColumn column)
    {
        GroupByColumn = column;
        BuildList();
    }

    /// <summary>
    /// Grouping follows GroupByColumn, set only through BuildGroups or the header menu, so true
    /// here shows no groups until a column is chosen; the real ObjectListView groups by the sort
    /// column whenever ShowGroups is true.
    /// </summary>
    public new bool ShowGroups
    {
        get => base.ShowGroups;
        set { if (!value && GroupByColumn != null) BuildGroups(null); else base.ShowGroups = value && GroupByColumn != null; }
    }

    public void Sort(OLVColumn column, SortOrder order)
    {
        LastSortColumn = column;
        LastSortOrder = order;
        if (CustomSorter != null) CustomSorter(column, order); else BuildList();
    }

    protected override void OnColumnClick(ColumnClickEventArgs e)
    {
        base.OnColumnClick(e);
        if (_headerButton == MouseButtons.Right || Columns[e.Column] is not OLVColumn col || !col.Sortable) return;
        Sort(col, LastSortColumn == col && LastSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        if (_building) return;
        base.OnSelectedIndexChanged(e);
        OnSelectionChanged(e);
    }

    protected virtual void OnSelectionChanged(EventArgs e)
    {
        if (_selectionPending) return;
        if (!IsHandleCreated) { SelectionChanged?.Invoke(this, e); return; }
        _selectionPending = true;
        BeginInvoke((Action)(() => { _selectionPending = false; SelectionChanged?.Invoke(this, e); }));
    }

    private void UpdateEmptyListMsg()
    {
        var show = Items.Count == 0 && !string.IsNullOrEmpty(_emptyLabel.Text);
        _emptyLabel.Visible = show;
        if (!show) return;
        _emptyLabel.BackColor = BackColor;
        _emptyLabel.Font = new Font(Font.FontFamily, Font.Size + 2);
        _emptyLabel.SetBounds(0, View == View.Details ? 30 : 10, ClientSize.Width, 40);
        _emptyLabel.BringToFront();
    }

    private void AutoSizeFillColumns()
    {
        var fill = Columns.OfType<OLVColumn>().Where(c => c.FillsFreeSpace).ToList();
        if (fill.Count == 0 || View != View.Details) return;
        var free = ClientSize.Width - Columns.Cast<ColumnHeader>().Where(c => !fill.Contains(c)).Sum(c => c.Width) - 4;
        foreach (var c in fill) c.Width = Math.Max(c.MinimumWidth > 0 ? c.MinimumWidth : 30, free / fill.Count);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        AutoSizeFillColumns();
        UpdateEmptyListMsg();
    }

    // Column header right-click: Mono's ListView keeps its header in a private control, hooked here by reflection.
    private void HookHeader()
    {
        var field = typeof(ListView).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
            .FirstOrDefault(f => typeof(Control).IsAssignableFrom(f.FieldType) && f.FieldType.Name.Contains("Header"));
        if (field?.GetValue(this) is not Control header) return;
        header.MouseDown += (_, e) => _headerButton = e.Button;
        header.MouseUp += (_, e) => { if (e.Button == MouseButtons.Right) ShowColumnMenu(ColumnAt(e.X), header, e.Location); };
    }

    private OLVColumn ColumnAt(int x)
    {
        foreach (var c in Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex))
            if ((x -= c.Width) < 0) return c as OLVColumn;
        return null;
    }

    public void ShowColumnMenu(OLVColumn column, Control control, Point location)
    {
        if (!ShowCommandMenuOnRightClick) return;
        var menu = new ContextMenuStrip();
        // The menu offers only grouping commands; the real control's header menu can also sort and
        // choose columns.
        if (column is { Groupable: true }) menu.Items.Add($"Group by '{column.Text}'", null, (_, _) => BuildGroups(column));
        if (GroupByColumn != null) menu.Items.Add("Turn off groups", null, (_, _) => BuildGroups(null));
        if (menu.Items.Count > 0) menu.Show(control, location);
    }

    public void StartCellEdit(ListViewItem item, int subItemIndex)
    {
        if (item is not OLVListItem olvItem || subItemIndex < 0 || subItemIndex >= Columns.Count) return;
        if (Columns[subItemIndex] is not OLVColumn col) return;
        FinishCellEdit(false);
        Rectangle r;
        if (subItemIndex == 0 || View != View.Details) r = item.GetBounds(ItemBoundsPortion.Label);
        else
        {
            r = item.Bounds;
            var x = r.X + Columns.Cast<ColumnHeader>().Where(c => c.DisplayIndex < col.DisplayIndex).Sum(c => c.Width);
            r = new Rectangle(x, r.Y, col.Width, r.Height);
        }
        var value = col.GetValue(olvItem.RowObject);
        // The editor is always a TextBox; the real control picks an editor by the value's type,
        // such as a check box for booleans.
        _editor = new TextBox { Text = value?.ToString() ?? "", Font = Font, BorderStyle = BorderStyle.FixedSingle };
        _editArgs = new CellEditEventArgs(col, item) { Value = value };
        _editor.SetBounds(r.X, r.Y, Math.Max(r.Width, 60), Math.Max(r.Height, _editor.PreferredHeight));
        _editor.KeyDown += (_, e) =>
        {
            if (e.KeyCode is Keys.Enter or Keys.Escape) { e.Handled = e.SuppressKeyPress = true; FinishCellEdit(e.KeyCode == Keys.Enter); }
        };
        _editor.LostFocus += (_, _) => FinishCellEdit(true, true);
        EditorHost.Controls.Add(_editor);
        _editor.BringToFront();
        _editor.Focus();
        _editor.SelectAll();
    }

    // Under Mono the rows are painted by a private child control that would hide an editor or label added to the list itself.
    private Control EditorHost => typeof(ListView).GetField("item_control", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(this) as Control ?? this;

    /// <summary>Ends the edit: commit runs CellEditValidating and CellEditFinishing, then writes the value back.</summary>
    public void FinishCellEdit(bool commit, bool focusLost = false)
    {
        var editor = _editor;
        var args = _editArgs;
        if (editor == null) return;
        // Escape arrives with commit false and raises no event; the real control still raises
        // CellEditFinishing, with Cancel set.
        if (commit)
        {
            var text = editor.Text;
            object newValue = text;
            var type = args.Value?.GetType();
            if (type != null && type != typeof(string))
                try { newValue = Convert.ChangeType(text, type); } catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException) { }
            args.NewValue = newValue;
            args.Cancel = false;
            CellEditValidating?.Invoke(this, args);
            if (args.Cancel && !focusLost) { editor.Focus(); return; }
            if (!args.Cancel)
            {
                CellEditFinishing?.Invoke(this, args);
                if (!args.Cancel)
                {
                    args.Column.PutValue(args.RowObject, args.NewValue);
                    RefreshObject(args.RowObject);
                }
            }
        }
        _editor = null;
        _editArgs = null;
        editor.Parent?.Controls.Remove(editor);
        editor.Dispose();
        if (!focusLost) Focus();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.A && MultiSelect && SelectAllOnControlA)
        {
            foreach (ListViewItem it in Items) it.Selected = true;
            e.Handled = true;
        }
        base.OnKeyDown(e);
    }
}

public class TreeListView : ObjectListView
{
    public delegate bool CanExpandGetterDelegate(object model);
    public delegate IEnumerable ChildrenGetterDelegate(object model);

    private readonly HashSet<object> _expanded = new();
    private readonly Dictionary<object, List<object>> _children = new();
    private readonly Dictionary<object, int> _depth = new();

    public CanExpandGetterDelegate CanExpandGetter { get; set; }
    public ChildrenGetterDelegate ChildrenGetter { get; set; }

    public override void SetObjects(IEnumerable collection)
    {
        _expanded.Clear();
        _children.Clear();
        base.SetObjects(collection);
    }

    /// <summary>
    /// This stub has no ParentGetter, which the real TreeListView offers; the parent is found only
    /// among cached ChildrenGetter results, so a model whose parent's children were never fetched
    /// gives null.
    /// </summary>
    public object GetParent(object model) => model == null ? null : _children.FirstOrDefault(p => p.Value.Contains(model)).Key;

    public bool CanExpand(object model) => model != null && (CanExpandGetter?.Invoke(model) ?? false);
    public bool IsExpanded(object model) => model != null && _expanded.Contains(model);

    public IEnumerable GetChildren(object model)
    {
        if (!CanExpand(model) || ChildrenGetter == null) return new List<object>();
        if (!_children.TryGetValue(model, out var list))
            _children[model] = list = (ChildrenGetter(model) ?? new List<object>()).Cast<object>().ToList();
        return list;
    }

    public void Expand(object model)
    {
        if (!CanExpand(model) || !_expanded.Add(model)) return;
        GetChildren(model);
        BuildList();
    }

    public void Collapse(object model)
    {
        if (model != null && _expanded.Remove(model)) BuildList();
    }

    public void ToggleExpansion(object model)
    {
        if (IsExpanded(model)) Collapse(model); else Expand(model);
    }

    protected override IEnumerable<object> DisplayedObjects()
    {
        _depth.Clear();
        var result = new List<object>();
        void Add(IEnumerable<object> models, int depth)
        {
            foreach (var m in SortModels(models.Where(o => ModelFilter == null || ModelFilter.Filter(o))))
            {
                if (m == null || _depth.ContainsKey(m)) continue;
                _depth[m] = depth;
                result.Add(m);
                if (IsExpanded(m)) Add(GetChildren(m).Cast<object>(), depth + 1);
            }
        }
        Add(Objects.Cast<object>(), 0);
        return result;
    }

    /// <summary>
    /// The prefixes become part of the first column's text and stand in for the expand glyphs the
    /// real TreeListView draws; a click on the prefix toggles the row in OnMouseDown.
    /// </summary>
    protected override string PrefixFor(object model) => CanExpand(model) ? (IsExpanded(model) ? "- " : "+ ") : "   ";
    protected override int IndentFor(object model) => _depth.TryGetValue(model, out var d) ? d : 0;

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (e.Button != MouseButtons.Left || GetItemAt(e.X, e.Y) is not OLVListItem item || !CanExpand(item.RowObject)) return;
        var label = item.GetBounds(ItemBoundsPortion.Label);
        if (e.X < label.X + TextRenderer.MeasureText("- ", Font).Width) ToggleExpansion(item.RowObject);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        // Left only collapses the selected row here, while on an already collapsed row the real
        // TreeListView moves the selection to its parent.
        if (SelectedObject is { } model && e.KeyCode is Keys.Left or Keys.Right)
        {
            if (e.KeyCode == Keys.Right) Expand(model); else Collapse(model);
            SelectObject(model);
            e.Handled = true;
            return;
        }
        base.OnKeyDown(e);
    }
}
