/*
 * Chases the player, moving at the slow speed for a set number of frames after creation and then
 * at the normal speed plus the current layer.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public class Enemy1Move : MonoBehaviour
    {
        public PlayerControl Player { get; set; }
        [SerializeField] private int slowSpeed;
        [SerializeField] private int normalSpeed;

        private int frameCountFromCreate;//生成されてからのフレーム数
        [SerializeField] private float slowFrameCount = 100;
        /// <summary>
        /// Each read of the getter counts one frame while slow, so with the default 100 it stays
        /// slow for the first 100 reads. Update reads it once per frame while a player is set.
        /// </summary>
        public float EnemyMoveSpeed {
            get
            {
                if (frameCountFromCreate < slowFrameCount)
                {
                    frameCountFromCreate++;
                    return slowSpeed;
                }
                else
                {
                    return normalSpeed + Singleton<ScoreManager>.Instance.CurrentLayer;
                }
            }
        }
        private void Update()
        {
            // Without a player the velocity is left as it is and the slow-frame count does not
            // advance.
            if (Player == null)
            {
                return;
            }
            var direction = Player.transform.position - transform.position;
            GetComponent<Rigidbody2D>().velocity = EnemyMoveSpeed * direction.normalized;
        }
    }
}
