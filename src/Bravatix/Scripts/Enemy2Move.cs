/*
 * Turret-style enemy that fires an enemy bullet every 0.2 seconds, stepping clockwise through
 * compass directions starting from straight up. The direction list is static, so all instances
 * share it, and each Awake appends its entries to that shared list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bravatix.Scripts
{
    public class Enemy2Move : MonoBehaviour
    {
        public PlayerControl Player { get; set; }

        [SerializeField] private GameObject _enemyBullet;
        private static readonly List<Vector2> Directions = new List<Vector2>();
        private float _coolDown;
        private int _directionIndex = 0;

        private void Awake()
        {
            Directions.Add(new Vector2(0, 1));
            Directions.Add(new Vector2(1, 1));
            Directions.Add(new Vector2(1, 0));
            Directions.Add(new Vector2(1, -1));
            Directions.Add(new Vector2(0, -1));
            Directions.Add(new Vector2(-1, -1));
            Directions.Add(new Vector2(-1, 0));
            Directions.Add(new Vector2(-1, 1));

            _directionIndex = 0;//新しいEnemyが生成されるとき、最初が0になるようにした
        }

        private void Update()
        {
            // The cooldown starts at 0, so the first shot comes on the second frame, after one
            // frame's time has been subtracted.
            if (_coolDown < 0)
            {
                var dir = Directions[_directionIndex];
                EnemyShootBullet(dir);
                _coolDown = 0.2f;
                // The modulo wraps the index back to the start of the shared list.
                _directionIndex = (_directionIndex + 1) % Directions.Count;
            }

            _coolDown -= Time.deltaTime;
        }

        private void EnemyShootBullet(Vector3 dir)
        {
            var bullet = Instantiate(_enemyBullet);
            // Diagonal vectors are not normalized, so (1,1) times 5 gives a speed of about 7.07
            // against 5 for straight shots.
            bullet.GetComponent<EnemyBullet>().Velocity = dir * 5;
            bullet.transform.position = transform.position;
        }
    }
}
