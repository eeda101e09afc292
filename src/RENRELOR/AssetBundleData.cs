/*
 * Describes one asset bundle: the inspector-set extension, type, version and path, plus load state
 * filled in at run time.
 */
using System;
using UnityEngine;

namespace RENRELOR
{
    [Serializable]
    public class AssetBundleData
    {
        [SerializeField]
        private string extension = ".prefab";
        [SerializeField]
        private AssetBundleType type;
        [SerializeField]
        private bool loaded;
        [SerializeField]
        private uint version;
        [SerializeField]
        private string path = string.Empty;

        public string Extension { get { return extension; } }
        public AssetBundleType Type { get { return type; } }
        public string Path { get { return path; } }

        private AssetBundle bundle;
        public uint Version { get { return version; } }
        /// <summary>
        /// Size and progress are plain run-time values and are not serialized.
        /// </summary>
        public ulong Bytes { get; set; }
        public float Progress { get; set; }
        public bool Loaded { get { return loaded; } set { loaded = value; } }
        public AssetBundle Bundle
        {
            get
            {
                return bundle;
            }

            set
            {
                bundle = value;

                // Assigning a bundle marks it loaded with full progress; assigning null changes
                // neither, so an earlier loaded flag stays true.
                if (bundle != null)
                {
                    loaded = true;
                    Progress = 1;
                }
            }
        }
    }
}
