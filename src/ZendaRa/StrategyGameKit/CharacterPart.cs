/*
 * Character parts: Other is zero, followed by Head, Body and Defense.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum CharacterPart
    {
        Other,
        Head,
        Body,
        Defense,
    }
}
