using System;

namespace Easy_Disk_Catalog_Maker
{
    /// <summary>
    /// A catalogued file or folder found by SearchDialog. Preview is the absolute preview path.
    /// </summary>
    public class SearchResults
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public long DiskID { get; set; }
        public string DiskName { get; set; }
        public long Size { get; set; }
        public string Extension { get; set; }
        public string Type { get; set; }
        public DateTime Modified { get; set; }
        public string Comment { get; set; }
        public bool IsFolder { get; set; }
        public string Preview { get; set; }
        public string Metadata { get; set; }
    }
}
