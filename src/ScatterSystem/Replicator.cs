/*
 * Turns PointCloud points into Replica records and then into prefab instances under placingTo.
 * SourcesModified rebuilds the records from selfClouds, then clouds. DefinePrototypes gives each
 * record a weighted prototype and its bounds, and VisibilityBlend hides some by colour and slope.
 * PlacingClones instantiates the visible ones, then Randomize sets offsets, rotation and scale,
 * and UpdateClones applies them. Fresh records have prototype index -1, so DefinePrototypes has to
 * run before PlacingClones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ScatterSystem
{
    /// <summary>
    /// Randomize adds to each base value a Random.Range between the matching min and max
    /// components; the defaults give a yaw anywhere in ±180 degrees and unit scale.
    /// </summary>
    [Serializable]
    public class RandomParams
    {
        public Vector3 offset;
        public Vector3 minPos;
        public Vector3 maxPos;
        public Vector3 rotation;
        public Vector3 minRotation;
        public Vector3 maxRotation;
        public bool uniformScale;
        public Vector3 scale;
        public Vector3 minScale;
        public Vector3 maxScale;

        public RandomParams()
        {
            offset = minPos = maxPos = Vector3.zero;
            rotation = Vector3.zero;
            minRotation = new Vector3(0, -180, 0);
            maxRotation = new Vector3(0, 180, 0);
            uniformScale = false;
            scale = Vector3.one;
            minScale = maxScale = Vector3.one;
        }
    }
    [Serializable]
    public class Prototype
    {
        public GameObject prefab;
        /// <summary>
        /// Relative to the sum of all weights in DefinePrototypes.
        /// </summary>
        public int weight;
        public RandomParams rndParams;

        public Prototype()
        {
            weight = 100;
        }

        public Prototype(GameObject obj)
        {
            prefab = obj;
            weight = 100;
        }
    }

    public class Replicator : MonoBehaviour
    {
        public enum GizmosDrawing
        {
            None,
            Selected,
            Always
        }
       
        public int randomSeed = 0;
        public Transform placingTo;
        /// <summary>
        /// Count of replicas that VisibilityBlend left invisible.
        /// </summary>
        public int hidden = 0;
        public Color gizmoColor = new Color(0.8f, 0.6f, 1, 1);
        public GizmosDrawing showGizmos = GizmosDrawing.Selected;
        public List<PointCloud> clouds = new List<PointCloud>();
        public List<PointCloud> selfClouds = new List<PointCloud>();
        public List<Prototype> prototypes = new List<Prototype>();
        public RandomParams rndParams;

        public List<Replica> replicas = new List<Replica>();
        public Color vcBlend = Color.white;
        /// <summary>
        /// Minimum dot of the normal with up in VisibilityBlend; 0.2 allows surfaces up to about 78
        /// degrees from level.
        /// </summary>
        public float slope = 0.2f;
        public bool blendNormal = true;
        public Vector3 vector = Vector3.up;
        /// <summary>
        /// 0 turns local up toward vector, 1 toward the replica normal; Lerp clamps values outside
        /// 0 to 1.
        /// </summary>
        public float normalBlend = 1;
        public bool needUpdate = false;

        private void OnDrawGizmosSelected()
        {
            if (showGizmos == GizmosDrawing.Selected) DrawGizmos();
        }
        private void OnDrawGizmos()
        {
            if (showGizmos == GizmosDrawing.Always) DrawGizmos();
        }
        public void DrawGizmos()
        {
            foreach (Replica r in replicas)
            {
                if(r.visibility)
                {
                    Gizmos.color = gizmoColor;
                    // Uses the same pose UpdateClones gives a clone, so the box shows the prefab's
                    // mesh bounds where it will stand.
                    Gizmos.matrix = Matrix4x4.TRS(r.position + r.posOffset, r.rotationPost, r.scale);
                    Gizmos.DrawLine(new Vector3(r.bound.min.x, r.bound.max.y, 0), new Vector3(0, r.bound.max.y, r.bound.max.z));
                    Gizmos.DrawLine(new Vector3(r.bound.max.x, r.bound.max.y, 0), new Vector3(0, r.bound.max.y, r.bound.max.z));
                    Gizmos.DrawLine(new Vector3(0, r.bound.max.y, r.bound.min.z), new Vector3(0, r.bound.max.y, r.bound.max.z));
                    Gizmos.DrawWireCube(r.bound.center, r.bound.size);
                }
            }
        }

        /// <summary>
        /// selfClouds come first, so their replicas come before those of clouds, both in the list
        /// and in Randomize's draw order.
        /// </summary>
        public void SourcesModified()
        {
            replicas.Clear();
            foreach (PointCloud c in selfClouds)
            {
                PointToReplicas(c);
            }
            foreach (PointCloud c in clouds)
            {
                PointToReplicas(c);
            }
        }
        /// <summary>
        /// Only position, colour and normal come from the point; every other field keeps the
        /// Replica defaults.
        /// </summary>
        public void PointToReplicas(PointCloud cloud)
        {
            foreach (Point p in cloud.points)
            {
                Replica r = new Replica();
                r.position = p.position;
                r.color = p.color;
                r.normal = p.normal;
                r.rotation = Quaternion.identity;
                replicas.Add(r);
            }
        }
        /// <summary>
        /// Destroys every child of placingTo, including ones not made here.
        /// </summary>
        public void DeleteClones()
        {
            foreach (Replica r in replicas) r.clone = null;
            DeleteChildren(placingTo);
        }
        private void DeleteChildren(Transform parent)
        {
            if (parent == null || parent.childCount < 1) return;
            // Goes backwards because destroying a child shifts later indices.
            for (int i = parent.childCount - 1; i >= 0; i--)
                DestroyImmediate(parent.GetChild(i).gameObject);
        }
        /// <summary>
        /// Replicas without a clone, such as hidden ones, are skipped; the position adds posOffset
        /// to the point.
        /// </summary>
        public void UpdateClones()
        {
            foreach (Replica replica in replicas)
            {
                if (replica.clone == null) continue;
                replica.clone.transform.position = (replica.position + replica.posOffset);
                replica.clone.transform.rotation = replica.rotationPost;
                replica.clone.transform.localScale = replica.scale;
            }
        }
        public void Randomize()
        {
            // Reseeding on each call makes offsets repeat for the same seed. Values are drawn per
            // replica in list order, so changing the list changes the values of those after the
            // change.
            UnityEngine.Random.InitState(randomSeed);

            foreach (Replica r in replicas)
            {
                r.posOffset = rndParams.offset + new Vector3(UnityEngine.Random.Range(rndParams.minPos.x, rndParams.maxPos.x),
                                                            UnityEngine.Random.Range(rndParams.minPos.y, rndParams.maxPos.y),
                                                            UnityEngine.Random.Range(rndParams.minPos.z, rndParams.maxPos.z));
                r.rotOffset = rndParams.rotation + new Vector3(UnityEngine.Random.Range(rndParams.minRotation.x, rndParams.maxRotation.x),
                                                               UnityEngine.Random.Range(rndParams.minRotation.y, rndParams.maxRotation.y),
                                                               UnityEngine.Random.Range(rndParams.minRotation.z, rndParams.maxRotation.z));
                r.rotationPost = r.rotation;
                if (blendNormal)
                {

                    // With vector up, normal (1,0,0) and normalBlend 0.5, target is (0.5,0.5,0), a
                    // 45 degree tilt.
                    Vector3 target = Vector3.Lerp(vector, r.normal, normalBlend);
                    r.rotationPost = Quaternion.FromToRotation(Vector3.up, target) * r.rotationPost;
                }

                // Multiplied on the right, so the random rotation happens in the tilted frame: the
                // default yaw spins around the blended up axis.
                r.rotationPost *= Quaternion.Euler(r.rotOffset);

                // Uniform scale uses only the X components of scale and its range.
                if (rndParams.uniformScale)
                {
                    r.scale.x = rndParams.scale.x * UnityEngine.Random.Range(rndParams.minScale.x, rndParams.maxScale.x);
                    r.scale.y = r.scale.x;
                    r.scale.z = r.scale.x;
                }
                else
                {
                    r.scale.x = rndParams.scale.x * UnityEngine.Random.Range(rndParams.minScale.x, rndParams.maxScale.x);
                    r.scale.y = rndParams.scale.y * UnityEngine.Random.Range(rndParams.minScale.y, rndParams.maxScale.y);
                    r.scale.z = rndParams.scale.z * UnityEngine.Random.Range(rndParams.minScale.z, rndParams.maxScale.z);
                }
            }
        }
        /// <summary>
        /// Weighted pick. With weights 100 and 300, a roll in [0,400) below 100 picks the first
        /// prototype. If all weights total 0, Range returns 0 and the last prototype is taken.
        /// This method does not reseed the generator.
        /// </summary>
        public void DefinePrototypes()
        {
            if (prototypes == null || prototypes.Count < 1) return;
            int maxWeights = 0;
            foreach (Prototype p in prototypes)
            {
                maxWeights += p.weight;
            }
            for (int i = 0; i < replicas.Count; i++)
            {
                Replica r = replicas[i];
                int weight = UnityEngine.Random.Range(0, maxWeights);
                int curWeight = 0;
                int index = 0;
                foreach (Prototype p in prototypes)
                {
                    curWeight += p.weight;
                    if (curWeight > weight) break;
                    index++;
                }

                r.numPrototype = Mathf.Min(index, prototypes.Count - 1);
                // These bounds are what DrawGizmos draws for the replica.
                r.bound = ToolsHelper.GetBoundHierarhy(prototypes[r.numPrototype].prefab);
            }
        }
        /// <summary>
        /// Clears old clones, places each visible replica's prefab under placingTo, then reapplies
        /// randomisation and poses the clones.
        /// </summary>
        public void PlacingClones()
        {
            // Runs even with no placingTo, clearing every replica's clone reference.
            DeleteClones();

            if (placingTo == null)
            {
                return;
            }

            for (int i = 0; i < replicas.Count; i++)
            {
                Replica r = replicas[i];
                if (!r.visibility) continue;
                // An index past the list, or a prototype with no prefab, gives no clone.
                if (r.numPrototype >= prototypes.Count || prototypes[r.numPrototype].prefab == null)
                    continue;
                r.clone = Instantiate(prototypes[r.numPrototype].prefab, placingTo);
            }
            // Runs after instantiation so UpdateClones has clones to pose; the reseed inside keeps
            // repeated placements identical.
            Randomize();
            UpdateClones();
        }
        /// <summary>
        /// A replica is visible when any colour channel reaches the matching vcBlend channel and
        /// the normal's dot with up is at least slope; with the default white threshold, a colour
        /// of (1, 0.5, 0.5, 0.2) passes on red alone.
        /// </summary>
        public void VisibilityBlend()
        {
            hidden = 0;
            foreach (Replica r in replicas)
            {
                r.visibility = false;
                r.visibility |= r.color.r >= vcBlend.r;
                r.visibility |= r.color.g >= vcBlend.g;
                r.visibility |= r.color.b >= vcBlend.b;
                r.visibility |= r.color.a >= vcBlend.a;
                r.visibility &= Vector3.Dot(r.normal, Vector3.up) >= slope;
                if (!r.visibility) hidden++;
            }
        }


    }
}
