/*
 * A single-method contract that takes a current Vector3 and returns another.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public interface IMover
    {
        Vector3 Move(Vector3 current);
    }
}
