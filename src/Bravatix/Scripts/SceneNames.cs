/*
 * Scene names passed to SceneManager.LoadScene for the title, main game and result scenes.
 */
namespace Bravatix.Scripts
{
    public static class SceneNames
    {
        public static readonly string Title = "Title";
        public static readonly string GameMain = "GameMain";
        public static readonly string Result = "Result";
    }
}
