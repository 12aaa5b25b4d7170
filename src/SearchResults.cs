namespace Easy_Disk_Catalog_Maker
{
    public class SearchResults
    {
        public string Path { get; set; }
        public string Preview { get; set; }
        public string Metadata { get; set; }
    }
}
