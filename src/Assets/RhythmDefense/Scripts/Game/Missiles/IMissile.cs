/*
 * Missile contract linking a view and the game: spawn and reset, respond to a touch or a city hit,
 * check the touch time margin and grade hit precision, with settable interception time and length.
 */
using Assets._BeatDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Scores;

namespace Assets.RhythmDefense.Scripts.Game.Missiles
{
    public interface IMissile
    {
        IMissileView View { get; set; }
        IGame Game { get; set; }

        bool Spawned { get; }

        void Reset();
        void Spawn();

        bool Touched();
        void HitCity();

        bool IsInsideTouchTimeMargin();

        HitPrecision GetHitPrecision();

        float InterceptionTime { get; set; }
        float InterceptionLength { get; set; }
    }
}
