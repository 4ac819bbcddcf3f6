namespace ZendaRa
{
    public static class PathUtil
    {
        /// <summary>
        /// Resources folder of the tables.
        /// </summary>
        public static string GetTableDataPath()
        {
            return "Table/";
        }
    }
}
