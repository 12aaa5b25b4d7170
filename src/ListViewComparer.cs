/*
 * Sorts list view items by the text in one column, using natural order. Each string is split into
 * runs of digits and runs of non-digits. Paired digit runs are compared as numbers, and other runs
 * are compared ordinally, ignoring case. Descending order negates the ascending result.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker;

/// <summary>
///     This class is an implementation of the 'IComparer' interface.
/// </summary>
internal class ListViewComparer : IComparer
{
    private readonly int _columnIndex;
    private readonly SortOrder _sortOrder;

    /// <summary>
    ///     Class constructor.
    /// </summary>
    /// <param name="olvColumn"></param>
    /// <param name="sortOrder"></param>
    public ListViewComparer(OLVColumn olvColumn, SortOrder sortOrder)
    {
        // The sort order and column index are fixed here; a new comparer is needed for another
        // column or direction.
        _sortOrder = sortOrder;
        // The subitem index is the column's index, whatever its display position.
        _columnIndex = olvColumn.Index;
    }

    public int Compare(object x, object y)
    {
        var itemX = x as ListViewItem;
        var itemY = y as ListViewItem;

        // Anything that is not a ListViewItem compares as equal.
        if (itemX == null || itemY == null)
            return 0;

        // An item with too few subitems sorts as if that cell were empty.
        var textX = itemX.SubItems.Count <= _columnIndex ? "" : itemX.SubItems[_columnIndex].Text;
        var textY = itemY.SubItems.Count <= _columnIndex ? "" : itemY.SubItems[_columnIndex].Text;

        return _sortOrder == SortOrder.Ascending ? Compare(textX, textY) : -Compare(textX, textY);
    }

    private static int Compare(string s1, string s2)
    {
        if (s1 == null)
            return 0;
        if (s2 == null)
            return 0;

        var i1 = s1.Length;
        var i2 = s2.Length;

        var index1 = 0;
        var index2 = 0;

        while (index1 < i1 && index2 < i2)
        {
            var ch1 = s1[index1];
            var ch2 = s2[index2];

            // Each buffer is as long as its whole string, so the unused tail stays '\0'. That is
            // why the text comparison trims '\0'.
            var space1 = new char[i1];
            var loc1 = 0;

            var space2 = new char[i2];
            var loc2 = 0;

            // Takes characters while their digit-ness matches the run's first character. For
            // example, "file10" splits into "file" and "10".
            do
            {
                space1[loc1++] = ch1;
                ++index1;

                if (index1 >= i1) break;

                ch1 = s1[index1];
            } while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

            do
            {
                space2[loc2++] = ch2;
                ++index2;

                if (index2 >= i2) break;

                ch2 = s2[index2];
            } while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

            var str1 = new string(space1);
            var str2 = new string(space2);

            int result;

            if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
            {
                var resultx = long.TryParse(str1, out long thisNumericChunk);
                var resulty = long.TryParse(str2, out long thatNumericChunk);

                // Digit runs compare by value, so "file9" sorts before "file10". A run that
                // overflows long fails to parse, and the pair then counts as equal.
                result = resultx && resulty ? thisNumericChunk.CompareTo(thatNumericChunk) : 0;
            }
            else
            {
                result = string.Compare(str1.Trim('\0'), str2.Trim('\0'), StringComparison.OrdinalIgnoreCase);
            }

            if (result != 0)
                return result;
        }

        // When every compared run matches, the longer original string sorts later. For "a01"
        // versus "a1", the runs are equal as numbers, so 3 - 2 = 1 puts "a01" second.
        return i1 - i2;
    }
}
