/*
 * Takes a projectile from the pool and moves it in a straight line each frame. Once it is distance
 * away from where it started, it spawns the damage boxes its data lists at its current position
 * and returns to the pool. CreateProjectile sets all five fields before the first Update reads
 * them, so a reused object keeps nothing from its last flight.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A pooled projectile (ProjectileData.resourcePath): it flies at speed along the shot (or
    /// ahead) and, after distance, sets off its damage boxes (the ids in damageBoxs) where it is.
    /// </summary>
    public class Projectile : PoolObject
    {
        private ProjectileData projectileData;
        private Character character;
        private Vector3 startPosition;
        private Vector3 velocity;
        private int direction;

        public static Projectile CreateProjectile(ProjectileData projectileData, Character character, Vector3 position, Vector3 shootVector, int direction)
        {
            GameObject obj = ResourceManager.Instance.GetObjectFromPool(projectileData.resourcePath, true, 5, typeof(Projectile));
            Vector3 offset = projectileData.colliderStartOffset;
            // The x offset is mirrored by direction: offset (0.5, 0.2, 0) with direction -1 puts
            // the start 0.5 left of position and 0.2 up.
            obj.transform.position = position + new Vector3(direction * offset.x, offset.y, offset.z);
            Projectile projectile = obj.GetComponent<Projectile>();
            projectile.projectileData = projectileData;
            projectile.character = character;
            projectile.direction = direction;
            projectile.startPosition = obj.transform.position;
            // A zero shotVector falls back to straight ahead along direction; any other is
            // normalized, so only its direction counts and not its length.
            Vector3 heading = shootVector != Vector3.zero ? shootVector.normalized : Vector3.right * direction;
            projectile.velocity = heading * projectileData.speed;
            return projectile;
        }

        void Update()
        {
            transform.position += velocity * Time.deltaTime;
            if (Vector3.Distance(startPosition, transform.position) < projectileData.distance)
            {
                return;
            }
            string[] ids = TableUtil.LoadStringArray(projectileData.damageBoxs);
            for (int i = 0; i < ids.Length; i++)
            {
                DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[ids[i]];
                DamageBox.CreateDamageBox(damageBoxData, character, transform.position, direction, velocity, projectileData);
            }
            ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
        }
    }
}
