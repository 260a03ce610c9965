/*
 * Spawns the enemy prefab at random, placing each one 20 units from the player in a random
 * direction.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public class EnemySpawner : MonoBehaviour
    {
        [SerializeField] private GameObject _enemyGameObject;
        [SerializeField] private PlayerControl _player;

        private void Start()
        {
        }

        private void Update()
        {
            // There is a 1 percent chance per frame, about one spawn per 100 frames, so the spawn
            // rate depends on frame rate.
            if (Random.Range(0f, 1f) < 0.01f)
            {
                var enemy = Instantiate(_enemyGameObject);
                enemy.transform.position = _player.transform.position + Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward) * Vector3.right * 20f;
            }
        }
    }
}
