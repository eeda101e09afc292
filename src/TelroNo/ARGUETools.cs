using UnityEngine;

namespace TelroNo
{
    public static class ARGUETools
    {
        /// <summary>
        /// The art is not shipped: a named sprite is a blank placeholder, and an empty name finds
        /// nothing.
        /// </summary>
        public static Sprite LoadSprite(string name)
        {
            return string.IsNullOrEmpty(name) ? null : new Sprite { name = name };
        }

        public static Sprite LoadSprite(string folder, string name)
        {
            return LoadSprite(name);
        }
    }
}
