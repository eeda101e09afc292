/*
 * Separates Server data from UI data as two enum values.
 */
namespace RENRELOR
{
    public enum DataType
    {
        Server,
        UI
    }
}
