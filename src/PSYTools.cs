using System.Collections.Generic;

public static class PSYTools
{
    public static List<T> ToList<T>(T[] array)
    {
        return array == null ? null : new List<T>(array);
    }
}
