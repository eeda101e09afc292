/*
 * Static helpers for arrays, enums, colour alpha and PSYParams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRELOR;
using UnityEngine;

public static class PSYTools
{
    public static List<T> ToList<T>(T[] array)
    {
        // A null array gives null, not an empty list.
        return array == null ? null : new List<T>(array);
    }

    public static List<string> EnumToStringList(Type enumType)
    {
        return Enum.GetNames(enumType).ToList();
    }

    public static int EnumSize(Type enumType)
    {
        return Enum.GetValues(enumType).Length;
    }

    public static Color SetAlpha(Color color, float alpha)
    {
        // Color is a struct, so only this local copy changes; callers must use the returned value.
        color.a = alpha;
        return color;
    }

    public static List<T> EnumToObjectList<T>(Type enumType)
    {
        return Enum.GetValues(enumType).Cast<T>().ToList();
    }

    public static PSYParams ToParam(object value)
    {
        return PSYParams.New(value);
    }
}
