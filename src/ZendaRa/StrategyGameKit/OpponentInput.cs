namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent's input, set by its OpponentAI: it walks by moveDir and shoots while attacking.
    /// </summary>
    public class OpponentInput : BaseInput
    {
        private OpponentAI ai;

        void Awake()
        {
            ai = GetComponent<OpponentAI>();
        }

        public override float HorizontalAxis
        {
            get { return ai.moveDir; }
        }

        public override int HorizontalAxisDigital
        {
            get { return ai.moveDir; }
        }

        public override ButtonState ShootButton
        {
            get { return ai.aiState == AIState.attacking ? ButtonState.DOWN : ButtonState.NONE; }
        }
    }
}
