/*
 * Holds the settings of one 2D ray: the world origin is the transform's position plus Extent
 * turned by its rotation, and the direction follows RaycastType. Subclasses run the cast itself
 * through GetRaycastHits and GetRaycastHit.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A ray cast from a transform (offset by Extent) in the direction its RaycastType names,
    /// Length plus LookAhead long, against LayerMask.
    /// </summary>
    public abstract class BasicRaycast
    {
        protected float length;
        protected int layerMask;

        public virtual float Length
        {
            get { return length; }
            set { length = value; }
        }

        public virtual int LayerMask
        {
            get { return layerMask; }
            set { layerMask = value; }
        }

        public float LookAhead { get; set; }

        public Vector3 Extent { get; set; }

        public Transform Transform { get; set; }

        public MyRaycastType RaycastType { get; set; }

        public bool Disabled { get; set; }

        public Vector3 WorldPosition
        {
            // Extent turns with the transform: an Extent of (0.5, 0, 0) on a transform turned 180°
            // about y puts the origin 0.5 to the left.
            get { return Transform.position + Transform.rotation * Extent; }
        }

        public Vector3 GetDirection()
        {
            // The foot check runs first, so a type that passes both the foot and head checks
            // points down.
            if (RaycastType.Contains(MyRaycastType.FOOT))
            {
                return Vector3.down;
            }
            if (RaycastType.Contains(MyRaycastType.HEAD))
            {
                return Vector3.up;
            }
            // Every other type points right unless it equals SIDE_LEFT exactly.
            return RaycastType == MyRaycastType.SIDE_LEFT ? Vector3.left : Vector3.right;
        }

        public abstract RaycastHit2D[] GetRaycastHits();

        public abstract RaycastHit2D GetRaycastHit();
    }
}
