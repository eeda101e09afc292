using System.Linq;

namespace RENRELOR
{
    /// <summary>
    /// The units that the server gives, by ID.
    /// </summary>
    public class MainData : StaticBehaviour, IMainData
    {
        private Unit[] units = new Unit[0];

        public override StaticType StaticType { get { return StaticType.MainData; } }

        /// <summary>
        /// Builds a new array on each call.
        /// </summary>
        public IUnitHangar[] HangarUnits { get { return units.ToArray<IUnitHangar>(); } }

        public void SetUnits(params Unit[] serverUnits)
        {
            // Replaces the units rather than merging. The array is stored, not copied, so later
            // edits by the caller show here.
            units = serverUnits;
        }

        public IUnitHangar GetUnitHangar(int id)
        {
            // The first match wins if IDs repeat; null when no unit matches.
            return units.FirstOrDefault(u => u.ID == id);
        }

        public IUnitBattle GetUnitBattle(int id)
        {
            return units.FirstOrDefault(u => u.ID == id);
        }
    }
}
