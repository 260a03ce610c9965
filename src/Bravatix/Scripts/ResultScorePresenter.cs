/*
 * Fills the current score into a text template every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bravatix.Scripts
{
    public class ResultScorePresenter : MonoBehaviour
    {
        [SerializeField] private Text _uiText;
        private string startText;

        public void Start()
        {
            // Keeps the initial text, because Update overwrites it and would otherwise lose the
            // {score} placeholder.
            startText = _uiText.text;
        }

        public void Update()
        {
            _uiText.text = startText.Replace("{score}", Singleton<ScoreManager>.Instance.CurrentScore.ToString());
        }
    }
}
