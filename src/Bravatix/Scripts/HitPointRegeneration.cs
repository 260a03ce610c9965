/*
 * Pickup that adds its recovery value to the player's health when a collider tagged as the player
 * enters its trigger, then removes itself.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public class HitPointRegeneration : MonoBehaviour
    {
        [SerializeField] private int _recoveryValue;

        public int RecoveryValue
        {
            get { return _recoveryValue; }
            // Stores the absolute value, so -3 becomes 3; inspector edits write the field directly
            // and bypass this setter.
            set { _recoveryValue = value > 0 ? value : -value; }
        }


        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == TagNames.Player)
            {
                other.GetComponent<PlayerControl>().Status.Health += RecoveryValue;
                Destroy(gameObject);
            }
        }
    }
}
