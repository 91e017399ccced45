/*
 * Runs one missile's on-screen life: Spawned picks an impact point, places the missile beyond its
 * marker and aims it so it reaches the marker after the model's interception length. Each Update
 * moves the missile, checks whether it has dropped to y ≤ 0, steps the two marker animations
 * against song time and reads mouse clicks. AndroidNativeTouch feeds native touches into the same
 * hit test. A touch on this marker asks the model whether it counts, and only then do the
 * explosion, rating text, screen effect and explosion sound play. Initialize must run first,
 * because every cached reference and camera comes from it.
 */
using System;
using System.Collections;
using Assets._BeatDefense.Scripts.Game.Scores;
using Assets.RhythmDefense.Scripts.Beat;
using Assets.RhythmDefense.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

namespace Assets.RhythmDefense.Scripts.Game.Missiles
{
	public class MissileView : MonoBehaviour, IMissileView
	{
		public ParticleSystem ExplosionSystem;
		public ParticleSystem TrailSystem;
		public ParticleSystem SmokeSystem;
		public AudioClip StrongClip;
		public AudioClip ExplosionClip;
		private GameObject _perfectText;
		private GameObject _okText;
		private GameObject _poorText;
		private RectTransform _perfectTextTransform;
		private RectTransform _okTextTransform;
		private RectTransform _poorTextTransform;

		/// <summary>
		/// Picks which child under each of the Perfect, Ok and Poor text groups belongs to this
		/// missile, so it must be set before injection completes.
		/// </summary>
		public int MissileIndex;
		[Inject] private IMissile _missile;
		[Inject] private IRandom _random;
		[Inject] private IBeat _beat;
		private Transform _markerTransform;
		private Transform _secondMarkerTransform;
		private Transform _missileTransform;
		private Transform _transform;
		private Vector3 _impactPoint;
		private Vector3 _initialPoint;
		private float _impactTime;
		private float _speed;
		private Vector3 _direction;
		private Collider2D _markerCollider;
		private float _weakPlayTime;
		/// <summary>
		/// Starts true so the check in Update does nothing until the first Spawned clears it.
		/// </summary>
		private bool _weakPlayed = true;
		private float _animationStart;
		private tk2dSpriteAnimator _markerAnimator;
		private tk2dSpriteAnimator _secondMarkerAnimator;
		private EchoPFX _hitEffect;
		private EchoPFX _cityHitEffect;
		private ParticleSystem _smokeSystem;
		private Renderer _renderer;
		private Camera _camera;
		private AudioSource _source;
		/// <summary>
		/// Static, so it is shared by every view and each Initialize overwrites it;
		/// WorldToScaledScreenPosition depends on it.
		/// </summary>
		private static Camera _tk2dCamera;
		/// <summary>
		/// Gates both marker animations; set by Spawned and cleared only by a touch that the model
		/// accepts.
		/// </summary>
		private bool _spawned;

		[PostInject]
		public void Initialize()
		{
			// The model gets this view before any child lookup, so the link exists even if a later
			// lookup throws.
			_transform = GetComponent<Transform>();
			_missile.View = this;
			// Children are found by exact name; a renamed child leaves a null transform and the
			// following GetComponent calls throw.
			_markerTransform = _transform.FindChild("Marker");
			_secondMarkerTransform = _transform.FindChild("Marker 1");
			_missileTransform = _transform.FindChild("Missile Parent");
			_markerCollider = _markerTransform.GetComponent<Collider2D>();
			_markerAnimator = _markerTransform.gameObject.GetComponent<tk2dSpriteAnimator>();
			_secondMarkerAnimator = _secondMarkerTransform.gameObject.GetComponent<tk2dSpriteAnimator>();
			_hitEffect = new EchoPFX("RenderGroup:0", "MissileHit");
			_cityHitEffect = new EchoPFX("RenderGroup:0", "CityHit");
			_smokeSystem = ExplosionSystem.transform.FindChild("Smoke").GetComponent<ParticleSystem>();
			// Takes the second MeshRenderer in hierarchy order, so reordering children changes
			// which renderer Spawned and Reset toggle.
			_renderer = GetComponentsInChildren<MeshRenderer>()[1];
			_camera = GameObject.FindGameObjectWithTag("GameCamera").GetComponent<Camera>();
			_tk2dCamera = tk2dCamera.Instance.GetComponent<Camera>();
			_source = GetComponent<AudioSource>();
			// The marker and its collider stay hidden until Spawned, so touches cannot hit an idle
			// missile.
			SetBasicObjectsActive(false);
			SetupTexts();
		}

		/// <summary>
		/// Each rating text is a scene object shared by name, and MissileIndex must be a valid
		/// child index in all three groups. The texts are placed once, at the marker's position at
		/// setup time.
		/// </summary>
		private void SetupTexts()
		{
			var parent = GameObject.Find("HitTexts");
			var perfect = parent.transform.Find("Perfect");
			var ok = parent.transform.Find("Ok");
			var poor = parent.transform.Find("Poor");
			_perfectText = perfect.GetChild(MissileIndex).gameObject;
			_okText = ok.GetChild(MissileIndex).gameObject;
			_poorText = poor.GetChild(MissileIndex).gameObject;

			_perfectTextTransform = _perfectText.GetComponent<RectTransform>();
			_okTextTransform = _okText.GetComponent<RectTransform>();
			_poorTextTransform = _poorText.GetComponent<RectTransform>();

			_perfectText.SetActive(false);
			_okText.SetActive(false);
			_poorText.SetActive(false);

			var position = WorldToScaledScreenPosition(_markerTransform.position);
			SetTextsPosition(position);
		}

		private void SetTextsPosition(Vector2 newPos)
		{
			_perfectTextTransform.anchoredPosition = newPos;
			_okTextTransform.anchoredPosition = newPos;
			_poorTextTransform.anchoredPosition = newPos;
		}

		/// <summary>
		/// Maps a world point to canvas reference units through the tk2d camera. Height is the
		/// viewport y times the reference height; width is also scaled by the ratio of screen
		/// aspect to reference aspect. Example: reference 1280×720 on a 4:3 screen gives a ratio of
		/// 0.75, so viewport x 0.5 becomes 0.5 × 1280 × 0.75 = 480.
		/// </summary>
		private static Vector2 WorldToScaledScreenPosition(Vector3 worldPosition)
		{
			var viewportPoint = _tk2dCamera.WorldToViewportPoint(worldPosition);
			CanvasScaler scaler = FindObjectOfType<CanvasScaler>();
			var screenAspectRatio = (float) Screen.width/Screen.height;
			var scalerAspectRatio = scaler.referenceResolution.x/scaler.referenceResolution.y;
			var aspectRatioRatio = screenAspectRatio/scalerAspectRatio;
			var newV = viewportPoint.y*scaler.referenceResolution.y;
			var newH = viewportPoint.x*scaler.referenceResolution.x*aspectRatioRatio;
			return new Vector2(newH, newV);
		}

		/// <summary>
		/// Hides the missile and rewinds both particle systems to time 0 so the next Spawned starts
		/// them fresh.
		/// </summary>
		public void Reset()
		{
			SetBasicObjectsActive(false);
			_renderer.enabled = false;
			TrailSystem.Stop();
			TrailSystem.time = 0;
			SmokeSystem.Stop();
			SmokeSystem.time = 0;
		}

		private static Vector3 PointTowards(Vector3 origin, Vector3 target)
		{
			return target - origin;
		}

		/// <summary>
		/// The steps depend on each other in this order: the impact point feeds the initial point,
		/// the missile is moved there, and only then do the speed and the direction read the
		/// missile's position.
		/// </summary>
		public void Spawned()
		{
			Enable();
			ChooseImpactPoint();
			FindInitialPoint();
			SetMissilePosition();
			FindMissileSpeed();
			FindDirection();
			PlayAudio(StrongClip);
			// The halfway moment of the interception, which is also where AnimateMarker's fill
			// reaches its last frame.
			_weakPlayTime = _beat.SongTime + _missile.InterceptionLength/2;
			_impactTime = _missile.InterceptionTime;
			_weakPlayed = false;
			_animationStart = _beat.SongTime;
			_markerAnimator.SetFrame(0);
			// The second marker starts at its highest frame because AnimateSecondMarker counts
			// down from 6 to 0.
			_secondMarkerAnimator.SetFrame(6);
			_spawned = true;
		}

		private void PlayAudio(AudioClip clip)
		{
			if (clip == null) return;
			_source.clip = clip;
			_source.Play();
		}

		private void Enable()
		{
			SetBasicObjectsActive(true);
			_renderer.enabled = true;
			TrailSystem.Play();
			SmokeSystem.Play();
		}

		private void SetBasicObjectsActive(bool newStatus)
		{
			_markerTransform.gameObject.SetActive(newStatus);
			_secondMarkerTransform.gameObject.SetActive(newStatus);
			_markerCollider.enabled = newStatus;
		}

		private void ChooseImpactPoint()
		{
			// The x is drawn within 40 units either side of the marker, on the y = 0 line.
			var newX = _random.Range(_markerTransform.position.x - 40,
				_markerTransform.position.x + 40);
			_impactPoint = new Vector3(newX, 0, _markerTransform.position.z);
		}

		/// <summary>
		/// Extends the line from the impact point through the marker by 1.3 of that vector beyond
		/// the marker. Example: marker (10, 50) and impact (30, 0) give a vector of (-20, 50) and a
		/// start at (-16, 115).
		/// </summary>
		private void FindInitialPoint()
		{
			var pointTowards = PointTowards(_impactPoint, _markerTransform.position);
			_initialPoint = _markerTransform.position + pointTowards*1.3f;
		}

		private void SetMissilePosition()
		{
			_missileTransform.position = _initialPoint;
		}

		/// <summary>
		/// The speed is chosen so the distance to the marker is covered in InterceptionLength;
		/// Update multiplies it by Time.deltaTime.
		/// </summary>
		private void FindMissileSpeed()
		{
			var distance = Vector3.Distance(_markerTransform.position, _missileTransform.position);
			_speed = distance / (_missile.InterceptionLength);
		}

		/// <summary>
		/// Translate in Update moves along the missile's local up axis, so the missile is rotated
		/// to point at the marker. Vector3.Angle has no sign, so the angle is negated when the
		/// missile starts left of the marker, which tilts it to the right.
		/// </summary>
		private void FindDirection()
		{
			_direction = PointTowards(_missileTransform.position, _markerTransform.position);
			var angle = Vector3.Angle(Vector3.up, _direction);
			var onLeftDirection = _missileTransform.position.x < _markerTransform.position.x;
			angle = onLeftDirection ? -angle : angle;
			_missileTransform.rotation = Quaternion.Euler(0, 0, angle);
		}

		private void TryTouch()
		{
			if (Input.GetMouseButtonDown(0))
			{
				TouchPosition(Input.mousePosition);
			}
		}

		/// <summary>
		/// Expects "x:y" screen coordinates, for example "120.5:300". Parsing uses the current
		/// culture, and input without a colon or with bad numbers throws.
		/// </summary>
		public void AndroidNativeTouch(String where)
		{
			string[] part = where.Split(':');
			var x = float.Parse(part[0]);
			var y = float.Parse(part[1]);
			TouchPosition(new Vector2(x, y));
		}

		private void TouchPosition(Vector2 position)
		{
			// The world point is halved before the raycast. A zero-direction Physics2D raycast
			// reports the collider that contains the point.
			var worldPoint = _camera.ScreenToWorldPoint(position)/2;
			var hit = Physics2D.Raycast(worldPoint, Vector2.zero);
			if (hit.collider == null) return;
			if (hit.collider.gameObject != _markerTransform.gameObject) return;

			// The marker is hidden as soon as it is hit, even when the model's Touched returns
			// false.
			SetBasicObjectsActive(false);
			if (_missile.Touched())
			{
				RunExplosionSystem();
				SetText();
				StartCoroutine(PlayMissileHitFX());
				_renderer.enabled = false;
				TrailSystem.Stop();
				SmokeSystem.Stop();
				PlayAudio(ExplosionClip);
				_spawned = false;
			}
		}

		/// <summary>
		/// Only one rating text is visible at a time, and each text hides itself half a second
		/// after it is shown.
		/// </summary>
		private void SetText()
		{
			var hitPrecision = _missile.GetHitPrecision();
			_perfectText.SetActive(false);
			_okText.SetActive(false);
			_poorText.SetActive(false);
			GameObject text;
			if (hitPrecision == HitPrecision.Perfect) text = _perfectText;
			else if (hitPrecision == HitPrecision.Ok) text = _okText;
			else
				text = _poorText;
			text.SetActive(true);
			StartCoroutine(AnimateText(text));
		}

		private IEnumerator AnimateText(GameObject text)
		{
			yield return new WaitForSeconds(0.5f);
			text.SetActive(false);
		}

		private IEnumerator PlayMissileHitFX()
		{
			// The distortion centre is given in the game camera's viewport coordinates, 0 to 1 on
			// each axis.
			var fxPosition = _camera.WorldToViewportPoint(_missileTransform.position);
			_hitEffect.DistortionCenter(0, 0, fxPosition.x, fxPosition.y);
			_hitEffect.Start();
			yield return null;
		}

		private void RunExplosionSystem()
		{
			ExplosionSystem.transform.position = _missileTransform.position;
			ExplosionSystem.Emit(50);
			_smokeSystem.Emit(25);
		}

		private bool ShouldNotUpdate
		{
			get
			{
				return _missile.Game == null ||
					   _missile.Game.GameStatus == Status.Paused;
			}
		}

		/// <summary>
		/// Nothing moves while there is no game or the game is paused. The missile moves before
		/// CheckCityHit, so the city check sees this frame's position.
		/// </summary>
		public void Update()
		{
			if (ShouldNotUpdate)
				return;

			_missileTransform.Translate(Vector3.up*_speed*Time.deltaTime);
			CheckCityHit();
			AnimateMarker();
			AnimateSecondMarker();
			ColorMarker();
			TryTouch();

			if (!_weakPlayed && _beat.SongTime >= _weakPlayTime)
				_weakPlayed = true;
		}

		private void ColorMarker()
		{
			if (_missile.IsInsideTouchTimeMargin())
				_markerAnimator.Sprite.color = Color.red;
			else
				_markerAnimator.Sprite.color = Color.white;
		}

		/// <summary>
		/// The fill runs from one eighth note after spawn to the halfway moment, mapped to frames 0
		/// to 6. Before it starts, frame 0 shows for one sixteenth note and then frame 1. Example:
		/// completion 0.3 gives round(2.1) = frame 2. NaN or infinity, which occurs when the two
		/// times are equal, skips the frame update.
		/// </summary>
		private void AnimateMarker()
		{
			if (!_spawned) return;

			var zeroTime = _animationStart + _beat.EighthNoteTime;
			var completion = (_beat.SongTime - zeroTime)/(_weakPlayTime - zeroTime);
			if (float.IsNaN(completion) || float.IsInfinity(completion)) return;

			if (completion < 0)
			{
				if (_beat.SongTime < _animationStart + _beat.SixteenthNoteTime)
					_markerAnimator.SetFrame(0);
				else
					_markerAnimator.SetFrame(1);
			}
			else
			{
				var frame = Mathf.Min(6, Mathf.RoundToInt(completion*7));
				_markerAnimator.SetFrame(frame);
			}
		}

		/// <summary>
		/// Completion falls from 1 at spawn to 0 at impact time, so the frame goes from 6 down to 0
		/// and stays at 0 afterwards. Example: halfway gives 0.5 × 6 = frame 3.
		/// </summary>
		private void AnimateSecondMarker()
		{
			if (!_spawned) return;

			var completion = (1 - (_beat.SongTime - _animationStart)/(_impactTime - _animationStart));
			if (float.IsNaN(completion) || float.IsInfinity(completion)) return;
			var frame = Mathf.Max(0, Mathf.RoundToInt(completion*6));
			_secondMarkerAnimator.SetFrame(frame);
		}
		
		/// <summary>
		/// The test runs only while the model reports Spawned, and it fires once the missile
		/// reaches y ≤ 0.
		/// </summary>
		private void CheckCityHit()
		{
			if (!_missile.Spawned) return;
			if (_missileTransform.position.y <= 0)
			{
				_missile.HitCity();
				RunExplosionSystem();
				StartCoroutine(PlayCityHitFX());
				SetBasicObjectsActive(false);
			}
		}

		private IEnumerator PlayCityHitFX()
		{
			_cityHitEffect.Start();
			yield return null;
		}
	}
}
