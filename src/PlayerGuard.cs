/*
 * Shows the player's guard sprite with opacity equal to the defense stat, so full defense is
 * opaque and zero defense is invisible.
 */
using UnityEngine;

public class PlayerGuard : MonoBehaviour
{
    [SerializeField] private SpriteRenderer guard;

    private Bravatix.Scripts.PlayerStatus _status;

    public void Initialize(Bravatix.Scripts.PlayerStatus status)
    {
        _status = status;
    }


    // Update is called once per frame
    private void Update()
    {
        // Does nothing until Initialize supplies a status.
        if (_status == null)
        {
            return;
        }

        guard.color = new Color(1f, 1f, 1f, _status.Defense);
    }
}
