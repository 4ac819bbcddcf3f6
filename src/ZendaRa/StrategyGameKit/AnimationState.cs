using Debug = UnityEngine.Debug;
using Spine;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit {
	/// <summary>
	/// Every member has an explicit value, so reordering names does not change numbers. The 2000
	/// block runs contiguously from idle0 (2000) to die1 (2043); a new entry there needs a free
	/// number rather than a shifted one. Inside this namespace, AnimationState means this enum even
	/// where Spine is imported.
	/// </summary>
	public enum AnimationState {
		NONE = 0,
		walk0 = 1000,
		idle0 = 2000,
		jump0 = 2001,
		jump1 = 2002,
		rolling0 = 2003,
		rolling1 = 2004,
		rolling0_1 = 2005,
		stand_up = 2006,
		attackgun0 = 2007,
		attackgun1 = 2008,
		attackgun2 = 2009,
		attackgun3 = 2010,
		attackgun4 = 2011,
		attackgun5 = 2012,
		attackgun6 = 2013,
		ass_ground_right_0 = 2014,
		ass_ground_right_1 = 2015,
		ass_ground_left_0 = 2016,
		ass_ground_left_1 = 2017,
		ass_jump_right_0 = 2018,
		ass_jump_right_1 = 2019,
		ass_jump_left_0 = 2020,
		ass_jump_left_1 = 2021,
		attackgun_empty = 2022,
		walk_empty = 2023,
		attackgun0_thorn = 2024,
		attack0 = 2025,
		attack1 = 2026,
		replace_attackgun0 = 2027,
		replace_attackgun1 = 2028,
		replace_attackgun2 = 2029,
		replace_attackgun3 = 2030,
		replace_attackgun4 = 2031,
		replace_attackgun5 = 2032,
		replace_attackgun6 = 2033,
		replace_bullet_gun0 = 2034,
		replace_bullet_gun1 = 2035,
		replace_bullet_gun2 = 2036,
		replace_bullet_gun3 = 2037,
		replace_bullet_gun4 = 2038,
		replace_bullet_gun5 = 2039,
		replace_bullet_gun6 = 2040,
		walk = 2041,
		die0 = 2042,
		die1 = 2043,
		JUMP = 3000,
		IDLE = 4000,
		BLASTUP = 5000,
		CRUNCH = 6000,
	}
}
