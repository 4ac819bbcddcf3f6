// Stand-in for DOTween: the game's scripts only name DG.Tweening in a using directive.
namespace DG.Tweening
{
    internal class Placeholder
    {
    }
}
