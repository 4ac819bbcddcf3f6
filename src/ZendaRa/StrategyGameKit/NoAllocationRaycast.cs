/*
 * Short raycast probe that reuses a one-slot hit buffer instead of allocating on each cast.
 * LayerMask must be set before any hits method runs, because its setter creates that buffer. Every
 * call returns the same array, which the next call overwrites.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// 无分配的检测
	/// </summary>
	public class NoAllocationRaycast : BasicRaycast,IRaycastColliderWithIMob
	{
		public const int MAX_HITS = 1;
		public static RaycastHit2D EmptyRaycastHit = new RaycastHit2D();

		public Character mainCharcter;
		protected RaycastHit2D[] hits;
		protected IMob character;

		/// <summary>
		/// Reads always return 0.33; the setter stores into length, which this getter does not
		/// read.
		/// </summary>
		public override float Length {
			get {
				return .33f;
			}
			set {
				length = value;
			}
		}

		public IMob Mob
		{
			get
			{
				return character;
			}

			set
			{
				character = value;
			}
		}

		public override int LayerMask {
			get {
				return layerMask;
			}

			set {
				layerMask = value;
				hits = new RaycastHit2D[MAX_HITS];
			}
		}

		public override RaycastHit2D[] GetRaycastHits()
		{
			if(Disabled)
			{
				for(int index = 0; index < this.hits.Length; index++)
				{
					hits[index] = new RaycastHit2D();
				}
				return hits;
			}
			int hitCount = 0;
			Vector3 origin = WorldPosition;
			Vector3 dir =Transform.rotation * GetDirection();
			// Reach is 0.33 plus LookAhead; for example, 0.33 + 0.1 = 0.43.
			float dist =  Length + LookAhead;
			hitCount = Physics2D.RaycastNonAlloc(origin,dir, hits,dist,layerMask);
			// Slots past hitCount are reset so a hit from an earlier call does not linger; with no
			// hit, hits[0] becomes empty.
			for(int index = hitCount; index < MAX_HITS; index++)
			{
				hits[index] = EmptyRaycastHit;
			}
			return this.hits;
		}

		public override RaycastHit2D GetRaycastHit()
		{
			if (Disabled)
			{
				return new RaycastHit2D();
			}
			// Casts from the main character's feet rather than WorldPosition and returns a single
			// hit without using the buffer.
			Vector3 origin = mainCharcter.feetPos.position;
			return Physics2D.Raycast (origin,Transform.rotation * GetDirection(),Length + LookAhead, LayerMask);
		}

		public RaycastHit2D[] GetRaycastHitsByFoot()
		{
			if (Disabled)
			{
				for (int index = 0; index < this.hits.Length; index++)
				{
					hits[index] = new RaycastHit2D();
				}
				return hits;
			}
			int hitCount = 0;
			Vector3 origin =WorldPosition;
			// The direction follows the Mob's rootPos rotation; the cast throws if Mob is not a
			// Character.
			Vector3 dir = ((Character)character).rootPos.rotation* GetDirection();
			float dist = Length + LookAhead;
			hitCount = Physics2D.RaycastNonAlloc(origin, dir, hits, dist, layerMask);
			for (int index = hitCount; index < MAX_HITS; index++)
			{
				hits[index] = EmptyRaycastHit;
			}
			return this.hits;
		}

	}
}
