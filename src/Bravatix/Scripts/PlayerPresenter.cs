/*
 * Feeds the movement direction to the animator's Blend parameter, and fires its Death trigger on
 * request.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public class PlayerPresenter : MonoBehaviour
    {
        [SerializeField] private Animator animator;

        private void Start()
        {
        }

        private void Update()
        {
            var moveDirection = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);


            // Maps the angle onto 0 to 8: up gives 4, right gives 2 and left gives 6, while
            // straight down sits at the 0/8 seam. No input also gives 4.
            var dirFactor = (Mathf.Atan2(-moveDirection.x, moveDirection.y) / Mathf.PI / 2 + 0.5f) * 8;

            animator.SetFloat("Blend", dirFactor);
        }

        public void ShowDeathAnimation()
        {
            animator.SetTrigger("Death");
        }
    }
}
