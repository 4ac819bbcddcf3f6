/*
 * Mirrors a transform horizontally whenever its Character switches direction, and mirrors the
 * angle limits of the listed hinge joints to match. Awake finds the Character on this object or a
 * parent, subscribes to SwitchFaceDireciton, and caches the starting local scale.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Pairs a hinge joint with the limits it gets from RevertJoint(1). Any other direction gets
    /// these limits negated and swapped.
    /// </summary>
    [System.Serializable]
    public  class RevertJointObject{
        public HingeJoint2D joint;
        public float lowerAngle ;
        public float upperAngle;
    }

    public class PhysicsDirectionFacer : MonoBehaviour
    {
        protected Character character;
        protected Vector3 cachedScale;
        protected Vector3 cachedOffset;
        public List<RevertJointObject> revertJointObjectList;
        private void Awake()
        {
            this.character = GetComponent<Character>();
            
            if (this.character == null)
            {
                this.character = GetComponentInParent<Character>();
                
            }
            
            if (this.character != null)
                character.SwitchFaceDireciton += SwitchDirection;

            if (this.character == null)
            {
                Debug.LogError("UnitySpriteDirectionFacer can't find the animatable reference");
            }

            // The scale is cached once, so every flip starts from the original size.
            this.cachedScale = this.transform.localScale;
            this.cachedOffset = this.transform.localPosition;
        }

        protected void SwitchDirection(object sender, System.EventArgs args)
        {
            if (this.enabled == false)
            {              
                return;
            }
            // Facing 1 keeps the cached scale and passes -1 to RevertJoint, which negates the
            // limits. Facing -1 does the opposite. Any other value changes nothing.
            if (this.character.LastFacedDirection == 1)
            {
                this.transform.localScale = new Vector3(1f * this.cachedScale.x, this.cachedScale.y, this.cachedScale.z);
                RevertJoint(-1);
            }
            else if (this.character.LastFacedDirection == -1)
            {
                this.transform.localScale = new Vector3(-1f * this.cachedScale.x, this.cachedScale.y, this.cachedScale.z);
                RevertJoint(1);
            }
        }
        private void RevertJoint(int direction){
            foreach(RevertJointObject joint in revertJointObjectList){
                JointAngleLimits2D limits;
                limits = new JointAngleLimits2D();
                if(direction == 1){
                    limits.min = joint.lowerAngle;
                    limits.max = joint.upperAngle;
                }else{
                    // For example, limits 10 and 40 become min -40 and max -10, which mirrors the
                    // range and keeps min below max.
                    limits.min = -joint.upperAngle;
                    limits.max = -joint.lowerAngle;
                }
                joint.joint.limits = limits;
            }
        }
    }
}
