/*
 * Enemy that flashes red when hit and dies to player bullets. Each PlayerBullet collision takes
 * 0.4 hit points and restarts the flash. Once hit points fall below zero, it spawns the bomb
 * prefab, awards 500 base points, signals OnDied and destroys itself.
 */
using UniRx;
using UnityEngine;

namespace Bravatix.Scripts
{
    public class Enemy : MonoBehaviour
    {
        [SerializeField] private GameObject _bomb;
        [SerializeField] private SpriteRenderer _spriteRenderer;

        private float _flushTime = 0f;
        private readonly EnemyStatus _enemyStatus = new EnemyStatus()
        {
            Attack = 0,
            Defence = 0,
            Hp = 1f
        };
        private readonly Subject<Unit> _died = new Subject<Unit>();


        public PlayerControl PlayerControl { get; set; }
        public IObservable<Unit> OnDied => _died;

        // Start is called before the first frame update
        public void Start()
        {
            _enemyStatus.Hp = 1;
            // A random start makes new enemies begin at different flash strengths.
            _flushTime = Random.Range(0f, 1f);
        }

        // Update is called once per frame
        public void Update()
        {
            // At four units per second, a full flash of 1 fades back to white in 0.25 seconds;
            // below zero the clamp keeps the sprite white.
            _flushTime -= Time.deltaTime * 4f;
            _spriteRenderer.color = Color.Lerp(Color.white, Color.red, Mathf.Clamp01(_flushTime));
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.GetComponent<PlayerBullet>() == null)
            {
                return;
            }

            _enemyStatus.Hp -= 0.4f;
            _flushTime = 1f;
            Debug.Log(_enemyStatus.Hp);

            // From 1 hit point the values go 0.6, 0.2, then -0.2, so the third hit kills; exactly
            // zero still survives.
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
