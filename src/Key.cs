using Bravatix.Scripts;
using UniRx;
using UnityEngine;

public class Key : MonoBehaviour
{
    [SerializeField] private AudioSource _audioSource;
    /// <summary>
    /// Never set in this class, so it keeps its default value.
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
        Destroy(gameObject);
        // The key's pickup state is set in PlayerControl's own trigger handler.
        Singleton<ScoreManager>.Instance.AddScore(3000, transform.position);
    }
}
