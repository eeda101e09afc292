/*
 * Runs one battle for the local player and relays events between the game's systems. Awake
 * registers the instance in StaticContainer, and Start subscribes it to other senders and builds
 * its own subscriber list, which Event then fans out to. UpdatePlayersList rebuilds the per-team
 * unit tables and reports a defeated team, and CheckOnDefeat uses that report to call EndBattle.
 * The battleEnded flag, set only by EndBattle, blocks later unit-selection windows and
 * auto-choices. RequestUnitSelection waits until GameManager has a team, then asks for the
 * selection window and may start the AutoChoose countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
	using RENRELOR.CONSOLE;

    public class GameController : MonoBehaviour, IGameController, IStatic, ISender, ISubscriber
    {
		#region [IGameController]
		public bool IsEmpty
		{
			get
			{
				return false;
			}
		}
		public StaticType StaticType
		{
			get
			{
				return StaticType.GameController;
			}
		}
		/// <summary>
		/// Registering under StaticType.GameController lets StaticContainer lookups reach this
		/// instance, and DeleteInstance clears that slot to null.
		/// </summary>
		public void SaveInstance()
		{
			StaticContainer.Set(this.StaticType, this);
		}
		public void DeleteInstance()
		{
			StaticContainer.Set(this.StaticType, null);
		}
		#endregion [IGameController]


		#region [ISender]
		public string Description
		{
			get { return "[GameController] " + name; }
			set { name = value; }
		}
		/// <summary>
		/// The list is created lazily, so Event and AddSubscriber work even before Start runs.
		/// </summary>
		public List<ISubscriber> Subscribers
		{
			get
			{
				if (subscribers == null)
				{
					subscribers = new List<ISubscriber>();
				}
				return subscribers;
			}
		}
		public void AddSubscriber(ISubscriber subscriber)
		{
			// Duplicates are ignored, so a subscriber receives each Event only once.
			if (Subscribers.Contains(subscriber)) return;
			Subscribers.Add(subscriber);
		}
		public void RemoveSubscriber(ISubscriber subscriber)
		{
			Subscribers.Remove(subscriber);
		}
		public void Event(Message message, params object[] parameters)
		{
			// Count is read on every pass, so a subscriber added while the message is being sent
			// also receives it.
			for (int i = 0; i < Subscribers.Count; i++)
			{
				Subscribers[i].Reaction(message, parameters);
			}
		}
		#endregion [ISender]


        #region ISubscriber
        public void Reaction(Message message, params object[] parameters)
        {
			Cheat cheat;
            switch (message)
            {
                // A negative defeat team makes EndBattleRoutine report a draw.
                case Message.MessageBoxResult:
                    EndBattle(-1);
                    break;
                case Message.UnitBattleCreated:
					// A new unit battle means a unit is already in play, so the pending AutoChoose
					// countdown is cancelled.
					if (autoChooseRoutine != null)
					{
						StopCoroutine(autoChooseRoutine);
					}
                    break;
                case Message.UnitBattleDestroyed:
                    CheckOnDefeat();
                    break;
                case Message.PlayerConnected:
                    UpdatePlayersList();
                    break;
				case Message.Cheat:
					cheat = parameters.Get<Cheat>(0);
					if (cheat == Cheat.DebugTeams)
					{
						// This toggles both the OnGUI team overlay and the logging in
						// UpdatePlayersList.
						debug = !debug;
					}
					break;
                case Message.Timeout:
                    EndBattle(-1);
                    break;
				case Message.CapturedBase:
					// Team index 0 in the first parameter makes team 1 the defeated side, and any
					// other value makes team 0 defeated. For example, 0 gives EndBattle(1, true).
					EndBattle(parameters.Get<int>(0) == 0 ? 1 : 0, true);
					break;
                case Message.Button:
                    ButtonKey button = parameters.Get<ButtonKey>(0);
					if (button == ButtonKey.Cursor)
					{
						// The first ButtonMode among the parameters: the one sent after the key.
						ButtonMode mode = parameters.Get<ButtonMode>(0);
                        switch (mode)
                        {
                            case ButtonMode.Down:
                                Event(Message.EnableCursor, true);
                                break;
                            case ButtonMode.Up:
                                Event(Message.EnableCursor, false);
                                break;
                        }
                    }
					break;
            }
        }
        #endregion ISubscriber


		/// <summary>
		/// Seconds AutoChoose waits before it picks a unit, also sent as the countdown in the
		/// selection layout request.
		/// </summary>
		[SerializeField]
		private int timerAutoChoose = 30;
		[SerializeField]
		private bool debug;
		private bool battleEnded;
		/// <summary>
		/// Maps team to all its units, and is rebuilt on each UpdatePlayersList call.
		/// </summary>
		private Dictionary<int, List<IUnitBehaviour>> allPlayers;
		/// <summary>
		/// Counts alive units per team, with keys 0 and 1 always present after UpdatePlayersList.
		/// </summary>
		private Dictionary<int, int> alivePlayers;
		private Coroutine autoChooseRoutine;
		/// <summary>
		/// Once set, this is never cleared, so EndBattle can start the end sequence only once per
		/// instance.
		/// </summary>
		private Coroutine endBattleRoutine;
		private List<ISubscriber> subscribers;

		public virtual bool BattleEnded
		{
			get { return battleEnded; }
			set { battleEnded = value; }
		}

		/// <summary>
		/// True as soon as one hangar unit is bought and not destroyed; with none, the selection
		/// window gets -1 instead of the countdown.
		/// </summary>
		public bool HasAliveUnits
		{
			get
			{
				for (int i = 0; i < StaticContainer.MainData.HangarUnits.Length; i++)
				{
					IUnitHangar unitHangar = StaticContainer.MainData.HangarUnits[i];
					if (unitHangar.Status == Status.Bought && !unitHangar.IsDestroyed)
					{
						return true;
					}
				}
				return false;
			}
		}

        /// <summary>
        /// Awake runs before Start, so the instance is registered before the Start wiring below.
        /// </summary>
        private void Awake()
        {
			SaveInstance();
		}

        private void Start()
        {
			// The player list is built first so that alivePlayers and allPlayers exist before any
			// kill or disconnect event arrives.
			UpdatePlayersList();
			StaticType.Input.AddSubscriber(this);
			StaticType.Master.AddSubscriber(this);
			StaticType.BaseDispatcher.AddSubscriber(this);
			StaticType.Console.AddSubscriber(this);
			StaticType.GameManager.AddSubscriber(this);
			// These components receive every message sent through Event, such as
			// PrepareToEndBattle and LayoutRequest.
			AddSubscriber(StaticType.BattleServer.Instance());
			AddSubscriber(StaticType.BaseDispatcher.Instance());
			AddSubscriber(StaticType.Statistics.Instance());
			AddSubscriber(StaticType.UI.Instance());
			AddSubscriber(StaticType.PlayerListController.Instance());
			AddSubscriber(StaticType.TeamManager.Instance());
			AddSubscriber(StaticType.MusicDispatcher.Instance());
			AddSubscriber(StaticType.MainData.Instance());
            Dispatcher.Subscribe(EventId.TankKilled, OnUnitKilled);
            Dispatcher.Subscribe(EventId.TankJoinedBattle, OnTankConnected, EventOrder.Last);
            Dispatcher.Subscribe(EventId.TeamScoreChanged, OnTeamScoreChanged, EventOrder.Last);
			Dispatcher.Subscribe(EventId.PlayerDisconnected, OnPlayerDisconnectedFromPhoton, EventOrder.Last);
			AddSubscriber(BotDispatcher.Instance);
			// In offline mode no selection window is requested here.
			if (!PhotonNetwork.offlineMode)
			{
				RequestUnitSelection(WindowShowCause.UnitSelection);
			}
        }

        void OnTankConnected(EventId id, EventInfo info)
        {
			EventInfo_I eventInfo = (EventInfo_I)info;
            int photonview_id = eventInfo.int1;
			// Any newly joined tank is added to the team tables at once.
			UpdatePlayersList();
			if (StaticContainer.Master.Stage != Stage.Battle)
			{
				return;
			}
		}

        /// <summary>
        /// Draws one 128-pixel label per unit of the team, from y = 32. For example, unit 2 starts
        /// at 32 + 128 * 2 = 288. A unit with HP at or below zero is gray, one on another team than
        /// Master.Team is red, and the rest are green.
        /// </summary>
        void Window(int team)
        {
            List<IUnitBehaviour> players = allPlayers[team];
			for (int i = 0; i < players.Count; i++)
			{
				Clamper clamper = players[i].Settings[Setting.HP];
				string text =
					"[" + i + "] " + players[i].Data.playerName.FormatString("color:cyan") + "\n" +
					players[i].Settings.ToLineString(Setting.HP, Setting.MovingSpeed, Setting.Damage);

				text = text.FormatString("size:24;" + "color:" + (clamper.Current <= 0f ? "gray" : team != StaticContainer.Master.Team ? "red" : "green"));
				int top = 32 + 128 * i;
				GUI.Label(new Rect(16f, top, 512, 128f), text);
			}
        }

		private void OnGUI()
		{
			// The overlay draws only while debug is on and after the team tables have been built
			// at least once.
			if (!debug || allPlayers == null) return;
			foreach (int team in allPlayers.Keys)
			{
				Window(team);
			}
		}

		private void OnDestroy()
		{
			DeleteInstance();
			// Unsubscribing from every sender and Dispatcher event hooked in Start stops callbacks
			// into a destroyed object.
			StaticType.Master.RemoveSubscriber(this);
			StaticType.BaseDispatcher.RemoveSubscriber(this);
			StaticType.Input.RemoveSubscriber(this);
			StaticType.Console.RemoveSubscriber(this);
			StaticType.GameManager.RemoveSubscriber(this);
			Dispatcher.Unsubscribe(EventId.TankKilled, OnUnitKilled);
			Dispatcher.Unsubscribe(EventId.TankJoinedBattle, OnTankConnected);
            Dispatcher.Unsubscribe(EventId.TeamScoreChanged, OnTeamScoreChanged);
			Dispatcher.Unsubscribe(EventId.PlayerDisconnected, OnPlayerDisconnectedFromPhoton);
		}

        void OnTeamScoreChanged(EventId id, EventInfo info)
        {
            Event(Message.ScoreUpdate, ScoreCounter.FriendTeamScore, ScoreCounter.EnemyTeamScore);
        }

		/// <summary>
		/// Returns -1 when there is no battle controller or unit table. Otherwise it returns the
		/// index of a team with no alive units. Team 1 is checked last, so if both teams are empty
		/// the result is 1. For example, alive counts {0: 3, 1: 0} return 1.
		/// </summary>
		int UpdatePlayersList()
		{
			int result = -1;
			if (StaticContainer.BattleController == null )
			{
				return result;
			}
			if (StaticContainer.BattleController.Units == null )
			{
				return result;
			}
			if (allPlayers == null)
			{
				allPlayers = new Dictionary<int, List<IUnitBehaviour>>();
			}
			else
			{
				allPlayers.Clear();
			}
			if (alivePlayers == null)
			{
				alivePlayers = new Dictionary<int, int>();
			}
            alivePlayers.Clear();
			// Presetting both teams to zero means a team with no units at all still counts as
			// having none alive.
			alivePlayers.Add(0, 0);
			alivePlayers.Add(1, 0);
			foreach (IUnitBehaviour unit in StaticContainer.BattleController.Units.Values)
			{
				if (!allPlayers.ContainsKey(unit.Team))
				{
					allPlayers.Add(unit.Team, new List<IUnitBehaviour>());
				}
				allPlayers[unit.Team].Add(unit);
				// A unit counts as alive only when it is available and its current HP is above
				// zero.
				if (unit.IsAvailable && unit.Settings[Setting.HP].Current > 0)
                {
                    alivePlayers[unit.Team]++;
                }
			}
			if (alivePlayers[0] == 0)
            {
                result = 0;
            }
			if (alivePlayers[1] == 0)
            {
                result = 1;
            }
			if (debug)
			{
				Debug.LogError("Alive team 0: " + alivePlayers[0], this);
				Debug.LogError("Alive team 1: " + alivePlayers[1], this);
				Debug.LogError("Defeat Team: " + result, this);
			}
			return result;
		}

        /// <summary>
        /// The first yield delays the handling by one frame after the kill event. The defeat check
        /// runs only once the battle tutorial is completed.
        /// </summary>
        IEnumerator KilledRoutine(EventId id, EventInfo info)
        {
			yield return null;
			EventInfo_II eventInfo = (EventInfo_II)info;
            int victimId = eventInfo.int1;
            int attackerId = eventInfo.int2;
            if (StaticContainer.Profile.BattleTutorialCompleted)
            {
                CheckOnDefeat();
            }
			// Indicator updates and the kill message are sent only during the Battle stage.
			if (StaticContainer.Master.Stage != Stage.Battle)
            {
				Debug.LogError("StaticContainer.Master.Stage != Stage.Battle", this);
                yield break;
            }
			IUnitBehaviour victim = StaticContainer.BattleController.GetUnitByPlayerID(victimId);
            if (victim != null)
            {
				StaticType.UnitClassIndicators.Instance<IUnitClassIndicators>().UnitDestroyed(victimId, StaticContainer.BattleController.Units[victimId].UnitBattle.ID);
				IUnitBehaviour attacker = StaticContainer.BattleController.GetUnitByPlayerID(attackerId);
				if (attacker != null && attacker != victim)
				{
					// The last parameter is 0 when the attacker is on GameManager's team and 1
					// otherwise. A self-kill or an unknown attacker sends a null attacker and -1.
					Event(Message.Drown,attacker, victim, attacker.Team == StaticContainer.GameManager.Team ? 0 : 1);
				}
				else
				{
					Event(Message.Drown, null, victim, -1);
				}
			}
		}

        void OnPlayerDisconnectedFromPhoton(EventId id, EventInfo info)
        {
           CheckOnDefeat();
        }

        void CheckOnDefeat()
        {
            // Because the team tables are rebuilt here, every defeat check also refreshes the
            // overlay data.
            int defeatTeam = UpdatePlayersList();
            if (defeatTeam != -1)
            {
				EndBattle(defeatTeam);
			}
        }

        private void OnUnitKilled(EventId id, EventInfo info)
        {
            StartCoroutine(KilledRoutine(id, info));
        }

		private IEnumerator EndBattleRoutine(int defeatTeam, bool captured)
		{
			// A defeat team of -1 gives Draw, the local team gives Defeat, and any other team
			// gives Victory. For example, with local team 0, a defeat team of 1 is a Victory.
			BattleResult result = defeatTeam == -1 ? BattleResult.Draw : defeatTeam == StaticContainer.GameManager.Team ? BattleResult.Defeat : BattleResult.Victory;
			Event(Message.PrepareToEndBattle, result, captured, StaticType.BattleController.Instance<IBattleController>().GameStat);
			// Subscribers get two seconds after PrepareToEndBattle before the end-battle window is
			// requested.
			yield return new WaitForSeconds(2f);
			IStatisticItem damage = StaticContainer.Statistics.GetStatByParameter(StatisticParameter.Damage);
			IStatisticItem kills = StaticContainer.Statistics.GetStatByParameter(StatisticParameter.Kills);
			// A missing damage or kills statistic is shown as 0.
			IUIEndBattle endBattle = new EndBattle(result, GetPlace(), damage != null ? (int)damage.Value : 0, kills != null ? (int)kills.Value : 0);
			Event(Message.LayoutRequest, PSYWindow.EndBattle, endBattle);
			yield return new WaitForSeconds(3f);

			Debug.Log("Number of death in team " + defeatTeam + "!", this);
		}

		private int GetPlace()
		{
			return StaticContainer.Get<IPlayerListController>(StaticType.PlayerListController).Pedestal;
		}

        private void EndBattle(int defeatTeam, bool captured = false)
        {
            // Both guards stop a second call from starting another end sequence.
            if (endBattleRoutine != null)
            {
                return;
            }
			if (battleEnded)
			{
				Debug.LogErrorFormat("Battle already ended", defeatTeam);
				return;
			}
			battleEnded = true;
			endBattleRoutine = StartCoroutine(EndBattleRoutine(defeatTeam, captured));
        }

		private IEnumerator WaitForTeam(WindowShowCause cause)
		{
			Debug.LogError("WaitForTeam " + cause, this);
			// The coroutine polls every frame while the team index is negative, so the request
			// waits for team assignment.
			while (StaticContainer.GameManager.Team < 0)
			{
				yield return null;
			}
			RequestUnitSelectionAfterWait(cause);
		}

		private void RequestUnitSelectionAfterWait(WindowShowCause cause)
		{
			// After waiting, the battle may have ended or the cause may be the battle end itself,
			// and neither gets a window.
			if (cause == WindowShowCause.BattleEnd || battleEnded)
			{
				return;
			}
			// Before the tutorial is completed, the player cannot open the window by input.
			if (cause == WindowShowCause.UserInput && !StaticContainer.Profile.BattleTutorialCompleted)
			{
				return;
			}
			IUnitHangar[] units = StaticContainer.MainData.HangarUnits;
			List<IUIUnit> userCountryUnits = new List<IUIUnit>();
			for (int i = 0; i < units.Length; i++)
			{
				if (units[i].Status == Status.Bought)
				{
					userCountryUnits.Add(units[i]);
				}
			}
			Debug.Log("[Purchased vehicles:] " + userCountryUnits.Count, this);
			StaticType.PlayerListController.Instance<IPlayerListController>().RefreshPlayersStats();
			// The countdown is -1 when no bought unit is still alive. The last argument is true
			// while there is no current unit.
			Event(Message.LayoutRequest, PSYWindow.UnitSelection, userCountryUnits, cause, !HasAliveUnits ? -1 : timerAutoChoose, StaticContainer.BattleController.CurrentUnit == null);
			// Only the automatic selection cause arms the countdown. It uses the first bought unit
			// that is not destroyed, and does nothing if all are destroyed.
			if (cause == WindowShowCause.UnitSelection)
			{
				for (int j = 0; j < userCountryUnits.Count; j++)
				{
					if (!userCountryUnits[j].IsDestroyed)
					{
						autoChooseRoutine = StartCoroutine(AutoChoose(timerAutoChoose, userCountryUnits[j]));
						break;
					}
				}
			}
		}

		public void RequestUnitSelection(WindowShowCause cause)
		{
			// No selection window once the battle has ended, here or after the wait for a team.
			if (battleEnded)
			{
				return;
			}
			StartCoroutine(WaitForTeam(cause));
		}

        /// <summary>
        /// The countdown is dropped if the battle ends during the wait, or stopped earlier by a
        /// UnitBattleCreated message.
        /// </summary>
        IEnumerator AutoChoose(float t, IUIUnit unit)
        {
			Debug.Log("AutoChoose " + unit.Name, this);
			yield return new WaitForSeconds(t);
            if (battleEnded)
            {
                yield break;
            }
            StaticContainer.Master.Choose(unit.ID);
        }
    }
}
