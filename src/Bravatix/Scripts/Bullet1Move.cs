/*
 * Homes in on the player each frame, setting the body's velocity straight at it with a speed of 5
 * plus the current layer.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public class Bullet1Move : MonoBehaviour
    {
        public PlayerControl Player { get; set; }
        public float EnemyMoveSpeed => 5f + Singleton<ScoreManager>.Instance.CurrentLayer;

        private void Update()
        {
            // Player must be set before the first Update, because it is read here without a check.
            var direction = Player.transform.position - transform.position;
            GetComponent<Rigidbody2D>().velocity = EnemyMoveSpeed * direction.normalized;
        }
    }
}
