/// <summary>
/// Calls Run on six classes in a fixed order, from Launch to AssetBundles.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Launch.Run();
        EditorTools.Run();
        Battle.Run();
        Menus.Run();
        Bank.Run();
        AssetBundles.Run();
    }
}
