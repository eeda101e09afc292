namespace RENRELOR
{
    public enum AssetBundleType
    {
    }
}
