using Bravatix.Scripts;
using UniRx;
using UnityEngine;

public class Key : MonoBehaviour
{
    [SerializeField] private AudioSource _audioSource;
    /// <summary>
    /// Turns true when the player takes the key.
    /// </summary>
    private readonly BoolReactiveProperty _isPlayerGetKey = new BoolReactiveProperty();

    public IReadOnlyReactiveProperty<bool> IsPlayerGetKey => _isPlayerGetKey;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<PlayerControl>() == null)
        {
            return;
        }

        _audioSource.transform.SetParent(null);
        Destroy(_audioSource.gameObject, 1f);
        _audioSource.Play();
        _isPlayerGetKey.Value = true;
        Destroy(gameObject);
        // The player's HasKey is set in PlayerControl's own trigger handler.
        Singleton<ScoreManager>.Instance.AddScore(3000, transform.position);
    }
}
