public static class Program
{
    public static void Main()
    {
        EditorTools.Run();
        Battle.Run();
        Menus.Run();
        Bank.Run();
    }
}
