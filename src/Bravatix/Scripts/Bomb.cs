/*
 * Spawns a burst of ten effect prefabs around the bomb's position, one every 0.02 seconds, then
 * destroys the bomb object.
 */
using System.Collections;
using UnityEngine;

namespace Bravatix.Scripts
{
    public class Bomb : MonoBehaviour
    {
        [SerializeField] private GameObject _effect;

        private void Start()
        {
            StartCoroutine(Loop());
        }

        private IEnumerator Loop()
        {
            for (var i = 0; i < 10; i++)
            {
                var effect = Instantiate(_effect);
                // Each copy lands within one unit of the bomb on x and y.
                effect.transform.position = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                yield return new WaitForSeconds(0.02f);
            }

            Destroy(gameObject);
        }
    }
}
