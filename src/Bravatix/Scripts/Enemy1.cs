/*
 * Enemy variant without the flash. PlayerBullet hits subtract 0.3 from hit points, which Start
 * resets to 1. Dropping below zero spawns the bomb, awards 500 base points, signals OnDied and
 * destroys the object.
 */
using UniRx;
using UnityEngine;

namespace Bravatix.Scripts
{
    public class Enemy1 : MonoBehaviour
    {
        [SerializeField] private EnemyStatus _enemyStatus;
        [SerializeField] private GameObject _bomb;

        private readonly Subject<Unit> _died = new Subject<Unit>();

        public PlayerControl PlayerControl { get; set; }
        public IObservable<Unit> OnDied => _died;

        // Start is called before the first frame update
        public void Start()
        {
            // Overrides any hit point value set in the inspector.
            _enemyStatus.Hp = 1f;
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.GetComponent<PlayerBullet>() == null)
            {
                return;
            }

            _enemyStatus.Hp -= 0.3f;

            // From 1 the values go 0.7, 0.4, about 0.1, then about -0.2, so the fourth hit kills.
            if (_enemyStatus.Hp >= 0)
            {
                return;
            }

            var pos = transform.position;
            var bomb = Instantiate(_bomb);
            bomb.transform.position = pos;
            Singleton<ScoreManager>.Instance.AddScore(500, transform.position);
            _died.OnNext(Unit.Default);
            Destroy(gameObject);
        }
    }
}
