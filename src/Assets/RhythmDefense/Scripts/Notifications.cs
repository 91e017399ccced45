/*
 * Declares a MonoBehaviour that has no members of its own.
 */
using UnityEngine;

namespace Assets.RhythmDefense.Scripts
{
    public class Notifications : MonoBehaviour
    {
    }
}
