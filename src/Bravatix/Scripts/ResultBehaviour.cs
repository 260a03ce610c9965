/*
 * On the result screen, a Fire1 press files the score into the ranking, resets score and layer,
 * and loads the title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Bravatix.Scripts
{
    public class ResultBehaviour : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetButtonDown("Fire1"))
            {
                Singleton<ScoreManager>.Instance.Reset();
                SceneManager.LoadScene(SceneNames.Title);
            }
        }
    }
}
