/*
 * Drives the player: it reads movement and aiming input, fires bullets, derives attack, defense
 * and speed from Perlin noise every frame, and applies damage, healing and pickups. Start creates
 * the PlayerStatus that the status UI, stat indicator and guard child all share. Reaching the exit
 * with the key raises the layer and reloads the main scene. Dropping below zero health plays the
 * death animation and loads the result scene after half a second.
 */
using System;
using Bravatix.Scripts.Stage;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Bravatix.Scripts
{
    public class PlayerControl : MonoBehaviour
    {
        [SerializeField] private GameObject _playerStatusUiPrefab;
        [SerializeField] private GameObject _playerBullet;
        [SerializeField] private GameObject _playerGuard;
        [SerializeField] private AudioSource _shotAudioSource;
        [SerializeField] private Camera _camera;
        /// <summary>
        /// Multiplies the 0-to-1 speed stat into units per second; full speed at full stick gives
        /// 20.
        /// </summary>
        private float _speedFactor = 20;
        /// <summary>
        /// Divides the noise time axis, so a larger value makes the stats drift more slowly.
        /// </summary>
        private float _statusChangeFactor = 2;
        /// <summary>
        /// Seconds until the next shot; it keeps going negative while no shot is fired.
        /// </summary>
        private float _waitTime = 0f;
        /// <summary>
        /// Set on reaching the exit; it stops input, stat updates and contact damage.
        /// </summary>
        private bool _isCleared = false;
        private Vector3 cameraVelocity;

        public bool HasKey { get; private set; }

        public PlayerStatus Status { get; private set; }

        // Start is called before the first frame update
        private void Start()
        {
            // Must exist before the UI and guard are initialized with it.
            Status = new PlayerStatus();
            var ui = Instantiate(_playerStatusUiPrefab).GetComponent<PlayerStatusUI>();
            ui.Initialize(Status);
            ui.GetComponentInChildren<StatusIndicator>().Initialize(Status);

            var guard = Instantiate(_playerGuard, transform).GetComponent<PlayerGuard>();
            guard.transform.localPosition = Vector3.zero;
            guard.Initialize(Status);
        }

        // Update is called once per frame
        private void Update()
        {
            if (_isCleared)
            {
                return;
            }
            var moveDirection = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
            var rigidbody2D = GetComponent<Rigidbody2D>();
            // Uses the speed stat from the previous frame, since the stats are recomputed below.
            rigidbody2D.velocity = moveDirection * (Status.Speed * _speedFactor);

            // Distinct seeds give each stat its own noise track.
            Status.Attack = CalcPerlin(Time.time, 30);
            Status.Defense = CalcPerlin(Time.time, 40);
            Status.Speed = CalcPerlin(Time.time, 50);

            var shootDirection = new Vector2(Input.GetAxis("RightHorizontal"), Input.GetAxis("RightVertical"));
            // The 0.1 threshold ignores a resting right stick.
            if (_waitTime < 0 && shootDirection.magnitude > 0.1f)
            {
                _shotAudioSource.transform.position = transform.position + (Vector3)shootDirection;
                _shotAudioSource.Play();
                // Attack 1 gives no cooldown, so the next shot fires on the next frame; attack 0.5
                // gives 0.1 seconds and attack 0 gives 0.2 seconds.
                _waitTime = (1f - Status.Attack) * 0.2f;
                ShootBullet(shootDirection * 30);
            }

            _waitTime -= Time.deltaTime;

            // Regenerates up to 0.02 health per second at full defense; the Health setter caps the
            // result at 1.
            Status.Health += Time.deltaTime * 0.02f * Status.Defense;

            // Leads the camera two units toward the aim and keeps it 9 units back, easing over
            // about 0.1 seconds.
            _camera.transform.localPosition = Vector3.SmoothDamp(_camera.transform.localPosition, (Vector3)shootDirection * 2 + Vector3.back * 9, ref cameraVelocity, 0.1f);
        }

        /// <summary>
        /// Sums four noise octaves, each sampled at half the time rate of the one before, with a
        /// fixed second coordinate per seed and octave. The average, roughly 0 to 1, is stretched
        /// threefold about 0.5 and then clamped. For example, 0.6 becomes 0.8, 0.7 becomes 1 and
        /// 0.3 becomes 0.
        /// </summary>
        private float CalcPerlin(float time, int seed)
        {
            var perlin = 0f;
            for (var i = 0; i < 4; i++)
            {
                perlin += Mathf.PerlinNoise(
                    Time.time * Mathf.Pow(2, -i) / _statusChangeFactor,
                    (seed * 1235668 + 10 * i) / _statusChangeFactor);
            }

            return Mathf.Clamp01((perlin / 4 - 0.5f) * 3 + 0.5f);
        }

        private void ShootBullet(Vector3 velocity)
        {
            var bullet = Instantiate(_playerBullet);
            bullet.GetComponent<PlayerBullet>().Velocity = velocity;
            bullet.transform.position = transform.position;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Only sets the flag; the Key's own trigger handler plays the sound, adds the score
            // and destroys the key.
            if (other.GetComponent<Key>() != null)
            {
                HasKey = true;
            }

            if (other.GetComponent<Exit>() != null)
            {
                // Without the key the exit does nothing here.
                if (HasKey)
                {
                    Singleton<ScoreManager>.Instance.CurrentLayer++;
                    _isCleared = true;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero; 
                    // Loads GameMain after half a second; CurrentLayer carries over because the
                    // ScoreManager instance is held in a static field, not in the scene.
                    Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(0.5)).Subscribe(_ => SceneManager.LoadScene(SceneNames.GameMain));
                }
            }

            if (other.GetComponent<RecoverItem>() != null)
            {
                var recover = other.GetComponent<RecoverItem>();

                // Adds the item's 0.5, and the setter caps health at 1.
                Status.Health += recover.RecoverHealth;
            }

        }

        private void OnCollisionStay2D(Collision2D other)
        {
            if (_isCleared)
            {
                return;
            }
            if (other.gameObject.GetComponent<Enemy>() == null)
            {
                return;
            }

            // Drains health while touching an enemy at (1 - Defense) times 0.4 per second, so
            // defense 1 takes nothing and defense 0 takes 0.4 per second.
            Status.Health -= Time.deltaTime * (1f - Status.Defense) * 0.4f;


            // Death comes at negative health, not at zero.
            if (Status.Health < 0)
            {
                GetComponentInChildren<PlayerPresenter>().ShowDeathAnimation();
                GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

                Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(0.5)).Subscribe(_ => SceneManager.LoadScene(SceneNames.Result));

                // Removes only this component, so no more input or damage is handled while the
                // object and its death animation remain.
                Destroy(this);
            }
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.GetComponent<EnemyBullet>() == null)
            {
                return;
            }

            // Each enemy bullet takes a flat 0.1, not scaled by defense.
            Status.Health -= 0.1f;

            if (Status.Health < 0)
            {
                GetComponentInChildren<PlayerPresenter>().ShowDeathAnimation();
                GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

                Observable.Return(Unit.Default).Delay(TimeSpan.FromSeconds(0.5)).Subscribe(_ => SceneManager.LoadScene(SceneNames.Result));

                Destroy(this);
            }
        }

    }
}
