/*
 * Holds a unit's camouflage and decal ids, both 0 until set.
 */
namespace RENRELOR
{
    public class UnitUpgrades
    {
        public int CamouflageId { get; set; }
        public int DecalId { get; set; }
    }
}
