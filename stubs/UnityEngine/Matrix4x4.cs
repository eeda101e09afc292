// Stand-in for Unity's Matrix4x4 (translation, rotation, scale only).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public Vector3 translation;
        public Quaternion rotation;
        public Vector3 scale;

        public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { translation = pos, rotation = q, scale = s };
        }

        public Vector3 MultiplyPoint3x4(Vector3 point)
        {
            return translation + rotation * Vector3.Scale(scale, point);
        }
    }
}
