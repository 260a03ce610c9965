/*
 * Health pickup: PlayerControl reads RecoverHealth to heal 0.5, while this trigger plays a
 * detached sound, awards 500 base points and removes the item.
 */
using Bravatix.Scripts;
using UnityEngine;

public class RecoverItem : MonoBehaviour
{
    [SerializeField] private AudioSource _audioSource;
    public float RecoverHealth => 0.5f;
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<PlayerControl>() == null)
        {
            return;
        }

        _audioSource.transform.SetParent(null);
        Destroy(_audioSource.gameObject, 1f);
        _audioSource.Play();
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so transform.position can still be read
        // here.
        Singleton<ScoreManager>.Instance.AddScore(500, transform.position);
    }
}
