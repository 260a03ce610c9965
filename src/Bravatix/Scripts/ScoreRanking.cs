/*
 * Writes the high score list, highest first, into this object's Text with ordinal labels, once on
 * Start.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Bravatix.Scripts
{
    public class ScoreRanking : MonoBehaviour
    {
        private void Start()
        {
            var count = 0;
            var sb = new StringBuilder();
            foreach (var score in Singleton<ScoreManager>.Instance.Ranking.OrderBy(v => -v))
            {
                sb.AppendLine($"{AddOrdinal(count + 1)}: {score}");
                count++;
            }

            GetComponent<Text>().text = sb.ToString();
        }

        /// <summary>
        /// Returns num with its English ordinal suffix; zero and negative numbers come back without
        /// one.
        /// </summary>
        public static string AddOrdinal(int num)
        {
            if (num <= 0) return num.ToString();

            // 11, 12 and 13, as well as 111 or 212, end in th whatever their last digit.
            switch (num % 100)
            {
                case 11:
                case 12:
                case 13:
                    return num + "th";
            }

            // Otherwise the last digit picks the suffix: 21st, 22nd, 23rd, 24th.
            switch (num % 10)
            {
                case 1:
                    return num + "st";
                case 2:
                    return num + "nd";
                case 3:
                    return num + "rd";
                default:
                    return num + "th";
            }
        }
    }
}
