using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// The tank in battle, made by GameManager.CreateVehicle from its TankData.
    /// </summary>
    public class VehicleController : MonoBehaviour, IUnitBehaviour
    {
        public TankData Data { get; private set; }
        public bool IsMine { get; private set; }
        public int Team { get { return Data.teamId; } }
        public UnitSettings Settings { get { return Data.settings; } }
        public IUnitBattle UnitBattle { get { return Data.unitBattle; } }
        public bool IsAvailable { get { return isActiveAndEnabled; } }

        public void Init(TankData data, bool isMine)
        {
            Data = data;
            IsMine = isMine;
        }
    }
}
