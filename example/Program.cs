// The start: does the host's part of the Unity player. It loads Title, then reads standard input
// a line at a time (a frame count, then axis=value pairs held for those frames and button names
// pressed on the first), runs the frames and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using Bravatix.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            SceneManager.LoadScene(SceneNames.Title);
            Engine.Frame();
            Print();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }

                Engine.Axes.Clear();
                foreach (var word in words.Skip(1))
                {
                    var pair = word.Split('=');
                    if (pair.Length == 2)
                    {
                        Engine.Axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        Engine.Press(word);
                    }
                }

                for (var i = int.Parse(words[0]); i > 0; i--)
                {
                    Engine.Frame();
                }

                Print();
            }
        }

        /// <summary>The UI, then the tagged objects within about 10 units of the camera.</summary>
        private static void Print()
        {
            Console.WriteLine($"== {Time.time:F2}s {Engine.Scene}");
            foreach (var text in Engine.All<Text>())
            {
                Console.WriteLine($"{text.gameObject.name}: {text.text.TrimEnd()}");
            }

            foreach (var slider in Engine.All<Slider>())
            {
                Console.WriteLine($"{slider.gameObject.name}: {slider.value:F2}");
            }

            var camera = Engine.All<Camera>().FirstOrDefault();
            var live = Engine.Live;
            foreach (var tag in camera == null ? new string[0] : new[] { TagNames.Player, TagNames.Enemy, TagNames.Key, TagNames.Exit, TagNames.RecoverItem, TagNames.Wall })
            {
                var seen = live.Where(o => o.tag == tag && ((Vector2)(o.transform.position - camera.transform.position)).magnitude < 10).ToList();
                if (seen.Any())
                {
                    Console.WriteLine($"{tag}: {string.Join(" ", seen.Select(o => o.transform.position))}");
                }
            }
        }
    }
}
