/*
 * Four directions plus None, which as value zero is the default.
 */
namespace ZendaRa
{
    public enum Direction
    {
        None,
        Up,
        Down,
        Left,
        Right,
    }
}
