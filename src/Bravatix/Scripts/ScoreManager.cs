/*
 * Holds the running score, the current layer and a ten-entry high score list. It is a plain class
 * reached through Singleton, so it lasts across scene loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Bravatix.Scripts
{
    public class ScoreManager : Singleton<ScoreManager>
    {
        private float _score;
        private readonly List<int> _ranking = new List<int>();

        public ScoreManager()
        {
            // Starts with ten zeros, so a new ranking is already full.
            _ranking.AddRange(Enumerable.Range(0, 10).Select(_ => 0));
        }
        /// <summary>
        /// The float total is truncated, so 1687.5 reads as 1687.
        /// </summary>
        public int CurrentScore => (int)_score;
        public int CurrentLayer { get; set; }


        public void AddScore(int score, Vector2 pos)
        {
            // Each layer multiplies the points by 1.5, so 500 points at layer 2 gives 1125.
            // CurrentLayer is 0 until the first Reset sets it to 1.
            var increment = score * Mathf.Pow(1.5f, CurrentLayer);
            _score += increment;
            ScoreRenderer.Create(pos, (int)increment);
        }

        public IEnumerable<int> Ranking => _ranking;

        public void Reset()
        {
            var isAdded = false;
            foreach (var score in _ranking)
            {
                if (_score > score)
                {
                    isAdded = true;
                }
            }

            // Adds the score when it beats any entry; a score of 0 against ten zeros is not added.
            if (isAdded || _ranking.Count < 10)
            {
                _ranking.Add(CurrentScore);
                Debug.Log(CurrentScore);
            }

            _ranking.Sort();
            if (_ranking.Count > 10)
            {
                // After sorting, dropping one smallest entry keeps ten; for example, 1200 against
                // ten zeros ends as nine zeros and 1200.
                _ranking.Remove(_ranking.Min());
            }

            _score = 0f;
            CurrentLayer = 1;
        }
    }
}
