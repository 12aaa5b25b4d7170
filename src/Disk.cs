/*
 * Maps catalog disks to and from the SQLite Disks table and its related rows. Static queries read
 * whole disks (joined to Loan and Contacts for the borrower's name), count disks by category,
 * location or contact, and total them per type. Command builds a named-parameter INSERT or UPDATE
 * that Save fills on a given connection, and RemoveDisk deletes a disk with its files, folders,
 * loans and preview images. Text columns are written through SecurityElement.Escape and read back
 * through SQLiteDatabase.RetrieveOriginal, so the two must stay paired. The public static fields
 * are state shared by every Disk, not per disk.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security;

namespace Easy_Disk_Catalog_Maker
{
    public class Disk
    {
        public static List<Disk> Disks;

        public static readonly string[] Images = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff" };
        public static readonly string[] Videos = { ".avi", ".mp4", ".mkv", ".mov", ".wmv", ".mpg", ".mpeg", ".flv", ".webm" };
        public static readonly string[] PlainTextFiles = { ".txt", ".nfo", ".log", ".ini", ".xml", ".csv" };
        /// <summary>
        /// Every video extension plus six audio ones.
        /// </summary>
        public static readonly string[] MediaFiles = Videos.Concat(new[] { ".mp3", ".wav", ".flac", ".ogg", ".wma", ".m4a" }).ToArray();

        // Content of the disk being updated, keyed by path, and the previews an update keeps.
        public static Dictionary<string, FileSystemObject> PreviousFilesWithPreview = new Dictionary<string, FileSystemObject>();
        public static Dictionary<string, FileSystemObject> PreviousFilesWithMetadata = new Dictionary<string, FileSystemObject>();
        public static HashSet<string> PreviewsToKeep = new HashSet<string>();
        public static string PreviewDirectory;

        public long ID { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public int TotalFiles { get; set; }
        public int TotalFolders { get; set; }
        public long Size { get; set; }
        public long Capacity { get; set; }
        public long FreeSpace { get; set; }
        public string FileSystem { get; set; }
        public string SerialNumber { get; set; }
        public string DiskType { get; set; }
        public long CategoryID { get; set; }
        public long LocationID { get; set; }
        public string Loan { get; set; }
        public long LoanID { get; set; }
        public long ContactID { get; set; }
        public DateTime ScanDate { get; set; }
        public string DriveLetter { get; set; }
        public string ComputerName { get; set; }
        public string Comment { get; set; }

        public int OperationsDone;
        public int FilesRemoved;

        /// <summary>
        /// Loads every disk of the catalog, with the name of the contact it is lent to.
        /// </summary>
        public static List<Disk> GetDisks()
        {
            // The Loan join is limited to d.LoanID <> 0, so through IFNULL a disk not on loan gets
            // ContactID 0 and an empty Borrower rather than NULL.
            var dataTable = new SQLiteDatabase(false).GetDataTable(
                "SELECT d.*, IFNULL(l.ContactID, 0) AS ContactID, IFNULL(c.Name, '') AS Borrower FROM Disks d LEFT JOIN Loan l ON l.id = d.LoanID AND d.LoanID <> 0 " +
                "LEFT JOIN Contacts c ON c.id = l.ContactID ORDER BY d.id");
            // Rows keep the id order of the query; ScanDate is parsed back from the yyyy-MM-dd
            // HH:mm:ss text that Save writes, and Loan holds the borrower's name, not the loan ID.
            return dataTable.Rows.Cast<DataRow>().Select(row => new Disk
            {
                ID = Convert.ToInt64(row["id"]),
                Name = SQLiteDatabase.RetrieveOriginal(row["Name"].ToString()),
                Label = SQLiteDatabase.RetrieveOriginal(row["Label"].ToString()),
                TotalFiles = Convert.ToInt32(row["Files"]),
                TotalFolders = Convert.ToInt32(row["Folders"]),
                Size = Convert.ToInt64(row["Size"]),
                Capacity = Convert.ToInt64(row["Capacity"]),
                FreeSpace = Convert.ToInt64(row["FreeSpace"]),
                FileSystem = row["FileSystem"].ToString(),
                SerialNumber = row["SerialNumber"].ToString(),
                DiskType = row["DiskType"].ToString(),
                CategoryID = Convert.ToInt64(row["CategoryID"]),
                LocationID = Convert.ToInt64(row["LocationID"]),
                LoanID = Convert.ToInt64(row["LoanID"]),
                ContactID = row["ContactID"] is DBNull ? 0 : Convert.ToInt64(row["ContactID"]),
                Loan = SQLiteDatabase.RetrieveOriginal(row["Borrower"].ToString()),
                ScanDate = DateTime.Parse(row["ScanDate"].ToString()),
                DriveLetter = SQLiteDatabase.RetrieveOriginal(row["DriveLetter"].ToString()),
                ComputerName = row["ComputerName"].ToString(),
                Comment = SQLiteDatabase.RetrieveOriginal(row["Comment"].ToString())
            }).ToList();
        }

        private static int Count(string sql, long id = 0)
        {
            return Convert.ToInt32(new SQLiteDatabase(false)
                .GetDataTable(sql, new Dictionary<string, object> { { "@id", id } }).Rows[0][0]);
        }

        public static int GetTotalDisks()
        {
            return Count("SELECT COUNT(*) FROM Disks");
        }

        public static int GetDisksCategory(long categoryID)
        {
            return Count("SELECT COUNT(*) FROM Disks WHERE CategoryID = @id", categoryID);
        }

        public static int GetDisksLocation(long locationID)
        {
            return Count("SELECT COUNT(*) FROM Disks WHERE LocationID = @id", locationID);
        }

        public static int GetDisksContact(long contactID)
        {
            // Counts only disks whose LoanID points at a loan of this contact; LoanDialog sets a
            // returned disk's LoanID to 0, so that disk no longer counts.
            return Count("SELECT COUNT(*) FROM Disks d JOIN Loan l ON l.id = d.LoanID WHERE l.ContactID = @id", contactID);
        }

        /// <summary>
        /// One row per disk type with its folders, files and size summed, then a total row.
        /// </summary>
        public static List<Disk> GetStatistics()
        {
            var rows = new SQLiteDatabase(false).GetDataTable(
                "SELECT DiskType, SUM(Folders) AS Folders, SUM(Files) AS Files, SUM(Size) AS Size FROM Disks GROUP BY DiskType ORDER BY DiskType");
            var statistics = rows.Rows.Cast<DataRow>().Select(row => new Disk
            {
                DiskType = row["DiskType"].ToString(),
                TotalFolders = Convert.ToInt32(row["Folders"]),
                TotalFiles = Convert.ToInt32(row["Files"]),
                Size = Convert.ToInt64(row["Size"])
            }).ToList();
            // The total row is summed in memory from the per-type rows; with no disks the list
            // holds only a Total row of zeros. Example: CD with 10 files and DVD with 5 files give
            // Total 15.
            statistics.Add(new Disk
            {
                DiskType = "Total",
                TotalFolders = statistics.Sum(disk => disk.TotalFolders),
                TotalFiles = statistics.Sum(disk => disk.TotalFiles),
                Size = statistics.Sum(disk => disk.Size)
            });
            return statistics;
        }

        /// <summary>
        /// A command on the scan's connection inserting the comma-separated columns from their
        /// @parameters, or with update setting them where id = @id. Values are bound as text, which
        /// the columns' affinity turns back into numbers (so '0' flags and a uint CRC stay right).
        /// </summary>
        public static SQLiteCommand Command(SQLiteConnection connection, string table, string columns, bool update)
        {
            // Example: columns "Files,Size" give INSERT INTO Disks (Files,Size) VALUES (@Files,
            // @Size), or with update, UPDATE Disks SET Files = @Files, Size = @Size WHERE id =
            // @id. Names go into the SQL as written, and Save joins its keys with a bare comma,
            // which keeps each name free of spaces.
            var names = columns.Split(',');
            var command = new SQLiteCommand(update
                ? $"UPDATE {table} SET {string.Join(", ", names.Select(name => $"{name} = @{name}"))} WHERE id = @id"
                : $"INSERT INTO {table} ({columns}) VALUES ({string.Join(", ", names.Select(name => "@" + name))})", connection);
            // An update also needs @id for the WHERE clause; the caller owns the returned command,
            // must set every value and disposes it.
            foreach (var name in update ? names.Concat(new[] { "id" }) : names)
            {
                command.Parameters.Add(new SQLiteParameter("@" + name, DbType.String));
            }

            return command;
        }

        /// <summary>
        /// Writes the scan's totals, drive details and date into the disk row; a new row also gets
        /// the name, category, location and comment, and its id.
        /// </summary>
        public void Save(SQLiteConnection connection, bool update)
        {
            var values = new Dictionary<string, object>
            {
                { "Files", TotalFiles }, { "Folders", TotalFolders }, { "Size", Size }, { "Capacity", Capacity },
                { "FreeSpace", FreeSpace }, { "Label", SecurityElement.Escape(Label) }, { "DiskType", DiskType },
                { "FileSystem", FileSystem }, { "SerialNumber", SerialNumber }, { "DriveLetter", SecurityElement.Escape(DriveLetter) },
                { "ComputerName", ComputerName }, { "ScanDate", ScanDate.ToString("yyyy-MM-dd HH:mm:ss") }
            };
            // A rescan writes only the scanned fields, so the name, category, location and comment
            // the user edited stay as they are.
            if (!update)
            {
                values.Add("Name", SecurityElement.Escape(Name));
                values.Add("CategoryID", CategoryID);
                values.Add("LocationID", LocationID);
                values.Add("Comment", SecurityElement.Escape(Comment));
            }

            using (var command = Command(connection, "Disks", string.Join(",", values.Keys), update))
            {
                foreach (var value in values)
                {
                    // Parameters are found by key, so the dictionary's order does not matter to
                    // the SQL.
                    command.Parameters["@" + value.Key].Value = value.Value;
                }

                if (update) command.Parameters["@id"].Value = ID;
                command.ExecuteNonQuery();
            }

            // LastInsertRowId belongs to the connection, so it is read right after this insert,
            // before anything else inserts on it.
            if (!update) ID = connection.LastInsertRowId;
        }

        /// <summary>
        /// Deletes the disk's files, folders, loans and row, and its preview files.
        /// </summary>
        public bool RemoveDisk(SQLiteDatabase sqLiteDatabase)
        {
            var id = new Dictionary<string, object> { { "@id", ID } };
            // Previews are deleted first, because their paths are read from the Files rows that
            // are deleted below.
            foreach (DataRow row in sqLiteDatabase.GetDataTable("SELECT Preview FROM Files WHERE DiskID = @id AND Preview IS NOT NULL", id).Rows)
            {
                var preview = FileSystemObject.CreateAbsolutePreviewPath(SQLiteDatabase.RetrieveOriginal(row["Preview"].ToString()));
                try
                {
                    // A file that cannot be deleted is skipped, so the database rows are still
                    // removed.
                    if (File.Exists(preview)) File.Delete(preview);
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            sqLiteDatabase.ExecuteNonQuery("DELETE FROM Files WHERE DiskID = @id", id);
            sqLiteDatabase.ExecuteNonQuery("DELETE FROM Folders WHERE DiskID = @id", id);
            sqLiteDatabase.ExecuteNonQuery("DELETE FROM Loan WHERE DiskID = @id", id);
            // Child rows go first and the Disks row last; the result is true only when the disk
            // row itself was deleted.
            return sqLiteDatabase.ExecuteNonQuery("DELETE FROM Disks WHERE id = @id", id) > 0;
        }
    }
}
