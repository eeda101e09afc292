using System;
using RENRELOR;
using UnityEngine;

namespace TelroNo
{
    /// <summary>
    /// A preview of the markers over a tank: one marker a UnitMarkerType, shown as Options says.
    /// </summary>
    public class ItemBattleTankIndicator : MonoBehaviour
    {
        public void Init()
        {
            foreach (UnitMarkerType type in Enum.GetValues(typeof(UnitMarkerType)))
            {
                if (transform.Find(type.ToString()) == null) new GameObject(type.ToString(), typeof(RectTransform)).transform.SetParent(transform, false);
            }
        }

        public void ApplyOptions(IOptions options)
        {
            foreach (UnitMarkerType type in Enum.GetValues(typeof(UnitMarkerType)))
            {
                transform.Find(type.ToString()).gameObject.SetActive(options.GetMarker(type));
            }
        }
    }
}
