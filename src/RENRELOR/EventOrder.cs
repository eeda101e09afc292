/*
 * Last is int.MaxValue, so no numbered order can sort after it.
 */
namespace RENRELOR
{
    public enum EventOrder
    {
        Last = int.MaxValue
    }
}
