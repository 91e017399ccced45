/*
 * Draws a Vectrosity line through the screen positions of a spawned missile pattern's markers and
 * trims it from the start as launch times pass. On a spawn signal it builds the points, inserting
 * a midpoint between each pair of consecutive markers, and a parallel array of launch times.
 * Update then advances drawStart. The line is destroyed on a spawner reset, when the game leaves
 * Playing, or within 3 s of the song's end.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using eDriven.Core.Signals;
using Vectrosity;

using Assets.RhythmDefense.Scripts.Game.Missiles.Spawners;
using Assets.RhythmDefense.Scripts.Beat;

public class MissileLineView : MonoBehaviour
{
	private Transform[] _markerTransforms;
	private VectorLine _line;
	private Camera _tk2dCamera;
	private Camera _uiCamera;
	private CanvasScaler _scaler;
	private int[] _missiles;
	private float[] _launchTimes;

	[Inject]
	private IMissileSpawner _missileSpawner;

	[Inject]
	private Assets.RhythmDefense.Scripts.Beat.IBeat _beat;

	[Inject]
	private Assets._BeatDefense.Scripts.Game.IGame _game;

	[PostInject]
	private void Initialize ()
	{
		// Children in hierarchy order are the markers the spawner's indices refer to; each needs a
		// child named Marker.
		int childrenAmount = transform.childCount;
		_markerTransforms = new Transform[childrenAmount];
		for (int i = 0; i < childrenAmount; i++)
		{
			_markerTransforms [i] = transform.GetChild (i);
		}

		_missileSpawner.OnSpawn.Connect (new Slot (OnSpawn));
		_missileSpawner.OnReset.Connect (new Slot (OnReset));

		_game.StatusChanged.Connect(new Slot (OnGameStatusChange));

		_tk2dCamera = tk2dCamera.Instance.GetComponent<Camera> ();
		_scaler = FindObjectOfType<CanvasScaler>();
		_uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
		VectorLine.SetCanvasCamera(_uiCamera); // Telling VectorLine that to use this camera for the Canvas if it has to create one
		VectorLine.canvas.sortingLayerName = "VectorLines"; // Sorting layer to display lines on
		VectorLine.canvas.sortingOrder = 0;
	}
	
	/// <summary>
	/// Scales viewport coordinates to the canvas reference resolution, stretching x by screen
	/// aspect over reference aspect; a 1920x1080 screen with a 1280x720 reference gives factor 1.
	/// </summary>
	private Vector2 WorldToScaledScreenPosition(Vector3 worldPosition)
	{
		Vector3 tkCameraVisionPosition = _tk2dCamera.WorldToViewportPoint(worldPosition);
		float screenRatio = (float)Screen.width / Screen.height;
		float canvasRatio = _scaler.referenceResolution.x / _scaler.referenceResolution.y;
		float screenSuitedFactor = screenRatio/canvasRatio;

		float y = tkCameraVisionPosition.y * _scaler.referenceResolution.y;
		float x = tkCameraVisionPosition.x * _scaler.referenceResolution.x * screenSuitedFactor;

		return new Vector2(x,y);
	}

	private Vector2[] LinePositions (int[] markers)
	{
		Vector2[] linePositions = new Vector2[markers.Length];
		for(int i = 0; i < markers.Length; i++)
		{
			var worldPos = _markerTransforms[markers[i]].Find("Marker").position;

			// Converts through the tk2d camera's viewport into UI camera screen space so the line
			// lines up with the sprites.
			Vector3 tkCameraViewportPos = _tk2dCamera.WorldToViewportPoint(worldPos);
			linePositions[i] = _uiCamera.ViewportToScreenPoint(tkCameraViewportPos);
		}
		return linePositions;
	}

	private void OnSpawn (object[] parameters)
	{
		// parameters[0] holds marker indices in pattern order; parameters[1] holds times indexed
		// by marker number, not by position in the pattern.
		_missiles = (int[])parameters[0];
		float[] times = (float[])parameters[1];
		VectorLine.Destroy (ref _line);
		Vector2[] linePositions = LinePositions(_missiles);

		// n markers give n-1 midpoints, so 3 markers give 5 points.
		Vector2[] spawnLinePositions = new Vector2[linePositions.Length * 2 - 1];
		_launchTimes = new float[linePositions.Length * 2 - 1];

		for (int i = 0; i < linePositions.Length - 1; i++)
		{
			int doubleIndex = i * 2;
			int doubleIndexPlusOne = doubleIndex + 1;
			spawnLinePositions [doubleIndex] = linePositions[i];
			spawnLinePositions [doubleIndexPlusOne] = Vector3.Lerp (linePositions [i+1], linePositions [i], .5f);
			_launchTimes[doubleIndex] = times[_missiles[i]];
			// A midpoint's launch time is the mean of its neighbours' times: 2.0 and 3.0 give 2.5.
			_launchTimes[doubleIndexPlusOne] = Mathf.Lerp (times [_missiles [i]], times[_missiles[i+1]], .5f);
		}

		spawnLinePositions [spawnLinePositions.Length - 1] = linePositions [linePositions.Length - 1];
		_launchTimes[_launchTimes.Length - 1] = times[_missiles[linePositions.Length-1]];

		_line = new VectorLine ("Line", spawnLinePositions, null, 8f, LineType.Continuous, Joins.Weld);
		_line.Draw ();
	}

	private void OnReset (object[] parameters)
	{
		VectorLine.Destroy (ref _line);
	}

	private void OnGameStatusChange(params object[] parameters)
	{
		// Returning to Playing redraws an existing line; any other status destroys it.
		if(_game.GameStatus == Assets.RhythmDefense.Scripts.Game.Status.Playing)
		{
			if(_line != null)
			{
				_line.Draw();
			}
		}
		else
		{
			OnReset(parameters);
		}
	}

	public void Update ()
	{
		if (_line == null)
			return;

		if (_beat.SongDuration - _beat.SongTime < 3f)
		{
			VectorLine.Destroy (ref _line);
			return; // Last missile sent
		}

		// Finds the last point whose launch time plus a half note has passed: launch times 2, 2.5,
		// 3 with half note 0.5 at song time 3.1 give drawStart 1.
		int launchIndex = 0;
		for (int i = 0; i < _launchTimes.Length; i++)
		{ 
			float missileLaunch = _launchTimes [i] + _beat.HalfNoteTime;

			if (_beat.SongTime < missileLaunch)
				break;

			launchIndex = i;
		}

		_line.drawStart = launchIndex;
		_line.Draw ();
	}
}
