// Stand-in for Code Stage's Advanced FPS Counter: it averages the frame rate over the last
// AverageFromSamples frames of unscaled time.
using System.Collections.Generic;
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
	public class AFPSCounter : MonoBehaviour
	{
		public readonly FPSCounterData fpsCounter = new FPSCounterData();

		public void Update()
		{
			fpsCounter.AddFrame(Time.unscaledDeltaTime);
		}
	}

	public class FPSCounterData
	{
		private readonly Queue<float> _frameTimes = new Queue<float>();
		private float _sum;

		public int AverageFromSamples = 50;
		public float lastAverageValue;

		internal void AddFrame(float frameTime)
		{
			if (frameTime <= 0)
				return;
			_frameTimes.Enqueue(frameTime);
			_sum += frameTime;
			while (_frameTimes.Count > AverageFromSamples)
				_sum -= _frameTimes.Dequeue();
			lastAverageValue = _frameTimes.Count/_sum;
		}
	}
}
