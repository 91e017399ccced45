/*
 * States the game moves between, from menus through play, pause and game over.
 */
namespace Assets.RhythmDefense.Scripts.Game
{
    public enum Status
    {
        MainMenu,
        LevelSelect,
        Tutorial,
        Playing,
        Paused,
        GameOver,
    }
}
