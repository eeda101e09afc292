/*
 * A MonoBehaviour with no members, so it marks a GameObject only by its type.
 */
using UnityEngine;

namespace RENRELOR
{
    public class CamLookPoint : MonoBehaviour
    {
    }
}
