/*
 * Moves a position in a straight line by Velocity times the frame's time, returning the new
 * position without storing it.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public class LinerMover : IMover
    {
        public Vector3 Velocity { get; set; }

        public Vector3 Move(Vector3 current)
        {
            return current + Velocity * Time.deltaTime;
        }
    }
}
