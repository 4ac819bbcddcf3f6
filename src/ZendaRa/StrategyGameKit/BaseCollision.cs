using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Holds a Character reference for collision work. Its grounded and groundLayer fields are
    /// separate from the Character's own grounded state.
    /// </summary>
    public class BaseCollision
    {
        private bool grounded;
        private int groundLayer;

        private Character character;
        public BaseCollision(Character character)
        {
            this.character = character;
        }
        /// <summary>
        /// Applies the feet collisions to the mob
        /// </summary>
        /// <param name="layerMask">The LayerMask of the colliders to evaluate for collision</param>
        public void ApplyFeetCollisions(LayerMask layerMask)
        {
        }

   
        /// <summary>
        /// Applies the side collisions to the mob
        /// </summary>
        /// <param name="layerMask">The LayerMask of the colliders to evaluate for collision</param>
        public void ApplySideCollisions(LayerMask layerMask)
        {
        }
        
    }
}
