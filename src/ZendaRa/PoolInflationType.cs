namespace ZendaRa
{
    /// <summary>
    /// A common retry strategy when initializing pool.
    /// It will initialize the pool with the original size as an attempt 0.
    /// For next attempt, the size can be incremented by its original value or
    /// doubled the last size.
    /// </summary>
    public enum PoolInflationType
    {
        /// <summary>
        /// On next attempt, the pool size will be increased by original size.
        /// </summary>
        INCREMENT,
        /// <summary>
        /// On next attempt, the pool size will be double of previous size.
        /// </summary>
        DOUBLE
    }
}
