/*
 * Builds a list of world-space points, each with a normal and colour, from the meshes of the
 * source objects inside an axis-aligned bounds box, then thins it. CalculatePoints reseeds Random
 * and sends each source's MeshFilter to the generator that scatterType selects. It then filters in
 * a fixed order: inside colliders, clear of masked colliders, clear of tagged objects, minimum
 * spacing, and a count cap. allCount, delClose and delExtra record the sizes along the way, and
 * Replicator reads the finished points list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ScatterSystem
{
    public class PointCloud : MonoBehaviour
    {
        public enum ScatterType
        {
            Vertices,
            Tris,
            Array,
            Surface
        }
        public enum GizmosDrawing
        {
            None,
            Selected,
            Always
        }
        public int randomSeed = 0;
        public int allCount = 0;
        public int delClose = 0;
        public int delExtra = 0;
        public bool recalculated = false;
        public int tagsNum = 0;
        public Color gizmoColor = new Color(1, 0.98f, 0.6f, 1);
        public GizmosDrawing showGizmos = GizmosDrawing.Selected;
        public List<GameObject> sources = new List<GameObject>();
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one * 200);
        public List<Collider> colliders = new List<Collider>();
        public List<Point> points = new List<Point>();
        public ScatterType scatterType = ScatterType.Surface;
        /// <summary>
        /// Layers checked by AvoidColliders; the default 0 selects no layers, so that filter
        /// removes nothing.
        /// </summary>
        public LayerMask collidersMask = 0;
        public float avoidingRadius = 1;
        /// <summary>
        /// Comma-separated tags are matched exactly, with no trimming, so "A, B" looks for " B"; an
        /// empty string turns AvoidTags off.
        /// </summary>
        public string avoidTags = string.Empty;
        public float avoidTagsRadius = 1;
        public float averageSpacing = 10;
        public float minSpace = 5;
        public int maxReplicas = 10000;
        public float offsetRandom = 5;


        private void OnDrawGizmosSelected()
        {
            if (showGizmos == GizmosDrawing.Selected)
            {
                DrawGizmos();
            }
        }
        private void OnDrawGizmos()
        {
            if (showGizmos == GizmosDrawing.Always)
            {
                DrawGizmos();
            }
        }
        public void DrawGizmos()
        {
            // A half-unit quad in local XZ plus a unit line up; the TRS matrix turns local up onto
            // the point's normal, so each marker lies on the surface.
            var plane = new Vector3[4]
            {
                new Vector3(0.25f, 0, 0.25f),
                new Vector3(0.25f, 0, -0.25f),
                new Vector3(-0.25f, 0, -0.25f),
                new Vector3(-0.25f, 0, 0.25f)
            };

            foreach (Point p in points)
            {
                Gizmos.color = gizmoColor;
                Gizmos.matrix = Matrix4x4.TRS(p.position, Quaternion.FromToRotation(Vector3.up, p.normal), Vector3.one);
                Gizmos.DrawLine(Vector3.zero, Vector3.up);
                Gizmos.DrawLine(plane[0], plane[1]);
                Gizmos.DrawLine(plane[1], plane[2]);
                Gizmos.DrawLine(plane[2], plane[3]);
                Gizmos.DrawLine(plane[3], plane[0]);
            }
            Gizmos.matrix = Matrix4x4.identity;
            Gizmos.color = new Color(1, 0, 0, 0.3f);
            Gizmos.DrawWireCube(bounds.center, bounds.size);
        }
        public void CalculatePoints()
        {
            // Reseeding before any generator runs makes random scatters repeat for the same seed,
            // settings and source order.
            points.Clear();
            UnityEngine.Random.InitState(randomSeed);
            delClose = 0;
            delExtra = 0;
            recalculated = true;

            if (sources.Count < 1) return;
            foreach (GameObject source in sources)
            {
                MeshFilter mf;
                mf = source.GetComponent<MeshFilter>();
                if (mf != null)
                {
                    switch (scatterType)
                    {
                        case ScatterType.Vertices:
                            VertexScatter(mf.sharedMesh, mf.transform);
                            break;
                        case ScatterType.Tris:
                            PolyScatter(mf.sharedMesh, mf.transform);
                            break;
                        case ScatterType.Array:
                            ArrayScatter(ref mf, offsetRandom);
                            break;
                        case ScatterType.Surface:
                            SurfaceScatter(mf.sharedMesh, mf.transform);
                            break;

                    }
                }
            }

            // allCount is taken before every filter, so delClose counts removals by all four
            // filters, not only spacing: 1000 generated, then 50 outside colliders, 30 near tags
            // and 20 too close leave 900 and give delClose 100.
            allCount = points.Count;
            if (colliders.Count > 0) RemovePointsOutside();
            AvoidColliders();
            AvoidTags(avoidTags);
            RemoveClosePoints();
            delClose = allCount - points.Count;
            RemoveExtraPoints();
        }
        /// <summary>
        /// Comparisons are strict, so a point lying exactly on a face of the box counts as outside.
        /// </summary>
        bool InBounds(Vector3 point)
        {
            bool inside = false;
            inside = point.x < bounds.max.x && point.x > bounds.min.x;
            inside &= point.y < bounds.max.y && point.y > bounds.min.y;
            inside &= point.z < bounds.max.z && point.z > bounds.min.z;
            return inside;
        }
        /// <summary>
        /// For each collider, casts a ray from the point toward its bounds centre, limited to that
        /// distance; a miss counts as inside and returns true at once. Non-convex MeshColliders are
        /// skipped, so if every collider is one, each point is removed.
        /// </summary>
        bool InColliders(Vector3 point)
        {
            RaycastHit hit;
            foreach (Collider c in colliders)
            {
                if (c is MeshCollider)
                {
                    MeshCollider mc = (MeshCollider)c;
                    if (!mc.convex) continue;
                }
                Vector3 dir = c.bounds.center - point;
                Ray r = new Ray(point, dir);
                if (c.Raycast(r, out hit, dir.magnitude) == false) return true;
            }
            return false;
        }
        /// <summary>
        /// One point per vertex inside bounds. Normals are indexed alongside vertices, so the mesh
        /// needs one per vertex. Colours are copied only when there is exactly one per vertex.
        /// </summary>
        void VertexScatter(Mesh mesh, Transform tr)
        {
            List<Vector3> vrt = mesh.vertices.ToList();
            List<Vector3> nrm = mesh.normals.ToList();
            List<Color> clr = mesh.colors.ToList();
            for (int i = 0; i < vrt.Count; i++)
            {

                Point p = new Point();
                p.position = tr.TransformPoint(vrt[i]);


                if (InBounds(p.position))
                {
                    p.normal = tr.TransformDirection(nrm[i]);
                    if (clr.Count == vrt.Count) p.color = (clr[i]);
                    points.Add(p);
                }
            }
        }
        /// <summary>
        /// One point per triangle at its centroid, with normal and colour averaged the same way:
        /// local corners (0,0,0), (3,0,0) and (0,0,3) give (1,0,1) before the transform.
        /// </summary>
        void PolyScatter(Mesh mesh, Transform tr)
        {
            List<int> tris = mesh.triangles.ToList();
            List<Vector3> vrt = mesh.vertices.ToList();
            List<Vector3> nrm = mesh.normals.ToList();
            List<Color> clr = mesh.colors.ToList();
            int v0, v1, v2;

            for (int i = 0; i < tris.Count; i += 3)
            {
                Point p = new Point();
                v0 = tris[i];
                v1 = tris[i + 1];
                v2 = tris[i + 2];
                p.position = tr.TransformPoint((vrt[v0] + vrt[v1] + vrt[v2]) / 3.0f);


                if (InBounds(p.position))
                {
                    p.normal = tr.TransformDirection((nrm[v0] + nrm[v1] + nrm[v2]) / 3.0f);
                    if (clr.Count == vrt.Count) p.color = ((clr[v0] + clr[v1] + clr[v2]) / 3.0f);
                    points.Add(p);
                }
            }
        }
        /// <summary>
        /// Copies the source mesh and world pose into a temporary MeshCollider and casts rays
        /// straight down from the top of the bounds on a jittered grid, keeping hits inside the
        /// bounds; the ray length is the box height.
        /// </summary>
        void ArrayScatter(ref MeshFilter mf, float offsetRandom)
        {
            GameObject colliderObject = new GameObject();
            MeshCollider mc = colliderObject.AddComponent<MeshCollider>();
            mc.sharedMesh = mf.sharedMesh;
            mc.transform.SetPositionAndRotation(mf.transform.position, mf.transform.rotation);
            mc.transform.localScale = mf.transform.localScale;

            // With bounds 200 wide and averageSpacing 10, step is 5, giving 40 columns and 40 rows
            // with cells centred at min + 2.5, 7.5 and so on; the int cast drops any partial cell.
            float step = averageSpacing/2;
            
            // Halves only the local copy; the default 5 gives jitter within ±2.5, and the field
            // itself is unchanged.
            offsetRandom /= 2;
            Ray ray = new Ray(Vector3.zero, Vector3.down);
            RaycastHit hit;
            float m,n;
            m = bounds.size.x / step;
            n = bounds.size.z / step;
            for (int x = 0; x < (int)m; x++)
            {

                for (int z = 0; z < (int)n; z++)
                {
                    Vector3 position;
                    position.x = bounds.min.x + step * x + step/2 + UnityEngine.Random.Range(-offsetRandom,offsetRandom);
                    position.z = bounds.min.z + step * z + step / 2 + UnityEngine.Random.Range(-offsetRandom, offsetRandom); ;
                    position.y = bounds.max.y;
                    ray.origin = position;
                    if(mc.Raycast(ray, out hit, bounds.size.y))
                    {
                        Point p = new Point();
                        p.position = hit.point;
                        // Jitter can move a ray past the box edge on X or Z, and such hits are
                        // dropped here.
                        if (!InBounds(p.position)) continue;
                        p.normal = hit.normal;
                        // The hit's barycentric weights blend the three vertex colours of the hit
                        // triangle, whose indices start at triangleIndex * 3 in the triangle
                        // array.
                        Vector3 uv = hit.barycentricCoordinate;
                        int[] vertices = new int[3] { mf.sharedMesh.triangles[hit.triangleIndex * 3], mf.sharedMesh.triangles[hit.triangleIndex * 3 + 1], mf.sharedMesh.triangles[hit.triangleIndex * 3 + 2] };
                        if(mf.sharedMesh.colors.Length == mf.sharedMesh.vertexCount)
                        {
                            p.color = mf.sharedMesh.colors[vertices[0]] * uv.x + mf.sharedMesh.colors[vertices[1]] * uv.y + mf.sharedMesh.colors[vertices[2]] * uv.z;
                        }
                        points.Add(p);
                    }
                }
            }
           DestroyImmediate(colliderObject);
        }
        /// <summary>
        /// Drops each point that has any collider on collidersMask within avoidingRadius; the
        /// backward loop keeps the indices still to visit valid after RemoveAt.
        /// </summary>
        void AvoidColliders()
        {
            for (int i = points.Count-1; i>=0; i--)
            {
                Collider[] hitcollider = Physics.OverlapSphere(points[i].position, avoidingRadius, collidersMask);
                if(hitcollider.Length > 0)
                {
                    points.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Returns the Transforms from FindObjectsOfType whose tag equals any listed name, or null
        /// for null or empty input; break stops a repeated tag from adding the same Transform
        /// twice.
        /// </summary>
        public Transform[] CheckTags(string tags)
        {
            if (tags == null || tags == string.Empty) return null;
            string[] iterator = tags.Split(',');
            Transform[] allObjects = FindObjectsOfType<Transform>();
            List<Transform> result = new List<Transform>();
            foreach(Transform t in allObjects)
            {
                foreach(string s in iterator)
                {
                    if (s == t.tag)
                    {
                        result.Add(t);
                        break;
                    }

                }
            }
            return result.ToArray();
        }
        void AvoidTags(string tags)
        {
            List<Transform> trs = PSYTools.ToList<Transform>(CheckTags(tags));
            if (trs == null) return;
            foreach(Transform t in trs)
            {
                for(int i = points.Count - 1; i>= 0; i--)
                {
                    if(((points[i].position - t.position)).magnitude < avoidTagsRadius)
                    {
                        points.RemoveAt(i);
                    }
                }
            }
        }

        public static bool IsInside(Collider test, Vector3 point) 
        {
            Vector3 center;
            center = test.bounds.center;
            Vector3 dir = center - point;
            Ray r = new Ray(point, dir);
            RaycastHit hit;

            bool outside = test.Raycast(r, out hit, dir.magnitude);

            return !outside;
        }
        /// <summary>
        /// Enumerable.Reverse buffers the list first, so removing from points inside the loop does
        /// not disturb the iteration.
        /// </summary>
        private void RemovePointsOutside()
        {
            foreach (Point p in Enumerable.Reverse(points))
            {
                if (InColliders(p.position)) continue;
                points.Remove(p);
            }
        }
        /// <summary>
        /// For each point a from the end, removes every earlier point closer than minSpace, so the
        /// later point of a close pair survives; a-- follows a as each removal shifts it down. With
        /// minSpace 5 and x = 0, 3, 10, point 10 keeps both, then 3 removes 0, leaving 3 and 10.
        /// </summary>
        private void RemoveClosePoints()
        {
            if (minSpace <= 0) return;
            bool gonnaRemove = false;
            for (int a = points.Count-1; a> 0; a--)
            {
                for(int b = a-1; b>=0; b--)
                {
                    gonnaRemove = (points[a].position - points[b].position).magnitude < minSpace;
                    if (gonnaRemove)
                    {
                        points.RemoveAt(b);
                        a--;
                    }
                }
            }
        }
        /// <summary>
        /// Trims points to maxReplicas. When removals are sparse (a step of 2 or more) they are spread evenly; otherwise
        /// the tail is cut. For example, 300 points with a cap of 100 gives gap 200 and step 1.5,
        /// so the tail is cut from index 100.
        /// </summary>
        private void RemoveExtraPoints()
        {
            int gap = points.Count - maxReplicas;
            // At exactly the cap, gap is 0: step becomes infinity, the spread loop runs zero times
            // and delExtra is 0.
            if (gap < 0) return;
            float step = (float)points.Count / (float)(gap);
            if (step >= 2)
            {
                // 1000 points with a cap of 600 give gap 400 and step 2.5, truncated to 2, so
                // indices 798, 796 down to 0 are removed. Going highest first keeps lower indices
                // valid, and the last 200 points are untouched.
                for (int i = gap - 1; i >= 0; i--) points.RemoveAt(i * (int)step);
            }
            else
            {
                points.RemoveRange(maxReplicas, gap);
            }
            delExtra = gap;
        }


        /// <summary>
        /// Keeps triangles with any world-space corner inside bounds, then places random points on
        /// each in mesh space, with the count set by its area against squareArea, and transforms
        /// them to world space.
        /// </summary>
        public void SurfaceScatter(Mesh mesh, Transform tr)
        {
            List<int> tris = mesh.triangles.ToList();
            List<Vector3> vrt = mesh.vertices.ToList();
            List<Vector3> nrm = mesh.normals.ToList();
            List<Color> clr = mesh.colors.ToList();

            #region =============== SurfaceScatter variables ===============
            Vector3[] vertices = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero };
            Vector3[] normals = new Vector3[] { Vector3.up, Vector3.up, Vector3.up };
            Color[] colors = new Color[] { new Color(1, 1, 1, 1), new Color(1, 1, 1, 1), new Color(1, 1, 1, 1) };

            Point p;
            bool inBounds = false;
            float area = 0;
            // Area of a circle of diameter averageSpacing, π/4·d²; spacing 10 gives about 78.5.
            float squareArea = (float)(Math.PI / 4) * (averageSpacing) * (averageSpacing);
            int replics = 0;
            List<int> goodTris = new List<int>();
            #endregion
            #region === Remove unvisible triangles ===
            for (int i = 0; i < tris.Count; i += 3)
            {
                int v0, v1, v2;
                v0 = tris[i]; v1 = tris[i + 1]; v2 = tris[i + 2];
                vertices[0] = tr.TransformPoint(vrt[v0]); vertices[1] = tr.TransformPoint(vrt[v1]); vertices[2] = tr.TransformPoint(vrt[v2]);

                // One corner inside is enough, so points on a kept triangle can land outside the
                // bounds; nothing here rechecks them.
                inBounds = InBounds(vertices[0]);
                inBounds |= InBounds(vertices[1]);
                inBounds |= InBounds(vertices[2]);

                if (inBounds)
                {
                    goodTris.Add(tris[i]); goodTris.Add(tris[i + 1]); goodTris.Add(tris[i + 2]);
                }
            }
            #endregion
            #region === Surface Scatter ====
            for (int i = 0; i < goodTris.Count; i += 3)
            {
                int v0, v1, v2;
                v0 = goodTris[i]; v1 = goodTris[i + 1]; v2 = goodTris[i + 2];
                // Corners are in local space, so the area below ignores the transform's scale and
                // a scaled source gets the same count.
                vertices[0] = (vrt[v0]); vertices[1] = (vrt[v1]); vertices[2] = (vrt[v2]);
                normals[0] = nrm[v0]; normals[1] = nrm[v1]; normals[2] = nrm[v2];
                if (clr != null && clr.Count == vrt.Count)
                {
                    colors[0] = (clr[v0]); colors[1] = (clr[v1]); colors[2] = (clr[v2]);
                }
                area = (Vector3.Cross(vertices[0] - vertices[1], vertices[0] - vertices[2])).magnitude * 0.5f;
                replics = 0;
                // Below a tenth of squareArea a triangle gets no points, up to one squareArea it
                // gets one, and above that the truncated ratio; with 78.5, areas 5, 40 and 200
                // give 0, 1 and 2.
                if (area > squareArea * 0.1f)
                {
                    replics = (int)(area / squareArea);
                    if (replics == 0) replics++;
                }

                for (int repl = 0; repl < replics; repl++)
                {
                    // Lerping along edge 0-1 by ranX, then toward corner 2 by ranZ, keeps the
                    // point inside the triangle but crowds it toward corner 2; colour and normal
                    // reuse the same weights so they match the position.
                    float ranX = UnityEngine.Random.value;
                    float ranZ = UnityEngine.Random.value;
                    p = new Point();
                    p.position = Vector3.Lerp(vertices[0], vertices[1], ranX);
                    p.position = Vector3.Lerp(p.position, vertices[2], ranZ);
                    p.color = Color.Lerp(colors[0], colors[1], ranX);
                    p.color = Color.Lerp(p.color, colors[2], ranZ);
                    p.normal = Vector3.Lerp(normals[0], normals[1], ranX); ;
                    p.normal = Vector3.Lerp(p.normal, normals[2], ranZ);
                    p.position = (tr.TransformPoint(p.position));
                    p.normal = (tr.TransformDirection(p.normal));
                    points.Add(p);
                }
            }
            #endregion
            goodTris.Clear();
            tris.Clear();
            vrt.Clear();
            nrm.Clear();
            clr.Clear();
        }

        public void ClearPoints()
        {
            points.Clear();
        }
    }
}
