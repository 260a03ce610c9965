/*
 * Enemy projectile that moves at the fixed velocity set by its shooter and turns to face it. It
 * disappears after one second or on its first collision.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public class EnemyBullet : MonoBehaviour
    {
        public Vector2 Velocity { get; set; }
        private void Start()
        {
            print("Enemy Bullet Instantiated");
            Destroy(gameObject, 1f);
        }

        private void Update()
        {
            GetComponent<Rigidbody2D>().velocity = Velocity;

            // Atan2(-x, y) points the sprite's up axis along the velocity; for example, (1,0)
            // gives -90 degrees, which turns up to the right.
            transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(-Velocity.x, Velocity.y) * Mathf.Rad2Deg, Vector3.forward);
        }


        private void OnCollisionEnter2D(Collision2D other)
        {
            Destroy(gameObject);
        }
    }
}
