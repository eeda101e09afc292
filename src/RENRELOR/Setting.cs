/*
 * Names three unit settings: HP, moving speed and damage.
 */
namespace RENRELOR
{
    public enum Setting
    {
        HP,
        MovingSpeed,
        Damage
    }
}
