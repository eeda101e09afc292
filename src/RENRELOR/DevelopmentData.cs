using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// The build's settings: whether debug output is on, and the platform that asset bundles are
    /// built for.
    /// </summary>
    public class DevelopmentData : StaticBehaviour, IDevelopmentData
    {
        [SerializeField]
        private bool debugOn;

        public override StaticType StaticType { get { return StaticType.DevelopmentData; } }

        public bool DebugOn { get { return debugOn; } }
        public string Platform { get { return Application.platform.ToString(); } }
    }
}
