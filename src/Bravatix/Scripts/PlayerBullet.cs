using UnityEngine;

namespace Bravatix.Scripts
{
    public class PlayerBullet : MonoBehaviour
    {
        public Vector2 Velocity { get; set; }
        private void Start()
        {
            // The bullet lives at most one second, so its range is about 30 units.
            Destroy(gameObject, 1f);
        }

        private void Update()
        {
            GetComponent<Rigidbody2D>().velocity = Velocity;
        }


        private void OnCollisionEnter2D(Collision2D other)
        {
            // Any collision removes the bullet, including walls.
            Destroy(gameObject);
        }
    }
}
