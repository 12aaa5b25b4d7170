/*
 * Holds the category and location trees: each Group is one node, linked to its parent by ParentID,
 * with a Path of names joined by backslashes. GetGroups fills the static Categories or Locations
 * dictionary by walking the table from the root down, and AddGroup, UpdateGroup and RemoveGroup
 * change a row and keep that dictionary and the cached paths in step. One class serves both trees;
 * GroupType chooses both the table and the dictionary. RemoveGroup asks the user what to do with
 * the disks and then deletes the whole subtree in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public class Group
    {
        /// <summary>
        /// Shared caches keyed by group id; AddGroup and RemoveGroup use them without a null check,
        /// so GetGroups must have created them first.
        /// </summary>
        public static Dictionary<long, Group> Categories;
        public static Dictionary<long, Group> Locations;

        public long ID { get; set; }

        public long ParentID { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Set only by this class, from the parent's Path, so it stays right only while parents are
        /// in the cache.
        /// </summary>
        public string Path { get; private set; }

        public GroupBy GroupType { get; private set; }

        private readonly string _table;

        public enum GroupBy
        {
            Category,
            Location
        }

        public Group(GroupBy groupBy)
        {
            GroupType = groupBy;
            // Any value other than Category maps to the Locations table.
            _table = groupBy.Equals(GroupBy.Category) ? "Categories" : "Locations";
        }

        /// <summary>
        /// Called with no parent it starts at the root rows, whose ParentID is 0, and recurses into
        /// each child.
        /// </summary>
        public static void GetGroups(GroupBy groupBy, Group parent = null)
        {
            var sqLiteDatabase = new SQLiteDatabase(false);

            var table = groupBy.Equals(GroupBy.Category) ? "Categories" : "Locations";
            var query = $"select id, ParentID, Name, Comment from {table} WHERE ParentID = '{parent?.ID ?? 0}'";

            var parentDataTable = sqLiteDatabase.GetDataTable(query);
            if (groupBy.Equals(GroupBy.Category))
            {
                if (Categories == null) Categories = new Dictionary<long, Group>();
            }
            else if (Locations == null) Locations = new Dictionary<long, Group>();

            foreach (DataRow row in parentDataTable.Rows)
            {
                var group = new Group(groupBy)
                    {
                        ID = long.Parse(row["id"].ToString()),
                        ParentID = long.Parse(row["ParentID"].ToString()),
                        Name = SQLiteDatabase.RetrieveOriginal(row["Name"].ToString()),
                        Comment = SQLiteDatabase.RetrieveOriginal(row["Comment"].ToString())
                    };
                // The parent's path is already set because parents are built before their
                // children, e.g. "Music" then "Music\Rock".
                group.Path = parent != null ? parent.Path + "\\" + group.Name : group.Name;
                // Recursion happens before the Add below, so children enter the dictionary before
                // their parent.
                GetGroups(groupBy, group);

                if (groupBy.Equals(GroupBy.Category))
                {
                    Categories.Add(group.ID, group);
                }
                else
                {
                    Locations.Add(group.ID, group);
                }
            }
        }

        /// <summary>
        /// The parent's Path is read from the cache, so a ParentID other than 0 must already be
        /// loaded there.
        /// </summary>
        public bool AddGroup()
        {
            var sqLiteDatabase = new SQLiteDatabase(false);

            var newGroupData = new Dictionary<string, string>
            {
                {
                    "ParentID", ParentID.ToString(CultureInfo.InvariantCulture)
                },
                {
                    "Name", SecurityElement.Escape(Name)
                },
                {
                    "Comment", SecurityElement.Escape(Comment)
                }
            };

            // The cache entry is added under the returned id even when that id is 0.
            ID = sqLiteDatabase.Insert(_table, newGroupData);
            if (GroupType.Equals(GroupBy.Category))
            {
                Categories.Add(ID, this);
                Path = ParentID.Equals(0L) ? Name : Categories[ParentID].Path + "\\" + Name;
            }
            else
            {
                Locations.Add(ID, this);
                Path = ParentID.Equals(0L) ? Name : Locations[ParentID].Path + "\\" + Name;
            }
            return !ID.Equals(0L);
        }

        public bool UpdateGroup()
        {
            var sqLiteDatabase = new SQLiteDatabase(false);
            var updatedGroupData = new Dictionary<string, string>
            {
                {
                    "Name", SecurityElement.Escape(Name)
                },
                {
                    "Comment", SecurityElement.Escape(Comment)
                }
            };
            // Only the last path segment is replaced, so "Music\Rock" renamed to "Pop" becomes
            // "Music\Pop". ParentID is not written, so the group keeps its place. The cached
            // descendants take the new path, e.g. "Music\Rock\Punk" becomes "Music\Pop\Punk".
            if (Path.Contains("\\"))
                Path = Path.Substring(0,Path.LastIndexOf(@"\", StringComparison.Ordinal))+"\\"+Name;
            else
                Path = Name;
            // Both branches work on the same dictionary, so the child walk below follows this
            // group's own tree.
            var groups = GroupType.Equals(GroupBy.Category) ? Categories : Locations;
            // Walks down recursively, setting each child's path from its freshly updated parent
            // before visiting that child's children.
            void UpdateChildPaths(Group parent)
            {
                foreach (var child in groups.Values.Where(group => group.ParentID.Equals(parent.ID)))
                {
                    child.Path = parent.Path + "\\" + child.Name;
                    UpdateChildPaths(child);
                }
            }
            UpdateChildPaths(this);

            // The cache paths are already changed even if this update returns false.
            return sqLiteDatabase.Update(_table, updatedGroupData, " id = '" + ID + "'");
        }

        /// <summary>
        /// Yes deletes the disks of every group in the subtree, No keeps them but clears their
        /// link, and Cancel stops before anything changes.
        /// </summary>
        public bool RemoveGroup()
        {
            var categoryOrLocation = GroupType.Equals(GroupBy.Category) ? "Category" : "Location";
            var result = MessageBox.Show($"Do you want to delete all the disks in this {categoryOrLocation}?",
                $"Delete {categoryOrLocation}", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (result.Equals(DialogResult.Cancel))
                return false;

            // Built with true, and ended with CommitTransaction or RollbackTransaction below.
            var sqLiteDatabase = new SQLiteDatabase(true);
            var successful = sqLiteDatabase.Delete(_table, $" id = '{ID}'");
            // A failed delete ends the transaction and leaves the catalog and the cache as they were.
            if (!successful)
            {
                sqLiteDatabase.RollbackTransaction();
                return false;
            }

            // The subtree is read after the group's own row is deleted, which works because child
            // rows still hold its id as ParentID.
            var idsToDelete = GetChildren(sqLiteDatabase, ID).Concat(new[] {ID}).ToArray();

            foreach (var id in idsToDelete)
            {
                // Deleting by ParentID for every id in the subtree removes every descendant row,
                // while the group's own row went earlier by id.
                sqLiteDatabase.Delete(_table, $" ParentID = '{id}'");
                if (GroupType.Equals(GroupBy.Category)) Categories.Remove(id);
                else Locations.Remove(id);
            }

            // The disk column name is built from the same word, giving CategoryID or LocationID.
            if (result.Equals(DialogResult.Yes))
            {
                foreach (var id in idsToDelete)
                {
                    var diskDataTable = sqLiteDatabase.GetDataTable($"Select id FROM Disks WHERE {categoryOrLocation}ID = '{id}'");
                    foreach (DataRow row in diskDataTable.Rows)
                    {
                        var disk = new Disk { ID = Convert.ToInt64(row["id"].ToString()) };
                        // The shared database object is passed in, so the disk removals fall
                        // inside this transaction.
                        disk.RemoveDisk(sqLiteDatabase);
                    }
                }
            }
            else
            {
                // Setting the column to "0" leaves the kept disks with no category or location.
                var nullId = new Dictionary<string, string> {{$"{categoryOrLocation}ID", "0"}};
                foreach (var id in idsToDelete)
                {
                    sqLiteDatabase.Update("Disks", nullId, $"{categoryOrLocation}ID = '{id}'");
                }
            }

            sqLiteDatabase.CommitTransaction();
            return true;
        }

        /// <summary>
        /// Returns all descendants, not just direct children: for 1 with children 2 and 3, where 2
        /// has child 4, GetChildren(1) yields 2, 3, 4.
        /// </summary>
        private IEnumerable<long> GetChildren(SQLiteDatabase sqLiteDatabase, long id)
        {
            var dataTable = sqLiteDatabase.GetDataTable($"Select id from {_table} WHERE ParentID = '{id}'");
            var children = new List<long>();
            children.AddRange(dataTable.Rows.Cast<DataRow>().Select(dataRow => long.Parse(dataRow["id"].ToString())));
            IEnumerable<long> descendants = children;
            foreach (var child in children)
            {
                // Each recursive call runs its query right away, so the whole subtree is read
                // before this method returns.
                descendants = descendants.Concat(GetChildren(sqLiteDatabase, child));
            }
            return descendants;
        }
    }
}
