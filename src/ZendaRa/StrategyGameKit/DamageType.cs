namespace ZendaRa.StrategyGameKit {
	/// <summary>
	/// NONE is 0, the default, and names no stat.
	/// </summary>
	public enum DamageType {
        NONE,
        BLOOD,//生命值
        ENERGY_MAX,//能量最大值
        ENERGY_TIME,//能量时间值
        MANUAL_TIME,//手动时间值
        NORMAL_TIME,//默认时间值
        ATTACK,//攻击力
        DEFENCE,//防御值
	}
}
