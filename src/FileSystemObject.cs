/*
 * Models each catalogued file or folder as a node of an in-memory tree that is loaded from and
 * saved to the SQLite catalog, and looks up shell type names and icons for display. A disk is read
 * either whole through GetStructure, which hangs every folder and file under the calling object,
 * or one level at a time through GetChildFolders and GetFiles, which also fill two static image
 * lists keyed by type name. Saving walks the same tree: a folder row is inserted before its
 * children so that its new row id can become their ParentID, and each inserted, updated or removed
 * object raises the Disk counters. During a rescan, earlier previews and metadata are indexed by
 * path so that unchanged entries can reuse them, and new previews are first named and then written
 * in two separate steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SevenZip;
using System.IO;
using System.Threading;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker
{
    /// <summary>
    /// One node of a catalog tree; a folder keeps its direct children in SubFolders and SubFiles,
    /// and IsFolder decides whether it maps to the Folders or the Files table.
    /// </summary>
    public class FileSystemObject
    {
        public long ID { get; set; }
        public long DiskID { get; set; }
        public long ParentID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// When loaded, this falls back to Name whenever the stored alias is empty or only
        /// whitespace, so it is never blank for a named row.
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Holds a display name for the type, such as the registry's friendly name or "XYZ File"
        /// from GetType, while Extension keeps the raw value of the Type column.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Holds the text stored in the Type column; this is what gets written back on insert and
        /// what is passed to the shell when an icon is fetched.
        /// </summary>
        public string Extension { get; set; }
        public string Path { get; set; }
        public long Size { get; set; }

        //Attributes
        public bool Hidden { get; set; }
        public bool SystemFile { get; set; }
        public bool Compressed { get; set; }
        public bool ReadOnly { get; set; }
        public bool Archive { get; set; }

        //Folder Properties
        public int TotalFolders { get; set; }
        public int TotalFiles { get; set; }

        //Dates
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public DateTime Accessed { get; set; }

        //Extras
        public string Preview { get; set; }
        public string Metadata { get; set; }
        public string Comment { get; set; }

        public uint CRC { get; set; }

        public bool Encrypted { get; set; }

        public bool IsFolder { get; set; }

        /// <summary>
        /// Shared by every instance and created on the first GetFiles or GetChildFolders call;
        /// images are keyed by Type, so all objects of one type share one icon.
        /// </summary>
        public static ImageList SmallImageList;

        public static ImageList LargeImageList;

        /// <summary>
        /// Target of the Post calls that GetFiles and GetChildFolders make when invoke is true; it
        /// has to be set before either one is called that way.
        /// </summary>
        public static SynchronizationContext SynchronizationContext;

        /// <summary>
        /// Whitespace or null gives null. Otherwise the path is joined to the previews directory,
        /// so "ab.png" becomes "ab.png" inside that directory; by Path.Combine rules, a path that
        /// is already rooted comes back unchanged.
        /// </summary>
        public static string CreateAbsolutePreviewPath(string relativePath)
            => string.IsNullOrWhiteSpace(relativePath) ? null : System.IO.Path.Combine(SQLiteDatabase.PreviewsDirectory, relativePath);

        /// <summary>
        /// The inverse of CreateAbsolutePreviewPath, used before a preview path is stored; a null
        /// or blank Preview is stored as null.
        /// </summary>
        public static string CreateRelativePreviewPath(string absolutePath)
            => string.IsNullOrWhiteSpace(absolutePath) ? null : HelperMethods.GetRelativePath(SQLiteDatabase.PreviewsDirectory, absolutePath);

        /// <summary>
        /// Both child lists start empty, so the recursive walks (Remove, Export,
        /// InsertFilesFolders, GetFilesWithContent) work on a leaf without null checks.
        /// </summary>
        public FileSystemObject()
        {
            SubFolders = new List<FileSystemObject>();
            SubFiles = new List<FileSystemObject>();
        }

        public List<FileSystemObject> SubFolders;

        public List<FileSystemObject> SubFiles;

        /// <summary>
        /// The calling object stands in for the disk root: it must have DiskID set, and its own
        /// child lists are replaced. Top-level rows with ParentID 0 go directly under it.
        /// </summary>
        public void GetStructure()
        {
            SQLiteDatabase sqLiteDatabase = new SQLiteDatabase(false);

            Dictionary<long, FileSystemObject> folders;

            string query;

            //Set up all Folders
            query = $"Select id, Alias, Name, Type, Size, Path, ParentID, Encrypted, ReadOnly, Hidden, System, Archive, Compressed, Created, Modified, Accessed, Comment, Folders, Files " +
                         $"from Folders Where DiskID = '{DiskID}' ORDER BY ParentID";
            // The folders come out of one query and are keyed by id before any linking happens, so
            // a child row can appear before its parent row. A duplicate id would make ToDictionary
            // throw.
            using (DataTable folderTable = sqLiteDatabase.GetDataTable(query))
            {
                SubFolders = new List<FileSystemObject>();
                SubFiles = new List<FileSystemObject>();

                // bool.Parse accepts only "True" or "False" text in any case, and
                // long/int/DateTime.Parse throw on text they can't read, so one unreadable row
                // aborts the whole load.
                folders = folderTable.Rows.Cast<DataRow>().Select(dataRow => new FileSystemObject()
                {
                    ID = long.Parse(dataRow["id"].ToString()),
                    ParentID = long.Parse(dataRow["ParentID"].ToString()),
                    DiskID = DiskID,
                    Encrypted = bool.Parse(dataRow["Encrypted"].ToString()),
                    Extension = dataRow["Type"].ToString(),
                    Type = dataRow["Type"].ToString().StartsWith(".") ? GetType(dataRow["Type"].ToString()) : dataRow["Type"].ToString(),
                    Hidden = bool.Parse(dataRow["Hidden"].ToString()),
                    SystemFile = bool.Parse(dataRow["System"].ToString()),
                    ReadOnly = bool.Parse(dataRow["ReadOnly"].ToString()),
                    Archive = bool.Parse(dataRow["Archive"].ToString()),
                    Compressed = bool.Parse(dataRow["Compressed"].ToString()),
                    Path = SQLiteDatabase.RetrieveOriginal(dataRow["Path"].ToString()),
                    Created = DateTime.Parse(dataRow["Created"].ToString()),
                    Modified = DateTime.Parse(dataRow["Modified"].ToString()),
                    Accessed = DateTime.Parse(dataRow["Accessed"].ToString()),
                    Size = long.Parse(dataRow["Size"].ToString()),
                    Comment = SQLiteDatabase.RetrieveOriginal(dataRow["Comment"].ToString()),
                    TotalFolders = int.Parse(dataRow["Folders"].ToString()),
                    TotalFiles = int.Parse(dataRow["Files"].ToString()),
                    IsFolder = true,
                    Alias = dataRow["Alias"].ToString().Trim().Equals("") ?
                        SQLiteDatabase.RetrieveOriginal(dataRow["Name"].ToString()) : SQLiteDatabase.RetrieveOriginal(dataRow["Alias"].ToString()),
                    Name = SQLiteDatabase.RetrieveOriginal(dataRow["Name"].ToString())
                }).ToDictionary(folder => folder.ID, folder => folder);
            }

            //Link the folders together;
            foreach (FileSystemObject fileSystemObject in folders.Values)
            {
                // A folder whose ParentID is neither 0 nor a loaded folder id belongs to no node
                // and is left out of the tree.
                if (fileSystemObject.ParentID.Equals(0))
                {
                    SubFolders.Add(fileSystemObject);
                }
                else if (folders.ContainsKey(fileSystemObject.ParentID))
                {
                    folders[fileSystemObject.ParentID].SubFolders.Add(fileSystemObject);
                }
            }

            //Now get all files
            query = $"Select id, Alias, Name, Type, Size, Path, Preview, Metadata, ParentID, CRC, Encrypted, ReadOnly, Hidden, System, Archive, Compressed, Created, Modified, Accessed, Comment " +
                    $"from Files Where DiskID = '{DiskID}'";

            // Files are read after the folders are linked, so each file can be placed under its
            // parent folder through the same dictionary.
            using (DataTable fileTable = sqLiteDatabase.GetDataTable(query))
            {
                FileSystemObject fileSystemObject;

                foreach (DataRow dataRow in fileTable.Rows)
                {
                    fileSystemObject = new FileSystemObject()
                    {
                        ID = long.Parse(dataRow["id"].ToString()),
                        ParentID = long.Parse(dataRow["ParentID"].ToString()),
                        Encrypted = bool.Parse(dataRow["Encrypted"].ToString()),
                        Hidden = bool.Parse(dataRow["Hidden"].ToString()),
                        SystemFile = bool.Parse(dataRow["System"].ToString()),
                        ReadOnly = bool.Parse(dataRow["ReadOnly"].ToString()),
                        Archive = bool.Parse(dataRow["Archive"].ToString()),
                        Compressed = bool.Parse(dataRow["Compressed"].ToString()),
                        Path = SQLiteDatabase.RetrieveOriginal(dataRow["Path"].ToString()),
                        Created = DateTime.Parse(dataRow["Created"].ToString()),
                        Modified = DateTime.Parse(dataRow["Modified"].ToString()),
                        Accessed = DateTime.Parse(dataRow["Accessed"].ToString()),
                        Extension = dataRow["Type"].ToString(),
                        IsFolder = false,
                        Type = GetType(dataRow["Type"].ToString()),
                        Size = long.Parse(dataRow["Size"].ToString()),
                        Comment = SQLiteDatabase.RetrieveOriginal(dataRow["Comment"].ToString().Trim()),
                        Metadata = SQLiteDatabase.RetrieveOriginal(dataRow["Metadata"].ToString().Trim()),
                        Alias = dataRow["Alias"].ToString().Trim().Equals("") ?
                            SQLiteDatabase.RetrieveOriginal(dataRow["Name"].ToString()) : SQLiteDatabase.RetrieveOriginal(dataRow["Alias"].ToString()),
                        Name = SQLiteDatabase.RetrieveOriginal(dataRow["Name"].ToString()),
                    };

                    // An empty CRC cell leaves CRC at 0 instead of making Convert.ToUInt32 throw.
                    if (!string.IsNullOrEmpty(dataRow["CRC"].ToString()))
                    {
                        fileSystemObject.CRC = Convert.ToUInt32(dataRow["CRC"].ToString());
                    }

                    // The stored relative preview path is made absolute, and it is dropped if the
                    // file no longer exists on disk, so a non-null Preview always pointed at an
                    // existing file when loaded.
                    if (dataRow["Preview"] != null && !Convert.IsDBNull(dataRow["Preview"]))
                    {
                        fileSystemObject.Preview = CreateAbsolutePreviewPath(SQLiteDatabase.RetrieveOriginal(dataRow["Preview"].ToString()));
                        if (!File.Exists(fileSystemObject.Preview))
                        {
                            fileSystemObject.Preview = null;
                        }
                    }

                    // The same rule as for folders: ParentID 0 goes under the root object, a known
                    // folder id goes under that folder, and any other file is left out.
                    if (fileSystemObject.ParentID.Equals(0))
                    {
                        SubFiles.Add(fileSystemObject);
                    }
                    else if (folders.ContainsKey(fileSystemObject.ParentID))
                    {
                        folders[fileSystemObject.ParentID].SubFiles.Add(fileSystemObject);
                    }
                }
            }

        }

        /// <summary>
        /// Replaces SubFiles with the direct files of this folder only, filtered by this object's
        /// ID and DiskID. With invoke set, image-list changes are posted to SynchronizationContext
        /// instead of being made on the calling thread.
        /// </summary>
        public void GetFiles(bool invoke = false)
        {
            SQLiteDatabase sqLiteDatabase = new SQLiteDatabase(false);

            string query = $"select id, Alias, Name, Type, Preview, Metadata, Size, Path, CRC, Encrypted, ReadOnly, Hidden, System, Archive, Compressed, Created, Modified, Accessed, Comment " +
                    $"from Files where ParentID = '{ID}' AND DiskID = '{DiskID}'";
            using (DataTable fileTable = sqLiteDatabase.GetDataTable(query))
            {
                // Both lists are created together, so checking only SmallImageList is enough to
                // tell whether LargeImageList exists.
                if (SmallImageList == null)
                {
                    SmallImageList = new ImageList()
                    {
                        ColorDepth = ColorDepth.Depth32Bit,
                        ImageSize = new Size(16, 16)
                    };

                    LargeImageList = new ImageList()
                    {
                        ColorDepth = ColorDepth.Depth32Bit,
                        ImageSize = new Size(32, 32)
                    };
                }

                // Unlike GetStructure, this uses int.Parse for the id, so ids past Int32.MaxValue
                // throw here. The extension is lowercased, and ParentID and DiskID are not set on
                // the new objects.
                SubFiles = new List<FileSystemObject>();

                foreach (DataRow row in fileTable.Rows)
                {
                    //Get all the Files
                    FileSystemObject file = new FileSystemObject()
                    {
                        ID = int.Parse(row["id"].ToString()),
                        Encrypted = bool.Parse(row["Encrypted"].ToString()),
                        Hidden = bool.Parse(row["Hidden"].ToString()),
                        SystemFile = bool.Parse(row["System"].ToString()),
                        ReadOnly = bool.Parse(row["ReadOnly"].ToString()),
                        Archive = bool.Parse(row["Archive"].ToString()),
                        Compressed = bool.Parse(row["Compressed"].ToString()),
                        Path = SQLiteDatabase.RetrieveOriginal(row["Path"].ToString()),
                        Extension = row["Type"].ToString().ToLower(),
                        IsFolder = false,
                        Type = GetType(row["Type"].ToString()),
                        Size = long.Parse(row["Size"].ToString()),
                        Comment = SQLiteDatabase.RetrieveOriginal(row["Comment"].ToString().Trim()),
                        Metadata = SQLiteDatabase.RetrieveOriginal(row["Metadata"].ToString().Trim()),
                        Alias = row["Alias"].ToString().Trim().Equals("") ?
                            SQLiteDatabase.RetrieveOriginal(row["Name"].ToString()) : SQLiteDatabase.RetrieveOriginal(row["Alias"].ToString()),
                        Name = SQLiteDatabase.RetrieveOriginal(row["Name"].ToString()),
                    };

                    // A date that can't be parsed leaves DateTime.MinValue rather than throwing,
                    // unlike the other loaders.
                    DateTime.TryParse(row["Created"].ToString(), out DateTime created);
                    file.Created = created;

                    DateTime.TryParse(row["Modified"].ToString(), out DateTime modified);
                    file.Modified = modified;

                    DateTime.TryParse(row["Accessed"].ToString(), out DateTime accessed);
                    file.Accessed = accessed;

                    if (!string.IsNullOrEmpty(row["CRC"].ToString()))
                    {
                        file.CRC = Convert.ToUInt32(row["CRC"].ToString());
                    }

                    // As in GetStructure, a preview is kept only while its file still exists under
                    // the previews directory.
                    if (row["Preview"] != null && !Convert.IsDBNull(row["Preview"]))
                    {
                        string path = CreateAbsolutePreviewPath(SQLiteDatabase.RetrieveOriginal(row["Preview"].ToString()));
                        file.Preview = File.Exists(path) ? path : null;
                    }

                    // Icons are cached by type name, not by extension, so extensions that share a
                    // type name share the icon of whichever came first. With invoke, the Add is
                    // posted asynchronously, so a later row of the same type can pass this check
                    // again before the Add runs: the posted Add checks once more on the UI thread.
                    if (!SmallImageList.Images.ContainsKey(file.Type))
                    {
                        //Get the Image for the extension 
                        Image small = GetIcon(file.Extension, IconSize.Small);
                        // Both sizes are fetched from the shell by extension even on a background
                        // thread; only the Add into the shared lists is moved to the UI thread.
                        Image large = GetIcon(file.Extension, IconSize.Large);

                        if (invoke)
                        {
                            // The lambdas capture file, small and large for this row, so each
                            // posted Add uses the values of the row that queued it.
                            SynchronizationContext.Post(state => { if (!SmallImageList.Images.ContainsKey(file.Type)) SmallImageList.Images.Add(file.Type, small); }, null);
                            SynchronizationContext.Post(state => { if (!LargeImageList.Images.ContainsKey(file.Type)) LargeImageList.Images.Add(file.Type, large); }, null);
                        }
                        else
                        {
                            // Without invoke the lists are changed directly, so the caller must
                            // already be on the thread that owns any control bound to them.
                            SmallImageList.Images.Add(file.Type, small);
                            LargeImageList.Images.Add(file.Type, large);
                        }
                    }

                    SubFiles.Add(file);
                }
            }
        }

        /// <summary>
        /// Replaces SubFolders with this folder's direct subfolders on this disk. It shares the
        /// lazily created image lists and the invoke rule with GetFiles, and registers the built-in
        /// folder icons first.
        /// </summary>
        public void GetChildFolders(bool invoke = false)
        {
            SQLiteDatabase sqLiteDatabase = new SQLiteDatabase(false);

            string query =
                $"Select id, Alias, Name, Type, Size, Path, ParentID, Encrypted, ReadOnly, Hidden, System, Archive, Compressed, Created, Modified, Accessed, Comment, Folders, Files " +
                $"from Folders where ParentID = '{ID}' AND DiskID = '{DiskID}'";
            using (DataTable folderTable = sqLiteDatabase.GetDataTable(query))
            {
                if (SmallImageList == null)
                {
                    SmallImageList = new ImageList
                    {
                        ColorDepth = ColorDepth.Depth32Bit,
                        ImageSize = new Size(16, 16)
                    };

                    LargeImageList = new ImageList
                    {
                        ColorDepth = ColorDepth.Depth32Bit,
                        ImageSize = new Size(32, 32)
                    };
                }

                // The folder icon is registered once, under the key "File Folder", also when
                // GetFiles made the lists. Folders of that type skip the shell lookup below.
                if (!SmallImageList.Images.ContainsKey("File Folder"))
                {
                    SmallImageList.Images.Add("File Folder", Resources.folder);
                    LargeImageList.Images.Add("File Folder", Resources.folder_large);
                }

                SubFolders = new List<FileSystemObject>();

                foreach (DataRow row in folderTable.Rows)
                {
                    // A Type beginning with "." is turned into a friendly name by GetType;
                    // anything else, such as "File Folder", is used exactly as stored.
                    FileSystemObject folder = new FileSystemObject()
                    {
                        ID = long.Parse(row["id"].ToString()),
                        DiskID = DiskID,
                        Encrypted = bool.Parse(row["Encrypted"].ToString()),
                        Extension = row["Type"].ToString(),
                        Type = row["Type"].ToString().StartsWith(".") ? GetType(row["Type"].ToString()) : row["Type"].ToString(),
                        ParentID = long.Parse(row["ParentID"].ToString()),
                        Hidden = bool.Parse(row["Hidden"].ToString()),
                        SystemFile = bool.Parse(row["System"].ToString()),
                        ReadOnly = bool.Parse(row["ReadOnly"].ToString()),
                        Archive = bool.Parse(row["Archive"].ToString()),
                        Compressed = bool.Parse(row["Compressed"].ToString()),
                        Path = SQLiteDatabase.RetrieveOriginal(row["Path"].ToString()),
                        Created = DateTime.Parse(row["Created"].ToString()),
                        Modified = DateTime.Parse(row["Modified"].ToString()),
                        Accessed = DateTime.Parse(row["Accessed"].ToString()),
                        Size = long.Parse(row["Size"].ToString()),
                        Comment = SQLiteDatabase.RetrieveOriginal(row["Comment"].ToString()),
                        TotalFolders = int.Parse(row["Folders"].ToString()),
                        TotalFiles = int.Parse(row["Files"].ToString()),
                        IsFolder = true,
                        Alias = row["Alias"].ToString().Trim().Equals("") ?
                            SQLiteDatabase.RetrieveOriginal(row["Name"].ToString()) : SQLiteDatabase.RetrieveOriginal(row["Alias"].ToString()),
                        Name = SQLiteDatabase.RetrieveOriginal(row["Name"].ToString()),
                    };

                    // Only non-standard folder types, for example ones stored with an extension,
                    // need a shell icon; plain folders use the built-in icon added above.
                    if (!folder.Type.Equals("File Folder") && !SmallImageList.Images.ContainsKey(folder.Type))
                    {
                        //Get the Image for the extension
                        Image small = GetIcon(folder.Extension, IconSize.Small);
                        Image large = GetIcon(folder.Extension, IconSize.Large);

                        if (invoke)
                        {
                            // The ContainsKey check is repeated inside the posted lambda because
                            // several rows of one type can queue an Add before the first one runs
                            // on the UI thread.
                            SynchronizationContext.Post(state => { if (!SmallImageList.Images.ContainsKey(folder.Type)) SmallImageList.Images.Add(folder.Type, small); }, null);
                            SynchronizationContext.Post(state => { if (!LargeImageList.Images.ContainsKey(folder.Type)) LargeImageList.Images.Add(folder.Type, large); }, null);
                        }
                        else
                        {
                            SmallImageList.Images.Add(folder.Type, small);
                            LargeImageList.Images.Add(folder.Type, large);
                        }
                    }

                    SubFolders.Add(folder);
                }
            }
        }

        /// <summary>
        /// Only Alias and Comment are written, after XML escaping by SecurityElement.Escape, so
        /// "a&amp;b" is stored as "a&amp;amp;b". The result of the table Update call is returned as
        /// is.
        /// </summary>
        public bool UpdateFileSystemObject()
        {
            SQLiteDatabase sqLiteDatabase = new SQLiteDatabase(false);

            Dictionary<string, string> dictionary = new Dictionary<string, string>()
            {
                {"Alias", SecurityElement.Escape(Alias)},
                {"Comment", SecurityElement.Escape(Comment)}
            };

            // IsFolder picks the table, and the row is found by this object's ID alone.
            return sqLiteDatabase.Update(IsFolder ? "Folders" : "Files", dictionary, " id = '" + ID + "'");
        }

        /// <summary>
        /// Fills the named parameters of one of two caller-prepared commands and runs it, so both
        /// commands must already define every parameter named here. Each call counts one operation
        /// on the disk.
        /// </summary>
        public void UpdateFilesFolders(System.Data.SQLite.SQLiteCommand sqLiteCommandFiles, System.Data.SQLite.SQLiteCommand sqLiteCommandFolder, Disk disk)
        {
            if (IsFolder)
            {
                sqLiteCommandFolder.Parameters["@id"].Value = ID;
                sqLiteCommandFolder.Parameters["@Path"].Value = SecurityElement.Escape(Path);
                // Each flag is bound as the character '1' or '0'.
                sqLiteCommandFolder.Parameters["@Hidden"].Value = Hidden ? '1' : '0';
                sqLiteCommandFolder.Parameters["@Archive"].Value = Archive ? '1' : '0';
                sqLiteCommandFolder.Parameters["@ReadOnly"].Value = ReadOnly ? '1' : '0';
                sqLiteCommandFolder.Parameters["@Compressed"].Value = Compressed ? '1' : '0';
                sqLiteCommandFolder.Parameters["@System"].Value = SystemFile ? '1' : '0';
                sqLiteCommandFolder.Parameters["@Encrypted"].Value = Encrypted ? '1' : '0';

                sqLiteCommandFolder.Parameters["@Folders"].Value = TotalFolders;
                sqLiteCommandFolder.Parameters["@Files"].Value = TotalFiles;
                sqLiteCommandFolder.Parameters["@Size"].Value = Size;

                // Dates use a sortable 24-hour form, so a time of 2:05:09 PM is stored as 14:05:09
                // after the year, month and day.
                sqLiteCommandFolder.Parameters["@Created"].Value = Created.ToString("yyyy-MM-dd HH:mm:ss");
                sqLiteCommandFolder.Parameters["@Modified"].Value = Modified.ToString("yyyy-MM-dd HH:mm:ss");
                sqLiteCommandFolder.Parameters["@Accessed"].Value = Accessed.ToString("yyyy-MM-dd HH:mm:ss");

                sqLiteCommandFolder.ExecuteNonQuery();
            }
            else
            {
                sqLiteCommandFiles.Parameters["@id"].Value = ID;
                sqLiteCommandFiles.Parameters["@Path"].Value = SecurityElement.Escape(Path);
                sqLiteCommandFiles.Parameters["@Hidden"].Value = Hidden ? '1' : '0';
                sqLiteCommandFiles.Parameters["@Archive"].Value = Archive ? '1' : '0';
                sqLiteCommandFiles.Parameters["@ReadOnly"].Value = ReadOnly ? '1' : '0';
                sqLiteCommandFiles.Parameters["@Compressed"].Value = Compressed ? '1' : '0';
                sqLiteCommandFiles.Parameters["@System"].Value = SystemFile ? '1' : '0';
                sqLiteCommandFiles.Parameters["@Encrypted"].Value = Encrypted ? '1' : '0';
                sqLiteCommandFiles.Parameters["@Size"].Value = Size;

                // The file branch also refreshes CRC, preview, metadata and comment, none of which
                // a folder row has.
                sqLiteCommandFiles.Parameters["@CRC"].Value = CRC;

                sqLiteCommandFiles.Parameters["@Created"].Value = Created.ToString("yyyy-MM-dd HH:mm:ss");
                sqLiteCommandFiles.Parameters["@Modified"].Value = Modified.ToString("yyyy-MM-dd HH:mm:ss");
                sqLiteCommandFiles.Parameters["@Accessed"].Value = Accessed.ToString("yyyy-MM-dd HH:mm:ss");

                // A preview is stored relative to the previews directory, so a null Preview is
                // stored as null.
                sqLiteCommandFiles.Parameters["@Preview"].Value = SecurityElement.Escape(CreateRelativePreviewPath(Preview));
                sqLiteCommandFiles.Parameters["@Metadata"].Value = SecurityElement.Escape(Metadata);
                sqLiteCommandFiles.Parameters["@Comment"].Value = SecurityElement.Escape(Comment);

                sqLiteCommandFiles.ExecuteNonQuery();
            }
            disk.OperationsDone++;
        }

        /// <summary>
        /// Deletes this row and then, for a folder, every descendant held in SubFolders and
        /// SubFiles; descendants that were never loaded into those lists are not touched. Each
        /// removed object, folder or file, adds one to FilesRemoved and one to OperationsDone.
        /// </summary>
        public void Remove(System.Data.SQLite.SQLiteConnection sqLiteConnection, Disk disk)
        {
            if (IsFolder)
            {
                using (var sqLiteCommand = sqLiteConnection.CreateCommand())
                {
                    // The folder row is deleted by id before the recursion, over the same
                    // connection the caller passed in.
                    sqLiteCommand.CommandText = $"Delete From Folders Where id = '{ID}'";
                    sqLiteCommand.ExecuteNonQuery();
                }

                foreach (var folder in SubFolders)
                {
                    folder.Remove(sqLiteConnection, disk);
                }
                foreach (var file in SubFiles)
                {
                    file.Remove(sqLiteConnection, disk);
                }
            }
            else
            {
                using (var sqLiteCommand = sqLiteConnection.CreateCommand())
                {
                    sqLiteCommand.CommandText = $"Delete From Files Where id = '{ID}'";
                    sqLiteCommand.ExecuteNonQuery();
                }

                //Remove the file's preview 
                if (!Disk.PreviewsToKeep.Contains(Path) && File.Exists(Preview))
                {
                    try
                    {
                        File.Delete(Preview);
                    }
                    catch (Exception)
                    {
                        //Continue...
                    }
                }
            }

            disk.FilesRemoved++;
            disk.OperationsDone++;
        }

        /// <summary>
        /// Inserts the tree depth first. A folder row has to be inserted before its children,
        /// because the row id it gets becomes the ParentID they are inserted with.
        /// </summary>
        public void InsertFilesFolders(System.Data.SQLite.SQLiteCommand sqLiteCommandFiles, System.Data.SQLite.SQLiteCommand sqLiteCommandFolder, Disk disk)
        {
            if (IsFolder)
            {
                sqLiteCommandFolder.Parameters["@Name"].Value = SecurityElement.Escape(Name);
                // For folders the raw Extension is stored as the type without escaping, while
                // files escape theirs.
                sqLiteCommandFolder.Parameters["@Type"].Value = Extension;
                sqLiteCommandFolder.Parameters["@DiskID"].Value = DiskID;
                sqLiteCommandFolder.Parameters["@Hidden"].Value = Hidden ? '1' : '0';
                sqLiteCommandFolder.Parameters["@Archive"].Value = Archive ? '1' : '0';
                sqLiteCommandFolder.Parameters["@ReadOnly"].Value = ReadOnly ? '1' : '0';
                sqLiteCommandFolder.Parameters["@Compressed"].Value = Compressed ? '1' : '0';
                sqLiteCommandFolder.Parameters["@System"].Value = SystemFile ? '1' : '0';
                sqLiteCommandFolder.Parameters["@Encrypted"].Value = Encrypted ? '1' : '0';

                sqLiteCommandFolder.Parameters["@Folders"].Value = TotalFolders;
                sqLiteCommandFolder.Parameters["@Files"].Value = TotalFiles;
                sqLiteCommandFolder.Parameters["@Size"].Value = Size;

                sqLiteCommandFolder.Parameters["@Path"].Value = SecurityElement.Escape(Path);
                sqLiteCommandFolder.Parameters["@Created"].Value = Created.ToString("yyyy-MM-dd HH:mm:ss");
                sqLiteCommandFolder.Parameters["@Modified"].Value = Modified.ToString("yyyy-MM-dd HH:mm:ss");
                sqLiteCommandFolder.Parameters["@Accessed"].Value = Accessed.ToString("yyyy-MM-dd HH:mm:ss");

                sqLiteCommandFolder.Parameters["@ParentID"].Value = ParentID;

                //Insert this Folder to the Database 
                sqLiteCommandFolder.ExecuteNonQuery();

                // Read right after this folder's own insert; the children's inserts run on the
                // same connection and would change LastInsertRowId.
                ID = sqLiteCommandFolder.Connection.LastInsertRowId;

                //Add all the children of this folder
                foreach (FileSystemObject folder in SubFolders)
                {
                    // DiskID is pushed down as well, so only the top object of a subtree needs
                    // DiskID set before the call.
                    folder.ParentID = ID;
                    folder.DiskID = DiskID;
                    folder.InsertFilesFolders(sqLiteCommandFiles, sqLiteCommandFolder, disk);
                }
                foreach (FileSystemObject file in SubFiles)
                {
                    file.ParentID = ID;
                    file.DiskID = DiskID;
                    file.InsertFilesFolders(sqLiteCommandFiles, sqLiteCommandFolder, disk);
                }
            }
            else
            {
                sqLiteCommandFiles.Parameters["@DiskID"].Value = DiskID;
                sqLiteCommandFiles.Parameters["@Name"].Value = SecurityElement.Escape(Name);
                sqLiteCommandFiles.Parameters["@Hidden"].Value = Hidden ? '1' : '0';
                sqLiteCommandFiles.Parameters["@Archive"].Value = Archive ? '1' : '0';
                sqLiteCommandFiles.Parameters["@ReadOnly"].Value = ReadOnly ? '1' : '0';
                sqLiteCommandFiles.Parameters["@Compressed"].Value = Compressed ? '1' : '0';
                sqLiteCommandFiles.Parameters["@System"].Value = SystemFile ? '1' : '0';
                sqLiteCommandFiles.Parameters["@Encrypted"].Value = Encrypted ? '1' : '0';
                sqLiteCommandFiles.Parameters["@Size"].Value = Size;

                sqLiteCommandFiles.Parameters["@Path"].Value = SecurityElement.Escape(Path);
                // A null Preview becomes a null relative path, and Escape returns null for it, so
                // files without a preview store null.
                sqLiteCommandFiles.Parameters["@Preview"].Value = SecurityElement.Escape(CreateRelativePreviewPath(Preview));
                sqLiteCommandFiles.Parameters["@Metadata"].Value = SecurityElement.Escape(Metadata);
                sqLiteCommandFiles.Parameters["@Type"].Value = SecurityElement.Escape(Extension);

                sqLiteCommandFiles.Parameters["@CRC"].Value = CRC;

                sqLiteCommandFiles.Parameters["@Created"].Value = Created.ToString("yyyy-MM-dd HH:mm:ss");
                sqLiteCommandFiles.Parameters["@Modified"].Value = Modified.ToString("yyyy-MM-dd HH:mm:ss");
                sqLiteCommandFiles.Parameters["@Accessed"].Value = Accessed.ToString("yyyy-MM-dd HH:mm:ss");

                sqLiteCommandFiles.Parameters["@ParentID"].Value = ParentID;
                sqLiteCommandFiles.Parameters["@Comment"].Value = SecurityElement.Escape(Comment);

                //Insert this File to the Database 
                sqLiteCommandFiles.ExecuteNonQuery();

                // The new row id is kept so that later updates and removals of this file can
                // target its row.
                ID = sqLiteCommandFiles.Connection.LastInsertRowId;
            }

            disk.OperationsDone++;
        }

        /// <summary>
        /// The values of the shell's SHGFI flags; the icon size from IconSize is ORed in as well,
        /// so Large (0) asks for a large icon and Small (1) for a small one.
        /// </summary>
        [Flags]
        internal enum FileInfoFlags : int
        {
            ShgfiIcon = 0x100,              // get icon
            ShgfiUsefileattributes = 0x10,  // use passed dwFileAttribute
        }

        /// <summary>
        /// Laid out to match the shell's SHFILEINFO structure; the fixed string lengths of 260 and
        /// 80 are part of that layout and must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Used here only with the file attributes flag, so the shell answers from the extension
        /// passed as the path and never has to open a real file.
        /// </summary>
        [DllImport("Shell32", CharSet = CharSet.Auto)]
        internal extern static IntPtr SHGetFileInfo(
            string pszPath,
            int dwFileAttributes,
            out SHFILEINFO psfi,
            int cbFileInfo,
            FileInfoFlags uFlags);

        /// <summary>
        /// Reads the default value of the extension key under HKEY_CLASSES_ROOT to get a ProgID,
        /// then the default value of that ProgID key to get the friendly type name.
        /// </summary>
        public static string GetType(string fileExt)
        {
            try
            {
                // Null or empty input, like any exception, gives the plain name "File".
                if (string.IsNullOrEmpty(fileExt)) return "File";
                using Microsoft.Win32.RegistryKey extensionKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(fileExt);
                if (extensionKey != null && extensionKey.GetValue(null) != null)
                {
                    string progID = extensionKey.GetValue(null).ToString();
                    using Microsoft.Win32.RegistryKey progIDKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(progID);

                    if (progIDKey != null && progIDKey.GetValue(null) != null)
                        return progIDKey.GetValue(null).ToString();
                }
                // With no registry name, the text after the first character is upper-cased, so
                // ".xyz" becomes "XYZ File".
                return fileExt.Substring(1).ToUpper() + " File";
            }
            catch (Exception)
            {
                return "File";
            }
        }

        /// <summary>
        /// Returns true if this object matches any wildcard/whole string in the Exclude List 
        /// </summary>
        /// <param name="name">File or Folder name to check</param>
        /// <returns></returns>
        public static bool IsIgnored(string name)
        {
            // Each entry is turned into an anchored, case-insensitive regex in which only * is a
            // wildcard; "*.tmp" becomes ^.*\.tmp$ and matches "Log.TMP". An empty list ignores
            // nothing.
            foreach (string wildcard in Settings.Default.ExcludeFromScan)
            {
                string pattern = "^" + Regex.Escape(wildcard).Replace("\\*", ".*") + "$";
                if (Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Passes the formatted size from HelperMethods, which the CSV export uses in place of the
        /// raw byte count.
        /// </summary>
        public string GetSize()
        {
            return HelperMethods.GetSize(Size);
        }

        /// <summary>
        /// Adds rows in pre-order: each subfolder's row is followed by everything under it, and
        /// this folder's files come after all of its subfolders. The calling object's own row is
        /// not added.
        /// </summary>
        public void Export(ref List<object> records)
        {
            foreach (FileSystemObject fileSystemObject in SubFolders)
            {
                records.Add(fileSystemObject.CreateCsvRecord());
                fileSystemObject.Export(ref records);
            }

            foreach (FileSystemObject fileSystemObject in SubFiles)
            {
                records.Add(fileSystemObject.CreateCsvRecord());
            }
        }

        /// <summary>
        /// Walks the loaded tree and indexes files whose preview file still exists, or whose
        /// metadata isn't blank, by path in the static Disk dictionaries. Paths are rewritten first
        /// when the disk now has a different drive letter.
        /// </summary>
        public void GetFilesWithContent(string updatedDriveLetter = null)
        {
            foreach (FileSystemObject fileSystemObject in SubFolders)
            {
                fileSystemObject.GetFilesWithContent(updatedDriveLetter);
            }
            foreach (FileSystemObject fileSystemObject in SubFiles)
            {
                if (fileSystemObject.Preview != null && File.Exists(fileSystemObject.Preview))
                {
                    //Add the file to previews
                    Disk.PreviousFilesWithPreview.Add(GetUpdatedPath(fileSystemObject.Path, updatedDriveLetter), fileSystemObject);
                }

                if (!string.IsNullOrWhiteSpace(fileSystemObject.Metadata))
                {
                    //Add the file to the metadata
                    Disk.PreviousFilesWithMetadata.Add(GetUpdatedPath(fileSystemObject.Path, updatedDriveLetter), fileSystemObject);
                }
            }
        }

        /// <summary>
        /// The pattern matches only an upper-case letter, so "d:\x" is returned unchanged;
        /// "D:\Music\a.mp3" with "E:\" becomes "E:\Music\a.mp3", and the replacement must include
        /// its own backslash.
        /// </summary>
        private static string GetUpdatedPath(string path, string updatedDriveLetter = null)
        {
            if (updatedDriveLetter != null)
            {
                // The drive root at the start of the path, such as "D:\", is replaced by the new one.
                path = new Regex(@"^[A-Z]:\\").Replace(path, updatedDriveLetter);
            }

            return path;
        }

        /// <summary>
        /// The property names of the anonymous object become the export's column names. Dates use a
        /// 12-hour form with day and month names, which depend on the current culture.
        /// </summary>
        public object CreateCsvRecord()
        {
            return new
            {
                Name,
                Type,
                Size = GetSize(),
                Path,
                Folders = TotalFolders,
                Files = TotalFiles,
                Created = Created.ToString("ddd, dd MMMM yyyy hh:mm tt"),
                Modified = Modified.ToString("ddd, dd MMMM yyyy hh:mm tt"),
                Accessed = Accessed.ToString("ddd, dd MMMM yyyy hh:mm tt"),
                Comment
            };
        }

        /// <summary>
        /// Counts as unchanged when the path is known and both the size and the modified time
        /// match.
        /// </summary>
        public bool InCollection(Dictionary<string, FileSystemObject> files)
        {
            // The lookup uses the dictionary's key comparer on the full path, so the same file
            // under another drive letter counts only after GetUpdatedPath has rewritten the key.
            if (files.ContainsKey(Path))
            {
                var fileSystemObject = files[Path];
                if (fileSystemObject.Size == Size && fileSystemObject.Modified.IsEqualTo(Modified))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Decides whether an archive entry must be extracted to a temp file. A preview is wanted
        /// when none is recorded for an unchanged entry and the settings allow archive previews for
        /// this extension; metadata is wanted when none is recorded and this is a media file or an
        /// image.
        /// </summary>
        public string GetTempFile(SevenZipExtractor sevenZipExtractor, string fileName)
        {
            if (!InCollection(Disk.PreviousFilesWithPreview)
                && Settings.Default.PreviewsFromSelectedArchives
                && Settings.Default.PreviewFileExtensions.Contains(Extension))
            {
                return HelperMethods.ExtractTempFile(sevenZipExtractor, fileName);
            }

            // This is reached when no preview is needed; an entry that already has metadata on
            // record needs nothing, so null means skip the extraction.
            if (InCollection(Disk.PreviousFilesWithMetadata))
            {
                return null;
            }

            if (Settings.Default.ScanMetadata
                && Settings.Default.MetadataFromSelectedArchives
                && (Disk.MediaFiles.Contains(Extension) || Disk.Images.Contains(Extension)))
            {
                return HelperMethods.ExtractTempFile(sevenZipExtractor, fileName);
            }

            return null;
        }

        /// <summary>
        /// Builds preview bytes and picks a new random file name for Preview, but writes nothing;
        /// SavePreview must be called next with the returned bytes. Unsupported extensions return
        /// null and leave Preview unchanged.
        /// </summary>
        public byte[] GeneratePreview(string filePath)
        {
            byte[] bytes = null;
            string newExtension = Extension;

            if (Disk.Images.Contains(Extension))
            {
                // Images are read whole and re-encoded by CompressImage, which keeps the original
                // extension for the file name.
                bytes = File.ReadAllBytes(filePath);

                using (MemoryStream memoryStream = new MemoryStream(bytes))
                {
                    bytes = HelperMethods.CompressImage(memoryStream, Extension);
                }
            }
            else if (Disk.Videos.Contains(Extension))
            {
                if (Settings.Default.VideoPreviewCreateGif)
                {
                    // A GIF is tried first when the setting is on, and a null result falls back to
                    // a PNG snapshot, so newExtension always matches the bytes returned.
                    bytes = HelperMethods.GetVideoGif(filePath);
                    newExtension = ".gif";
                }

                if (bytes == null)
                {
                    bytes = HelperMethods.GetVideoSnapshot(filePath);
                    newExtension = ".png";
                }
            }
            else if (Disk.PlainTextFiles.Contains(Extension))
            {
                // Plain text files are copied byte for byte, with no size limit.
                bytes = File.ReadAllBytes(filePath);
            }

            if (bytes != null)
            {
                // GetRandomFileName already contains a dot, so the name ends up looking like
                // "x1y2z3w4.k5q.png".
                Preview = System.IO.Path.Combine(Disk.PreviewDirectory, System.IO.Path.GetRandomFileName() + newExtension);
            }

            return bytes;
        }

        /// <summary>
        /// Writes the bytes to the path chosen by GeneratePreview. When it fails, a dialog is shown
        /// only if a scan dialog is open; if none is open, the error is dropped and the scan
        /// continues.
        /// </summary>
        public void SavePreview(byte[] preview)
        {
            try
            {
                File.WriteAllBytes(Preview, preview);
            }
            catch (Exception ex)
            {
                if (ScanDialog.CurrentInstance != null)
                {
                    DialogResult dialogResult = DialogResult.None;

                    if (HelperMethods.IsDiskFull(ex))
                    {
                        // Invoke blocks until the dialog closes on the UI thread, so dialogResult
                        // is set before it is checked below.
                        ScanDialog.CurrentInstance.Invoke(new MethodInvoker(() =>
                        {
                            dialogResult = MessageBox.Show(ScanDialog.CurrentInstance, ex.Message, "Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                        }));
                    }
                    else
                    {
                        ScanDialog.CurrentInstance.Invoke(new MethodInvoker(() =>
                        {
                            dialogResult = MessageBox.Show(ScanDialog.CurrentInstance, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }));
                    }

                    // Retry calls this method again for each retry; Abort, Ignore or OK throw
                    // ExternalException so the caller can stop the scan.
                    if (dialogResult == DialogResult.Retry)
                    {
                        SavePreview(preview);
                    }
                    else
                    {
                        throw new ExternalException();
                    }
                }
            }
        }
        /// <summary>
        /// Builds an Icon from a raw handle through Icon's non-public (IntPtr, bool) constructor,
        /// passing true. If that constructor isn't found, the Invoke on null throws, and GetIcon
        /// catches it.
        /// </summary>
        private static Icon GetIconObject(IntPtr handle)
        {
            Type[] ctorParams = { typeof(IntPtr), typeof(bool) };

            return (Icon)typeof(Icon).GetConstructor(
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                null,
                ctorParams, null).Invoke(new object[] { handle, true });
        }

        public static Image GetIcon(string fileExt, IconSize size)
        {
            SHFILEINFO shinfo = new SHFILEINFO();
            // The return value isn't checked, so when the shell gives no icon the hIcon handle
            // stays zero and the fallback below takes over.
            SHGetFileInfo(fileExt, 0, out shinfo, Marshal.SizeOf(shinfo), FileInfoFlags.ShgfiIcon | FileInfoFlags.ShgfiUsefileattributes | (FileInfoFlags)size);
            try
            {
                // Get the Icon from the HICON pointer returned above
                using (Icon icon = GetIconObject(shinfo.hIcon))
                {
                    // return the Icon as an Image
                    return icon.ToBitmap();
                }
            }
            catch (Exception)
            {
                // Return the default File Image
                return size.Equals(IconSize.Large) ? Resources.documentation_tools_32 : Resources.documentation_tools_16;
            }
        }

        /// <summary>
        /// Large is 0 and Small is 1; GetIcon ORs these into the shell flags, so reordering them
        /// would swap the sizes.
        /// </summary>
        public enum IconSize
        {
            Large,
            Small
        }
    }
}
