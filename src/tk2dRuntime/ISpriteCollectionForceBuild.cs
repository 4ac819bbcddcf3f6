using UnityEngine;

namespace tk2dRuntime
{
    public interface ISpriteCollectionForceBuild
    {
        /// <summary>
        /// Callers can check this first so that ForceBuild runs only on objects that use the given
        /// collection.
        /// </summary>
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
        /// <summary>
        /// A force build has been requested for the sprite collection.
        /// </summary>
        void ForceBuild();
    }
}
