/*
 * Exit door that shows as opened once the player holds the key, and awards 10000 base points when
 * the key holder enters.
 */
using Bravatix.Scripts;
using UnityEngine;

namespace Bravatix.Scripts.Stage
{
    public class Exit : MonoBehaviour
    {
        [SerializeField] private AudioSource _audioSource;

        public PlayerControl PlayerControl { get; set; }

        private void Update()
        {
            // PlayerControl must be assigned, because it is read every frame without a check.
            GetComponent<Animator>().SetBool("Opened", PlayerControl.HasKey);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            var player = other.GetComponent<PlayerControl>();
            if (player == null)
            {
                return;
            }

            if (!player.HasKey)
            {
                return;
            }
            Singleton<ScoreManager>.Instance.AddScore(10000, transform.position);
            _audioSource.Play();
            // Detached so the sound keeps playing after this component is removed; its object is
            // destroyed a second later.
            _audioSource.transform.SetParent(null);
            Destroy(_audioSource.gameObject, 1f);
            // Removes only this component, so the bonus is given once.
            Destroy(this);
        }

    }
}
