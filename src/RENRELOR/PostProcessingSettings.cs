// Stand-in for the renderer's post-processing settings: it keeps its state; nothing is rendered.
using System;

namespace RENRELOR
{
    [Serializable]
    public class PostProcessingSettings
    {
        public bool Enabled { get; private set; }
        public int MapId { get; private set; }
        public bool Dof { get; private set; }
        public float Distance { get; private set; }

        public void Enable(bool value) { Enabled = value; }
        public void Set(int mapId) { MapId = mapId; }
        public void SetDof(bool state) { Dof = state; }
        public void SetDistance(float distance) { Distance = distance; }
    }
}
