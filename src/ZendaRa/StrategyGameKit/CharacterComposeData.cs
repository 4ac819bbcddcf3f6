/*
 * Serializable recipe for combining two heroes into another, with its gold cost and success-rate
 * values.
 */
using UnityEngine;
using System;

namespace ZendaRa.StrategyGameKit
{
	[System.Serializable]
	public class CharacterComposeData
	{
		public string characterId;//合成英雄的ID
		public string characterCompose1;//被合成的英雄
		public string characterCompose2;
		public int gold;//需要的金币
		public float successRate;//成功率
		public int successNeedGold;//加注得到额外
	}
}
