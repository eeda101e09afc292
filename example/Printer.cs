/*
 * Writes each message a subscriber receives to the console as "description -> message:
 * parameters", with Show turning every parameter into readable text.
 */
using System;
using System.Collections;
using System.Linq;
using RENRELOR;

/// <summary>
/// Prints what a service sends to its subscribers.
/// </summary>
public class Printer : ISubscriber
{
    public Printer(string description)
    {
        Description = description;
    }

    public string Description { get; set; }

    public void Reaction(Message message, params object[] parameters)
    {
        Console.WriteLine("{0} -> {1}: {2}", Description, message, string.Join(", ", parameters.Select(Show)));
    }

    static string Show(object value)
    {
        // Checks run in this order, so a value that is both IUIUnit and IUnitBehaviour prints its
        // Name.
        if (value is IUIUnit) return ((IUIUnit)value).Name;
        if (value is IUnitBehaviour) return ((IUnitBehaviour)value).Data.playerName;
        if (value is IUIEndBattle)
        {
            IUIEndBattle end = (IUIEndBattle)value;
            return string.Format("{0}, place {1}, damage {2}, kills {3}", end.Result, end.Place, end.Damage, end.Kills);
        }
        // Strings are left out here so they print whole, not char by char; nested collections
        // recurse, e.g. {1, {2, 3}} prints [1, [2, 3]].
        if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
        return value == null ? "null" : value.ToString();
    }
}
