/*
 * Tracks the networked match state on Photon and turns a chosen unit into a spawned vehicle.
 * CheckOnStart moves the stage to Battle once the room holds enough players. During battle, the
 * master client then counts up a shared timer and closes the room after the configured time. The
 * timer is kept in step through OnPhotonSerializeView. A UnitBattleSelected message from UI
 * reaches Choose, which builds the player's TankData from the profile and the selected unit and
 * asks GameManager to create the vehicle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR.NET
{
    public class MasterController : Photon.MonoBehaviour, IMaster, ITeam, IStatic, ISender, ISubscriber
    {
		#region [IMaster]
		public string Description
		{
			get { return "[MasterController]" + name; }
			set { name = value; }
		}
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
			if (Subscribers.Contains(subscriber)) return;
			Subscribers.Add(subscriber);
		}
		public void RemoveSubscriber(ISubscriber subscriber)
		{
			Subscribers.Remove(subscriber);
		}
		public void Event(Message message, params object[] _parameters)
		{
			for (int i = 0; i < Subscribers.Count; i++)
			{
				Subscribers[i].Reaction(message, _parameters);
			}
		}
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
				return StaticType.Master;
			}
		}
		public void SaveInstance()
		{
			StaticContainer.Set(this.StaticType, this);
		}
		public void DeleteInstance()
		{
			StaticContainer.Set(this.StaticType, null);
		}
		#endregion [IMaster]


		#region [ISubscriber]
		public void Reaction(Message message, params object[] parameters)
		{
			switch (message)
			{
				case Message.UnitBattleSelected:
					// The first parameter is the unit battle ID passed to Choose.
					Choose(parameters.Get<int>(0));
					break;
            }
		}
        #endregion ISubscriber


		#region Variables
		private void Awake()
		{
			SaveInstance();
		}
        [SerializeField]
        private bool isRespawn;
        /// <summary>
        /// Minimum room player count that switches the stage to Battle.
        /// </summary>
        [SerializeField]
        private int countPlayersForStart = 2;
        /// <summary>
        /// Seconds of battle time, compared with timer.Current, after which the master client
        /// closes the room.
        /// </summary>
        [SerializeField]
        private int timeToCloseRoom = 60;
        [SerializeField]
        private Clamper timer = new Clamper();
        [SerializeField]
        private bool activateControlsBeforeStart;
        private List<ISubscriber> subscribers;


        #region MasterController
        private Stage stage;
        private int players;

        public Stage Stage
        {
            get
            {
                return stage;
            }
            set
            {
                stage = value;
            }
        }

        /// <summary>
        /// Controls are active during Battle or whenever the flag is set. The setter changes only
        /// the flag, so assigning false has no effect during Battle.
        /// </summary>
        public bool UnFreezed
        {
            get
            {
                return activateControlsBeforeStart || Stage == Stage.Battle;
            }
            set
            {
                activateControlsBeforeStart = value;
            }
        }


        #endregion MasterController
        #endregion Variables

        private void Start()
        {
            // This reads PhotonNetwork.room.PlayerCount, so the object must start while inside a
            // room.
            CheckOnStart();
            StaticContainer.Connector.AddPhotonMessageTarget(gameObject);
			AddSubscriber(StaticType.UI.Instance());
			AddSubscriber(StaticType.BuffDispatcher.Instance());
			StaticType.UI.AddSubscriber(this);
        }

        private void OnDestroy()
        {
            DeleteInstance();
            PhotonNetwork.SendMonoMessageTargets.Remove(gameObject);
			StaticType.UI.RemoveSubscriber(this);
            // The room is closed only by the master client and only when no other players remain.
            if (PhotonNetwork.isMasterClient && PhotonNetwork.room != null && PhotonNetwork.room.PlayerCount <= 1)
            {
                PhotonNetwork.room.IsOpen = false;
            }
        }

        #region ITeam implementation
        public Clamper Timer
        {
            get
            {
                return timer;
            }
            set
            {
                timer = value;
            }
        }

        /// <summary>
        /// Always true, and the setter ignores its value.
        /// </summary>
        public bool TeamDamage
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public bool Respawn
        {
            get
            {
                return isRespawn;
            }
            set
            {
                isRespawn = value;
            }
        }

        /// <summary>
        /// Set by Choose to the team ID placed in the player's TankData.
        /// </summary>
        public int Team
        {
            get;
            set;
        }
        #endregion

        void Update()
        {
            if (!PhotonNetwork.isMasterClient) return;
            if (stage != Stage.Battle) return;
            // Only the master client advances the timer, and only during Battle. Once
            // timer.Current exceeds timeToCloseRoom, for example after 60 seconds of battle, the
            // room is closed on every later frame.
            timer.Current += Time.deltaTime;
            if (timer.Current > timeToCloseRoom)
            {
                PhotonNetwork.room.IsOpen = false;
            }
        }

        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // The writing side sends its timer value, and every reading side overwrites its own
            // with it.
            if (stream.isWriting)
            {
                stream.SendNext(timer.Current);
            }
            else
            {
                timer.Current = (float)stream.ReceiveNext();
            }
        }
		
		void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
		{
            // Each join rechecks the player count, and nothing here sets the stage back from
            // Battle.
            CheckOnStart();
		}
        void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
			IUIPlayer playerListData = StaticType.PlayerListController.Instance<IPlayerListController>().GetPlayer(otherPlayer.ID);
			// A Disconnected message, with name, team and ID, is sent only for players known to
			// the player list.
			if (playerListData != null)
			{
				Event(Message.Disconnected, playerListData.Name, playerListData.Team, playerListData.ID);
			}
        }

        void CheckOnStart()
        {
            players = PhotonNetwork.room.PlayerCount;
            if (players >= countPlayersForStart)
            {
                stage = Stage.Battle;
            }
        }

		/// <summary>
		/// Choose looks up the unit battle by ID, sets it as GameManager's main vehicle, and fills
		/// TankData from profile fields and the unit's settings, upgrades and GameManager's team.
		/// It then creates the vehicle with the same ID.
		/// </summary>
		public void Choose(int id)
		{
			#region IUnitBattle
			IUnitBattle unitBattle = StaticContainer.MainData.GetUnitBattle(id);
			SocialPlatform platform = SocialSettings.Platform;
			string uId = StaticType.SocialSettings.Instance<ISocialSettings>().GetSocialService().Uid();
            PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable {
				{"ex", true }
            });
			StaticContainer.GameManager.SetMainVehicle(unitBattle);
			TankData playerData = new TankData(ProfileInfo.PlayerName,
				StaticType.Profile.Instance<IProfile>().LevelCalculator.Level,
						ProfileInfo.CountryCode, ProfileInfo.IsNewbie, platform, uId,
						unitBattle.Settings.Clone(),
						unitBattle.Upgrades.CamouflageId,
						unitBattle.Upgrades.DecalId,
						StaticContainer.GameManager.Team, ProfileInfo.isHideMyFlag, (int)ProfileInfo.playerId, ProfileInfo.IsPlayerVip,
						ProfileInfo.Clan == null ? string.Empty : ProfileInfo.Clan.Name, unitBattle);

			Team = playerData.teamId;
			StaticContainer.GameManager.CreateVehicle(playerData, id, true);
			#endregion IUnitBattle
		}
    }
}
