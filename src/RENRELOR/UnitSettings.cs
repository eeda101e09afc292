using System.Collections.Generic;
using System.Linq;

namespace RENRELOR
{
    /// <summary>
    /// A unit's settings by Setting, each a Clamper; an absent setting reads as a new zero one.
    /// </summary>
    public class UnitSettings
    {
        private readonly Dictionary<Setting, Clamper> values = new Dictionary<Setting, Clamper>();

        public Clamper this[Setting setting]
        {
            get
            {
                Clamper value;
                if (!values.TryGetValue(setting, out value))
                {
                    value = new Clamper();
                    values.Add(setting, value);
                }
                return value;
            }
            set
            {
                values[setting] = value;
            }
        }

        /// <summary>
        /// With create false an absent setting reads as a zero Clamper that is not kept.
        /// </summary>
        public Clamper this[Setting setting, bool create]
        {
            get
            {
                Clamper value;
                if (create || values.TryGetValue(setting, out value)) return this[setting];
                return new Clamper();
            }
        }

        public UnitSettings Clone()
        {
            UnitSettings clone = new UnitSettings();
            foreach (KeyValuePair<Setting, Clamper> pair in values) clone[pair.Key] = pair.Value.Clone();
            return clone;
        }

        /// <summary>
        /// "HP: 80/100 MovingSpeed: 10/12": each setting's current value over its maximum.
        /// </summary>
        public string ToLineString(params Setting[] settings)
        {
            return string.Join(" ", settings.Select(s => s + ": " + this[s].Current + "/" + this[s].Max));
        }
    }
}
