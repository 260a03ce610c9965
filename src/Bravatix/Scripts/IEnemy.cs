/*
 * An empty interface: implementing it adds no members, only a type.
 */
namespace Bravatix.Scripts
{
    public interface IEnemy
    {
    }
}
