namespace ZendaRa
{
    /// <summary>
    /// Array cells of the tables and the save: items joined by ','; an empty cell is an empty array.
    /// </summary>
    public static class TableUtil
    {
        private const char SEPARATOR = ',';

        public static string[] LoadStringArray(string cell)
        {
            if (string.IsNullOrEmpty(cell))
            {
                return new string[0];
            }
            return cell.Split(SEPARATOR);
        }

        /// <summary>
        /// The cell of an array; null gives "".
        /// </summary>
        public static string ToString(string[] array)
        {
            if (array == null)
            {
                return string.Empty;
            }
            return string.Join(SEPARATOR.ToString(), array);
        }
    }
}
