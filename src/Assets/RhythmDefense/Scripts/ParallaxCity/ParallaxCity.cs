/*
 * Tilts the camera from the device accelerometer. Each frame the tilt is scaled by RotationFactor,
 * smoothed with SmoothDamp and then limited by CorrectRotation before it is applied.
 */
using UnityEngine;

namespace Assets.RhythmDefense.Scripts.ParallaxCity
{
    [RequireComponent(typeof (Camera))]
    public class ParallaxCity : MonoBehaviour
    {
        private Transform _transform;
        public float RotationFactor = 10;
        public float DampFactor = .2f;
        private Vector3 _lastRotation;
        private Vector3 _rotVelocity;

        public void Start()
        {
            _transform = GetComponent<Transform>();
            _lastRotation = Vector3.zero;
            _rotVelocity = Vector3.zero;
        }

        public void Update()
        {
            var accel = Input.acceleration;
            float fieldY = accel.y*RotationFactor;
            float fieldX = accel.x*RotationFactor;
            var targetRotation = new Vector3(fieldY, fieldX, 0);
            // SmoothDamp keeps its velocity in _rotVelocity and starts from _lastRotation.
            // _lastRotation stores the unlimited value, so the limits in CorrectRotation do not
            // feed back into the smoothing.
            var rotation = Vector3.SmoothDamp(_lastRotation, targetRotation, ref _rotVelocity, DampFactor);
            _transform.rotation = CorrectRotation(rotation);
            _lastRotation = rotation;
        }

        /// <summary>
        /// Positive pitch below 20 becomes 0, and yaw between 2 and 20 in either direction is held
        /// at 2 or -2, so a yaw of 5 becomes 2. Values at or beyond 20 pass through unchanged.
        /// </summary>
        private static Quaternion CorrectRotation(Vector3 rotation)
        {
            if (rotation.x > 0 && rotation.x < 20)
            {
                rotation = new Vector3(0, rotation.y, rotation.z);
            }
            if (rotation.y > 2 && rotation.y < 20)
            {
                rotation = new Vector3(rotation.x, 2, rotation.z);
            }
            if (rotation.y < -2 && rotation.y > -20)
            {
                rotation = new Vector3(rotation.x, -2, rotation.z);
            }
            return Quaternion.Euler(rotation);
        }
    }
}
