/*
 * Gives one lazily created instance of T per type, made on first access and kept in a static
 * field.
 */
namespace Bravatix.Scripts
{
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance => _instance ?? (_instance = new T());
    }
}
