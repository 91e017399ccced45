/*
 * Deactivates its game object when any status other than ExpectedStatus is emitted; a matching
 * status leaves it as it is, and nothing here reactivates it.
 */
using Assets._BeatDefense.Scripts.Game;
using UnityEngine;
using eDriven.Core.Signals;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.GameEvents
{
	public class DisableOnGameStatusChange : MonoBehaviour
	{
		[Inject]
		private IGame _game;

		public Status ExpectedStatus;

		[PostInject]
		public void Initialize()
		{
			_game.StatusChanged.Connect(GameOnStatusChanged);
		}

		private void GameOnStatusChanged(params object[] parameters)
		{
			var status = (Status)parameters[0];

			if (ExpectedStatus != status)
				gameObject.SetActive(false);
		}
	}
}
