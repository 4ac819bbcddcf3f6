using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A group of UI sprites; spriteDictionary finds them by sprite name (for enemy icons, the
    /// model id).
    /// </summary>
    [Serializable]
    public class SpriteCollection
    {
        public List<Sprite> spriteList = new List<Sprite>();
        [NonSerialized]
        public Dictionary<string, Sprite> spriteDictionary = new Dictionary<string, Sprite>();
    }

    [Serializable]
    public class SpriteCollectionConfig
    {
        public List<SpriteCollection> uiSpriteCollectionList = new List<SpriteCollection>();
    }

    [Serializable]
    public class PluginManagerConfig
    {
        public string developerEmail;
    }

    /// <summary>
    /// The framework's own data: UI sprites and the plug-ins' settings.
    /// </summary>
    public class ZendaRaData : XJScriptableObject
    {
        public static ZendaRaData Instance;

        public SpriteCollectionConfig spriteCollectionConfig;
        public PluginManagerConfig pluginManagerConfig;

        public override void Init()
        {
            base.Init();
            Instance = this;
            foreach (SpriteCollection collection in spriteCollectionConfig.uiSpriteCollectionList)
            {
                collection.spriteDictionary = new Dictionary<string, Sprite>();
                foreach (Sprite sprite in collection.spriteList)
                {
                    collection.spriteDictionary[sprite.name] = sprite;
                }
            }
        }
    }
}
