/*
 * Builds the category and location hierarchies held in Group.Categories and Group.Locations into
 * TreeView and ComboTreeBox controls, and prepares the fonts and image lists these views and the
 * folder tree list use. Each Generate method loads the group dictionary if it is null, clears the
 * control, adds pseudo nodes for the whole set and for ID 0, then calls a recursive builder for
 * every group whose ParentID is 0. A builder that meets the requested ID stores its node in a
 * static field, and the Generate method reads that field only after building, to set the
 * selection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker
{
    public static partial class HelperMethods
    {
        /// <summary>
        /// Node whose group ID matched the requested ID during the latest TreeView build; category
        /// and location builds share it. It is not cleared before a build, so a requested ID that
        /// matches nothing leaves whatever node an earlier build stored.
        /// </summary>
        private static TreeNode _selectedNode;
        /// <summary>
        /// Combo box counterpart of _selectedNode, set by the combo builders and read by the combo
        /// Generate methods once building ends.
        /// </summary>
        public static ComboTreeNode _selectedComboTreeNode;

        /// <summary>
        /// Generate treeview with categories
        /// </summary>
        public static void GenerateCategories(TreeView treeViewCategories, long categoryID = 0, bool includeRoot = false, bool includeCount = false)
        {
            // Font and image list go on first, so every node added below gets the setting's font
            // and the single icon at index 0.
            GetCategoryIcons(treeViewCategories);

            // The dictionary is only loaded when nothing is cached; a loaded dictionary is used as
            // it stands.
            if (Group.Categories == null)
            {
                Group.GetGroups(Group.GroupBy.Category);
            }

            treeViewCategories.Nodes.Clear();

            // Receives the summed subtree counts of the top-level categories through the ref
            // parameter of the builder.
            int disks = 0;

            if (includeCount)
            {
                // The root label shows this overall disk total rather than the sum of the subtrees
                // below it.
                var total = Disk.GetTotalDisks();
                // Tagging the root with a Group of ID 0 means that in counted mode every node, the
                // root included, carries a Group in Tag; the other modes store plain IDs instead,
                // so handlers must expect either kind.
                TreeNode root = new TreeNode("All Categories (" + total + ")") { Tag = new Group(Group.GroupBy.Category) { ID = 0 } };
                // Top-level categories are those with ParentID 0; each one's descendants are
                // pulled in by the recursive builder.
                var parents = Group.Categories.Values.Where(category => category.ParentID.Equals(0));
                foreach (var category in parents)
                {
                    root.Nodes.Add(GetCategoryNodes(category, categoryID, true, ref disks));
                }

                // Toggle on the new, collapsed root expands it, so the first level is visible once
                // the root is added.
                root.Toggle();
                treeViewCategories.Nodes.Add(root);
            }
            else
            {
                TreeNode root;
                // With includeRoot, an untagged "All Categories" node holds Uncategorized (Tag 0)
                // and every top-level category; without it, Uncategorized and the top-level
                // categories sit side by side at the top of the view.
                if (includeRoot)
                {
                    root = new TreeNode("All Categories");
                    root.Nodes.Add(new TreeNode("Uncategorized") { Tag = 0 });
                }
                else
                {
                    root = new TreeNode("Uncategorized") { Tag = 0 };
                }
                treeViewCategories.Nodes.Add(root);
                var parents = Group.Categories.Values.Where(category => category.ParentID.Equals(0));
                foreach (var category in parents)
                {
                    if (includeRoot)
                    {
                        root.Nodes.Add(GetCategoryNodes(category, categoryID, false, ref disks));
                    }
                    else
                    {
                        treeViewCategories.Nodes.Add(GetCategoryNodes(category, categoryID, false, ref disks));
                    }
                }
            }

            // ID 0 means no selection is asked for; otherwise _selectedNode, stored by the builder
            // calls above, becomes the selected node.
            if (!categoryID.Equals(0))
            {
                treeViewCategories.SelectedNode = _selectedNode;
            }
            // Only the direct parent is expanded, which shows a selected node one level deep; for
            // deeper nodes the ancestors above that parent keep their state.
            if (treeViewCategories.SelectedNode != null && treeViewCategories.SelectedNode.Parent != null)
            {
                treeViewCategories.SelectedNode.Parent.Expand();
            }
        }

        /// <summary>
        /// Builds one category node and, depth first, all its descendants. In counted mode the
        /// label holds the category's own disk count plus every descendant's: for category A with 2
        /// disks and child B with 3, B reads "B (3)" and A reads "A (5)", and 5 is added to the
        /// caller's total.
        /// </summary>
        private static TreeNode GetCategoryNodes(Group category, long categoryID, bool includeCount, ref int disks)
        {
            TreeNode treeNode;
            var disksCount = 0;
            // Counted mode tags the node with the Group object and sets its text later; plain mode
            // tags it with the category ID and names it at once.
            if (includeCount)
            {
                disksCount = Disk.GetDisksCategory(category.ID);
                treeNode = new TreeNode { Tag = category };
            }
            else
            {
                treeNode = new TreeNode(category.Name) { Tag = category.ID };
            }

            // Children are found by scanning the whole dictionary for a matching ParentID, so each
            // node costs one pass over all categories.
            var children = Group.Categories.Values.Where(childCategory => childCategory.ParentID.Equals(category.ID));
            foreach (var child in children)
            {
                // The node's own counter goes in by ref, so each child adds its subtree total to
                // it before the label is written.
                treeNode.Nodes.Add(GetCategoryNodes(child, categoryID, includeCount, ref disksCount));
            }

            if (includeCount)
            {
                disks += disksCount;
                // Written after the loop because the count needs every descendant first.
                treeNode.Text = String.Format("{0} ({1})", category.Name, disksCount);
            }

            // When two nodes have the requested ID, the one built last is kept.
            if (category.ID.Equals(categoryID))
            {
                _selectedNode = treeNode;
            }

            return treeNode;
        }

        /// <summary>
        /// Fills a ComboTreeBox with the category tree. It follows the same pseudo-node layout as
        /// GenerateCategories, with no counts, and always ends with a node selected and the whole
        /// tree expanded.
        /// </summary>
        public static void GenerateComboBoxCategories(ComboTreeBox comboTreeBoxCategories, long categoryID = 0, bool includeRoot = false)
        {
            GetCategoryComboBoxIcons(comboTreeBoxCategories);

            if (Group.Categories == null)
            {
                Group.GetGroups(Group.GroupBy.Category);
            }

            comboTreeBoxCategories.Nodes.Clear();

            ComboTreeNode root;
            if (includeRoot)
            {
                root = new ComboTreeNode("All Categories");
                root.Nodes.Add(new ComboTreeNode("Uncategorized") { Tag = 0 });
            }
            else
            {
                root = new ComboTreeNode("Uncategorized") { Tag = 0 };
            }

            comboTreeBoxCategories.Nodes.Add(root);
            var parents = Group.Categories.Values.Where(category => category.ParentID.Equals(0));
            foreach (var category in parents)
            {
                if (includeRoot)
                {
                    root.Nodes.Add(GetCategoryComboBoxNodes(category, categoryID));
                }
                else
                {
                    comboTreeBoxCategories.Nodes.Add(GetCategoryComboBoxNodes(category, categoryID));
                }
            }

            // With a nonzero ID the matched node is selected; with ID 0 the first top node is
            // chosen, which is "All Categories" with includeRoot and "Uncategorized" without it.
            if (!categoryID.Equals(0))
            {
                comboTreeBoxCategories.SelectedNode = _selectedComboTreeNode;
            }
            else
            {
                comboTreeBoxCategories.SelectedNode = comboTreeBoxCategories.Nodes[0];
            }
            comboTreeBoxCategories.ExpandAll();
        }

        /// <summary>
        /// Recursive builder for combo nodes: each node is tagged with its category ID and holds
        /// its children, found by ParentID.
        /// </summary>
        private static ComboTreeNode GetCategoryComboBoxNodes(Group category, long categoryID)
        {
            var treeNode = new ComboTreeNode(category.Name) { Tag = category.ID };

            var children = Group.Categories.Values.Where(childCategory => childCategory.ParentID.Equals(category.ID));
            foreach (var child in children)
            {
                treeNode.Nodes.Add(GetCategoryComboBoxNodes(child, categoryID));
            }

            if (category.ID.Equals(categoryID))
            {
                _selectedComboTreeNode = treeNode;
            }

            return treeNode;
        }

        /// <summary>
        /// Location version of GenerateCategories: same layout, counts and selection, with
        /// "Unknown" as the ID 0 node and the location dictionary and disk counts in place of the
        /// category ones.
        /// </summary>
        public static void GenerateLocations(TreeView treeViewLocations, long locationID = 0, bool includeRoot = false, bool includeCount = false)
        {
            GetLocationIcons(treeViewLocations);

            if (Group.Locations == null)
            {
                Group.GetGroups(Group.GroupBy.Location);
            }

            treeViewLocations.Nodes.Clear();

            int disks = 0;

            if (includeCount)
            {
                var total = Disk.GetTotalDisks();
                TreeNode root = new TreeNode("All Locations (" + total + ")") { Tag = new Group(Group.GroupBy.Location) { ID = 0 } };
                var parents = Group.Locations.Values.Where(location => location.ParentID.Equals(0));
                foreach (var location in parents)
                {
                    root.Nodes.Add(GetLocationNodes(location, locationID, true, ref disks));
                }

                root.Toggle();
                treeViewLocations.Nodes.Add(root);
            }
            else
            {
                TreeNode root;
                if (includeRoot)
                {
                    root = new TreeNode("All Locations");
                    root.Nodes.Add(new TreeNode("Unknown") { Tag = 0 });
                }
                else
                {
                    root = new TreeNode("Unknown") { Tag = 0 };
                }
                treeViewLocations.Nodes.Add(root);
                var parents = Group.Locations.Values.Where(location => location.ParentID.Equals(0));
                foreach (var location in parents)
                {
                    if (includeRoot)
                    {
                        root.Nodes.Add(GetLocationNodes(location, locationID, false, ref disks));
                    }
                    else
                    {
                        treeViewLocations.Nodes.Add(GetLocationNodes(location, locationID, false, ref disks));
                    }
                }
            }

            if (!locationID.Equals(0))
            {
                treeViewLocations.SelectedNode = _selectedNode;
            }
            if (treeViewLocations.SelectedNode != null && treeViewLocations.SelectedNode.Parent != null)
            {
                treeViewLocations.SelectedNode.Parent.Expand();
            }
        }
        /// <summary>
        /// Location version of GetCategoryNodes; the counted label sums the location's own disks
        /// and those of all its descendants, as in the category example.
        /// </summary>
        private static TreeNode GetLocationNodes(Group location, long locationID, bool includeCount, ref int disks)
        {
            TreeNode treeNode;
            var disksCount = 0;
            if (includeCount)
            {
                disksCount = Disk.GetDisksLocation(location.ID);
                treeNode = new TreeNode { Tag = location };
            }
            else
            {
                treeNode = new TreeNode(location.Name) { Tag = location.ID };
            }

            var children = Group.Locations.Values.Where(childLocation => childLocation.ParentID.Equals(location.ID));
            foreach (var child in children)
            {
                treeNode.Nodes.Add(GetLocationNodes(child, locationID, includeCount, ref disksCount));
            }

            if (includeCount)
            {
                disks += disksCount;
                treeNode.Text = String.Format("{0} ({1})", location.Name, disksCount);
            }

            if (location.ID.Equals(locationID))
            {
                _selectedNode = treeNode;
            }

            return treeNode;
        }
        /// <summary>
        /// Location version of GenerateComboBoxCategories, with "Unknown" as the ID 0 node.
        /// </summary>
        public static void GenerateComboBoxLocations(ComboTreeBox comboTreeBoxLocations, long locationID = 0, bool includeRoot = false)
        {
            GetLocationComboBoxIcons(comboTreeBoxLocations);

            if (Group.Locations == null)
            {
                Group.GetGroups(Group.GroupBy.Location);
            }

            comboTreeBoxLocations.Nodes.Clear();

            ComboTreeNode root;
            if (includeRoot)
            {
                root = new ComboTreeNode("All Locations");
                root.Nodes.Add(new ComboTreeNode("Unknown") { Tag = 0 });
            }
            else
            {
                root = new ComboTreeNode("Unknown") { Tag = 0 };
            }

            comboTreeBoxLocations.Nodes.Add(root);
            var parents = Group.Locations.Values.Where(location => location.ParentID.Equals(0));
            foreach (var location in parents)
            {
                if (includeRoot)
                {
                    root.Nodes.Add(GetLocationComboBoxNodes(location, locationID));
                }
                else
                {
                    comboTreeBoxLocations.Nodes.Add(GetLocationComboBoxNodes(location, locationID));
                }
            }

            if (!locationID.Equals(0))
            {
                comboTreeBoxLocations.SelectedNode = _selectedComboTreeNode;
            }
            else
            {
                comboTreeBoxLocations.SelectedNode = comboTreeBoxLocations.Nodes[0];
            }
            comboTreeBoxLocations.ExpandAll();
        }

        /// <summary>
        /// Recursive builder for location combo nodes, tagged with the location ID.
        /// </summary>
        private static ComboTreeNode GetLocationComboBoxNodes(Group location, long locationID)
        {
            var treeNode = new ComboTreeNode(location.Name) { Tag = location.ID };

            var children = Group.Locations.Values.Where(childLocation => childLocation.ParentID.Equals(location.ID));
            foreach (var child in children)
            {
                treeNode.Nodes.Add(GetLocationComboBoxNodes(child, locationID));
            }

            if (location.ID.Equals(locationID))
            {
                _selectedComboTreeNode = treeNode;
            }

            return treeNode;
        }

        /// <summary>
        /// Fills the shared small and large image lists on FileSystemObject with folder and drive
        /// icons, then hands the view one of them according to the FoldersIconLarge setting.
        /// </summary>
        public static void GetFolderIcons(TreeListView treeListView)
        {
            // The type test is false for null, so a list is only created when none is there yet.
            if (!(FileSystemObject.SmallImageList is ImageList))
            {
                FileSystemObject.SmallImageList = new ImageList()
                {
                    ColorDepth = ColorDepth.Depth32Bit,
                    ImageSize = new Size(16, 16)
                };
            }
            //Setup ImageList, once: a later call (Options) finds the drive icons there already
            if (!FileSystemObject.SmallImageList.Images.ContainsKey("Fixed"))
            {
                // The keys match the DiskType strings, such as "Fixed", "CDRom", "Network" and
                // "Removable", so nodes can take their icon by key.
                FileSystemObject.SmallImageList.Images.Add("File Folder", Properties.Resources.folder);    //0 File Folder
                FileSystemObject.SmallImageList.Images.Add("Fixed", Properties.Resources.drive);    //1 Fixed
                FileSystemObject.SmallImageList.Images.Add("Removable", Properties.Resources.flashdisk_small);    //2 Removable
                FileSystemObject.SmallImageList.Images.Add("CDRom", Properties.Resources.drive_cd); //3 CDRom
                FileSystemObject.SmallImageList.Images.Add("Network", Properties.Resources.drive_network_small); //4 Network
            }

            if (!(FileSystemObject.LargeImageList is ImageList))
            {
                FileSystemObject.LargeImageList = new ImageList()
                {
                    ColorDepth = ColorDepth.Depth32Bit,
                    ImageSize = new Size(32, 32)
                };
            }
            //Setup ImageList, once: a later call (Options) finds the drive icons there already
            if (!FileSystemObject.LargeImageList.Images.ContainsKey("Fixed"))
            {
                FileSystemObject.LargeImageList.Images.Add("File Folder", Properties.Resources.folder_large);    //0 File Folder
                FileSystemObject.LargeImageList.Images.Add("Fixed", Properties.Resources.drive_large);    //1 Fixed
                FileSystemObject.LargeImageList.Images.Add("Removable", Properties.Resources.flashdisk);    //2 Removable
                FileSystemObject.LargeImageList.Images.Add("CDRom", Properties.Resources.drive_cd_large); //3 CDRom
                FileSystemObject.LargeImageList.Images.Add("Network", Properties.Resources.drive_network); //4 Network
            }

            // With large icons chosen, the 32×32 list goes in as the view's SmallImageList, so
            // rows show the large icons.
            treeListView.SmallImageList = Properties.Settings.Default.FoldersIconLarge ? FileSystemObject.LargeImageList : FileSystemObject.SmallImageList;
        }

        /// <summary>
        /// Each call makes a new single-image list sized 32 or 16 pixels by the ContactsIconLarge
        /// setting and also applies the font from settings.
        /// </summary>
        public static void GetContactIcons(TreeView treeView)
        {
            treeView.Font = Properties.Settings.Default.Font;
            ImageList imageList;
            if (Properties.Settings.Default.ContactsIconLarge)
            {
                imageList = new ImageList() { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
                imageList.Images.Add(Properties.Resources.documents_email_large);
            }
            else
            {
                imageList = new ImageList() { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
                imageList.Images.Add(Properties.Resources.documents_email);
            }
            treeView.ImageList = imageList;
        }

        /// <summary>
        /// Same pattern as the contact icons, with the LocationsIconLarge setting deciding the
        /// size.
        /// </summary>
        public static void GetLocationIcons(TreeView treeView)
        {
            treeView.Font = Properties.Settings.Default.Font;
            ImageList imageList;
            if (Properties.Settings.Default.LocationsIconLarge)
            {
                imageList = new ImageList() { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
                imageList.Images.Add(Properties.Resources.server_stanchion);
            }
            else
            {
                imageList = new ImageList() { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
                imageList.Images.Add(Properties.Resources.server_stanchion_small);
            }
            treeView.ImageList = imageList;
        }

        /// <summary>
        /// Same pattern again, with CategoriesIconLarge deciding the size.
        /// </summary>
        public static void GetCategoryIcons(TreeView treeView)
        {
            treeView.Font = Properties.Settings.Default.Font;
            ImageList imageList;
            if (Properties.Settings.Default.CategoriesIconLarge)
            {
                imageList = new ImageList() { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
                imageList.Images.Add(Properties.Resources.storage);
            }
            else
            {
                imageList = new ImageList() { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
                imageList.Images.Add(Properties.Resources.storage_small);
            }
            treeView.ImageList = imageList;
        }

        /// <summary>
        /// Combo boxes always get the 16×16 icon, whatever the category icon setting.
        /// </summary>
        public static void GetCategoryComboBoxIcons(ComboTreeBox comboTreeBox)
        {
            var imageList = new ImageList() { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
            imageList.Images.Add(Properties.Resources.storage_small);
            comboTreeBox.Images = imageList;
        }
        /// <summary>
        /// Location combo boxes likewise always get the 16×16 icon.
        /// </summary>
        public static void GetLocationComboBoxIcons(ComboTreeBox comboTreeBox)
        {
            var imageList = new ImageList() { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
            imageList.Images.Add(Properties.Resources.server_stanchion_small);
            comboTreeBox.Images = imageList;
        }
    }
}
