/*
 * Describes each character's base stats and presentation, and groups those templates for lookup.
 * CharacterData keeps blood, attack and defence behind properties whose setters call
 * WriteToProtobuf, plus Set methods that change the same fields without that call.
 * CharacterDataConfig.Init builds its lookups from characterDataModelList: two dictionaries keyed
 * by modelId and four lists of modelIds sorted into quality buckets 1 to 4.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace ZendaRa.StrategyGameKit
{
	[System.Serializable]
	public class CharacterData
	{
		public string id;
	    public string modelId;
	    public string attacks;
	    [SerializeField]private float maxBlood;
	    public float bloodStars;//血量成长倍率
	    //攻击数据
	    [SerializeField]private float attackValue;
	    public float attackStars;//攻击力成长倍率
		//防御数据
		[SerializeField]private float defenceValue = 1;
		public string resourcePath;
	    public float attackRange;//攻击范围
	    public string icon;//图标
	    public int gold;//价格
	    public float speed;//速度
		public string name;//人物的名字
	    public string destription;//人物的详细信息
	    public string specialDescription;//人物的特殊信息 
		public int quality;//品质
		public float crit;//暴击率
	    public string deathEffeckId;//人物死亡的时候产生的特效
		public float MaxBlood
		{
			get
			{
				return maxBlood;
			}
			set
			{
				maxBlood = value;
				WriteToProtobuf();
			}
		}
		/// <summary>
		/// Changes maxBlood without calling WriteToProtobuf; SetAttackValue and SetDefenceValue
		/// follow the same pattern.
		/// </summary>
		public void SetMaxBlood(float blood)
		{
			maxBlood = blood;
		}
		public float AttackValue
		{
			get
			{
				return attackValue;
			}
			set
			{
				attackValue = value;
				WriteToProtobuf();
			}
		}
		public void SetAttackValue(float value)
		{
			attackValue = value;
		}
		public float DefenceValue
		{
			get
			{
				return defenceValue;
			}
			set
			{
				defenceValue = value;
				WriteToProtobuf();
			}
		}
		public void SetDefenceValue(float value)
		{
			defenceValue = value;
		}
		/// <summary>
		/// Copies every field of source by assignment, including the private stat fields, and
		/// bypasses the property setters, so WriteToProtobuf is not called.
		/// </summary>
		public void Clone(CharacterData source)
		{
			id = source.id;
			modelId = source.modelId;
			attacks = source.attacks;
			maxBlood = source.maxBlood;
			bloodStars = source.bloodStars;
			attackValue = source.attackValue;
			attackStars = source.attackStars;
			defenceValue = source.defenceValue;
			resourcePath = source.resourcePath;
			attackRange = source.attackRange;
			icon = source.icon;
			gold = source.gold;
			speed = source.speed;
			crit = source.crit;
			name = source.name;
			specialDescription = source.specialDescription;
			destription = source.destription;
			quality = source.quality;
	        deathEffeckId = source.deathEffeckId;
	    }
		public void ReadFromProtobuf()
		{
		}
		public void WriteToProtobuf()
		{
		}
	}


	[System.Serializable]
	public class CharacterDataConfig
	{
		private const int MAX_QUALITY_LENGTH = 4;
		[HideInInspector]
		public Dictionary<string, CharacterData> characterDataDictionary;
	    [HideInInspector]
	    public Dictionary<string, CharacterData> opponentDataDictionary;
	    public List<CharacterData> characterDataModelList;
	    public Dictionary<string,CharacterData> characterDataModelDictionary;//modelid，characterData
	    /// <summary>
	    /// 按照 1 2 3 4 顺序 排列的品质ModelId列表  如：不同品质的编辑的人物
	    /// </summary>
	    public List<List<string>> characterQualityList;
	    public void Init()
	    {
	        // Both dictionaries hold the same CharacterData objects, so a change made through one
	        // is seen through the other; a duplicate modelId throws.
	        characterDataModelDictionary = characterDataModelList.ToDictionary(cd=>cd.modelId,cd=>cd);
	        opponentDataDictionary = characterDataModelList.ToDictionary(cd => cd.modelId, cd => cd);
	        // Created empty; nothing in Init fills it.
	        characterDataDictionary = new Dictionary<string, CharacterData>();

	        characterQualityList = new List<List<string>>();
	        for (int i = 0; i < MAX_QUALITY_LENGTH; i++)
	        {
	            characterQualityList.Add(new List<string>());
	        }
	        for (int i = 0; i < characterDataModelList.Count; i++)
	        {
	            var temp = characterDataModelList[i];
	            // Quality 1 to 4 maps to index 0 to 3, so quality 3 lands in
	            // characterQualityList[2]; a quality outside that range throws
	            // ArgumentOutOfRangeException.
	            characterQualityList[temp.quality - 1].Add(temp.modelId);
	        }

	    }
	}
}
