using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// What the scenes hand on to each other: the stage entered, the weapons and bullets taken
    /// into the fight, the player's character and the shell cases' throw powers.
    /// </summary>
    [Serializable]
    public class DataUnion
    {
        public string currEnterScene;
        public List<string> currWeapon = new List<string>();
        public BulletInfo bulletInfo = new BulletInfo();
        [NonSerialized]
        public Character mainCharacter;
        public float shellCaseXPowerMin;
        public float shellCaseXPowerMax;
        public float shellCaseYPowerMin;
        public float shellCaseYPowerMax;
    }

    public class CustomData : MonoBehaviour
    {
        public static CustomData Instance;

        public DataUnion dataUnion = new DataUnion();

        void Awake()
        {
            Instance = this;
        }
    }
}
