/*
 * Floating score popup. Create loads the prefab from Resources and sets its number and position.
 * Each instance then rises and fades out over one second before destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bravatix.Scripts
{
    public class ScoreRenderer : MonoBehaviour
    {
        [SerializeField] private Text _text;

        private float time;

        public static void Create(Vector2 pos, int score)
        {
            var rendererPrefab = Resources.Load<GameObject>("Prefabs/ScoreRenderer");
            var renderer = Instantiate(rendererPrefab).GetComponent<ScoreRenderer>();
            // The text is set before Start runs; Start only resets the timer.
            renderer._text.text = score.ToString();
            renderer.transform.position = pos;
        }

        public void Start()
        {
            time = 1;
        }

        public void Update()
        {
            time -= Time.deltaTime;
            transform.position += Vector3.up * Time.deltaTime;
            // Alpha follows the remaining time, from 1 down to 0, at one unit of rise per second.
            _text.color = new Color(1f, 1f, 1f, time);

            if (time < 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
