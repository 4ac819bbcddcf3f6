/*
 * Adds nothing to BaseInput, so every input reads as neutral.
 */
namespace ZendaRa.StrategyGameKit
{
    public class AIBasicInput : BaseInput
    {

    }
}
