namespace ZendaRa.StrategyGameKit 
{
	/// <summary>
	/// NormalAttack is 0, so an unset attack type reads as NormalAttack.
	/// </summary>
	public enum AttackType 
	{
        /// <summary>
        /// 普通攻击，仅一段攻击，后摇模式
        /// </summary>
		NormalAttack,

        /// <summary>
        /// 多段攻击，后摇模式
        /// </summary>
		MultipleAttack,

        /// <summary>
        /// 技能，后摇模式
        /// </summary>
		Skill,

        /// <summary>
        /// 被动攻击，不会修改动作状态
        /// </summary>
		PassiveAttack,
	}
}
