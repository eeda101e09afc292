/*
 * Builds each vehicle on a new GameObject, initialises it, then announces it with
 * UnitBattleCreated, which BattleController uses to register units.
 */
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// Knows the local team (-1 until the server assigns it) and makes the vehicles.
    /// </summary>
    public class GameManager : StaticBehaviour, IGameManager
    {
        public override StaticType StaticType { get { return StaticType.GameManager; } }

        public int Team { get; set; } = -1;
        public IUnitBattle MainVehicle { get; private set; }

        public void SetMainVehicle(IUnitBattle unitBattle)
        {
            MainVehicle = unitBattle;
        }

        public IUnitBehaviour CreateVehicle(TankData data, int unitId, bool isMine)
        {
            // The object is named after the player and unit id, e.g. playerName "P1" and id 3 give
            // "Vehicle P1 #3".
            VehicleController vehicle = new GameObject("Vehicle " + data.playerName + " #" + unitId).AddComponent<VehicleController>();
            vehicle.Init(data, isMine);
            // Raised after Init so subscribers reading the unit's Data and IsMine find them set.
            Event(Message.UnitBattleCreated, vehicle);
            return vehicle;
        }
    }
}
