/*
 * On the title screen, checks every frame for Fire1 and loads the main game scene when it is
 * pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Bravatix.Scripts{
    public class TitleBehaviour:MonoBehaviour{
        void Update()
        {
            if(Input.GetButtonDown("Fire1"))
            {
                SceneManager.LoadScene(SceneNames.GameMain);
            }
        }
    }
}
