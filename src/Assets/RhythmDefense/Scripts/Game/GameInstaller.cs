/*
 * Registers the game's services with the Zenject container and pre-builds a pool of eight missiles
 * and one instance of each of fifteen spawner types. InstallBindings runs the steps in a fixed
 * order because later steps resolve objects whose dependencies earlier steps bound. The missile
 * pool is shared three ways: bound as IMissile[], handed out one by one through the IMissile
 * binding, and each entry is given the singleton IGame after game elements are installed.
 */
using System.Collections.Generic;
using Assets._BeatDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Saves;
using Zenject;
using Assets.RhythmDefense.Scripts.Beat;
using Assets.RhythmDefense.Scripts.Game.Analytics;
using Assets.RhythmDefense.Scripts.Game.Ads;
using Assets.RhythmDefense.Scripts.Game.Kamcord;
using Assets.RhythmDefense.Scripts.Game.Missiles;
using Assets.RhythmDefense.Scripts.Game.Missiles.Spawners;
using Assets.RhythmDefense.Scripts.Game.Saves;
using Assets.RhythmDefense.Scripts.Game.UI;
using Assets._BeatDefense.Scripts.Game.Scores;

/// <summary>
/// Stub IInAppService: purchase and restore return without calling their callbacks, IsPurchased is
/// false for any id, and IsReady stays false.
/// </summary>
public class FakeInAppService:IInAppService
{
	public void StartPurchase(string bundleId, System.Action onPurchaseComplete)
	{

	}

	public void RestorePurchases(System.Action onPurchaseComplete)
	{
	
	}

	public bool IsPurchased(string bundleId)
	{
		return false;
	}

	public bool IsReady
	{
		get
		{
			return false;
		}
	}
}

namespace Assets.RhythmDefense.Scripts.Game
{
	public class GameInstaller : MonoInstaller
	{
		/// <summary>
		/// Pool created once during install; the IMissile[] binding and InjectMissile both read
		/// this same array.
		/// </summary>
		private IMissile[] _missiles;
		/// <summary>
		/// Next pool slot InjectMissile returns; starts at 0 and only grows.
		/// </summary>
		private int _missileIndex;
		private List<ISpawner> _spawnerList;
		private ISpawner[] _spawners;

		public override void InstallBindings ()
		{
			InstallZenjectElements ();
			InstallStore ();
			InstallAnalytics ();
			InstallAds ();
			InstallBaseElements ();
			InstallGameElements ();
			InstallUIElements ();
			// CreateMissiles must follow InstallBaseElements, because resolving a Missile injects
			// IBeat and IRandom; AddGameToMissiles must follow InstallGameElements, which binds
			// IGame, and the pool must exist before InstallSpawners binds it.
			CreateMissiles ();
			InstallSpawners ();
			AddGameToMissiles ();
			InstallKamcord ();
			InstallGameCenters();
		}

		private void InstallUIElements()
		{
			Container.Bind<RandomizedString.Factory> ().ToSingle ();
		}

		private void InstallGameCenters()
		{
			Container.Bind<ILeaderBoard> ().ToSingle<GooglePlayLeaderBoard>();
		}

		private void InstallKamcord ()
		{
			Container.Bind<IReplay>().ToSingle<EveryplaySystem>();
			Container.Bind<ReplayObserver>().ToSingle<ReplayObserver>();
		}

		private void InstallAds ()
		{
			Container.Bind<IAdSystem>().ToSingle<UnityAdsSystem> ();
			Container.Bind<IAdsManager>().ToSingle<AdsManager> ();
		}

		private void InstallAnalytics ()
		{
			IAnalytics[] analytics = new IAnalytics[] {
				new GameAnalytics ()
			};
			// Bound as an instance, so every consumer of IAnalytics[] receives this same array.
			Container.Bind<IAnalytics[]> ().To<IAnalytics[]> (analytics);
			Container.Bind<IAnalyticsManager> ().ToSingle<AnalyticsManager> ();
		}

		private void InstallStore ()
		{
			Container.Bind<IInAppService>().ToSingle<UnibillService>();
		}

		private void CreateMissiles()
		{
			_missiles = new IMissile[8];

			// Transient, so each Resolve below creates a new Missile and the pool holds eight
			// distinct objects.
			Container.Bind<Missile>().ToTransient<Missile>();

			for (int i = 0; i < _missiles.Length; i++)
			{
				_missiles[i] = Container.Resolve<Missile>();
			}
		}

		private void AddGameToMissiles()
		{
			foreach (IMissile missile in _missiles)
			{
				// IGame is bound with ToSingle, so every missile shares the same game instance.
				missile.Game = Container.Resolve<IGame>();
			}
		}

		private void InstallZenjectElements ()
		{
			Container.Bind<IInstaller>().ToSingle<StandardUnityInstaller>();
		}


		private void InstallGameElements ()
		{
			Container.Bind<IScore> ().ToSingle<Score> ();
			Container.Bind<ISave> ().ToSingle<Save> ();
			Container.Bind<ISaveSystem>().ToSingle<ES2SaveSystem>();
			Container.Bind<IGame> ().ToSingle<Game> ();
		}

		private void InstallBaseElements ()
		{
			Container.Bind<IBeat> ().ToSingle<Beat.Beat>();
			Container.Bind<IRandom> ().ToSingle<UnityRandom>();
		}

		private void InstallSpawners ()
		{
			Container.Bind<IMissileSpawner> ().ToSingle<MissileSpawner> ();
			// The array filled by CreateMissiles, not a copy built by the container.
			Container.Bind<IMissile[]>().To<IMissile[]>(_missiles);
			CreateSpawners ();
			// Requests for IMissile are answered from the pool by InjectMissile instead of
			// constructing new missiles.
			Container.Bind<IMissile>().ToMethod<IMissile> (InjectMissile);
		}

		private void CreateSpawners ()
		{
			_spawnerList = new List<ISpawner>();
			// Call order fixes each spawner's index in the bound ISpawner[] array.
			SetSpawner<SingleSpawner>();
			SetSpawner<QQRRSpawner>();
			SetSpawner<QQQQSpawner>();
			SetSpawner<QQRQSpawner>();
			SetSpawner<QRQQSpawner>();
			SetSpawner<QEQEESpawner> ();
			SetSpawner<QEEQQSpawner> ();
			SetSpawner<HQEESpawner> ();
			SetSpawner<TripletSpawner> ();
			SetSpawner<EEEESpawner> ();
			SetSpawner<EEQHSpawner> ();
			SetSpawner<SSERSSSpawner> ();
			SetSpawner<FullEightsSpawner> ();
			SetSpawner<QuintupletSpawner>();
			SetSpawner<SextupletSpawner>();
			_spawners = _spawnerList.ToArray ();
			Container.Bind<ISpawner[]>().To<ISpawner[]>(_spawners);
		}

		/// <summary>
		/// Binds T as transient and resolves one instance right away, so each call adds exactly one
		/// spawner; the cast throws InvalidCastException if T does not implement ISpawner.
		/// </summary>
		private void SetSpawner <T>()
		{
			var type = typeof(T);
			Container.Bind(type).ToTransient(type);
			_spawnerList.Add((ISpawner)Container.Resolve(type));
		}

		/// <summary>
		/// Returns pooled missiles in array order: the first request gets _missiles[0], the second
		/// _missiles[1], and so on.
		/// </summary>
		private IMissile InjectMissile (DiContainer container, InjectContext context)
		{
			IMissile missile = _missiles[_missileIndex];
			_missileIndex++;
			return missile;
		}
	}
}
