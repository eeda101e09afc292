/*
 * Shortcuts that reach StaticContainer through a StaticType, plus helpers for parameter arrays and
 * rich-text strings. AddSubscriber and RemoveSubscriber go through whatever Instance returns for
 * the type.
 */
using System.Text;

namespace RENRELOR
{
    public static class ExtensionMethods
    {
        public static IStatic Instance(this StaticType type)
        {
            return StaticContainer.Get(type);
        }

        public static T Instance<T>(this StaticType type) where T : class
        {
            return StaticContainer.Get<T>(type);
        }

        public static void AddSubscriber(this StaticType type, ISubscriber subscriber)
        {
            type.Instance().AddSubscriber(subscriber);
        }

        public static void RemoveSubscriber(this StaticType type, ISubscriber subscriber)
        {
            type.Instance().RemoveSubscriber(subscriber);
        }

        /// <summary>
        /// The n-th parameter that is a T, counting only the T ones; default(T) when there is none.
        /// </summary>
        public static T Get<T>(this object[] parameters, int n)
        {
            if (parameters == null) return default(T);
            foreach (object parameter in parameters)
            {
                // Nulls and other types are skipped and never count; with {1, "a", 2}, Get<int>(1)
                // returns 2 and Get<string>(0) returns "a". A negative n never matches and gives
                // default(T).
                if (!(parameter is T)) continue;
                if (n-- == 0) return (T)parameter;
            }
            return default(T);
        }

        /// <summary>
        /// "size:24;color:red" wraps the text in rich-text tags: &lt;size=24&gt;&lt;color=red&gt;text&lt;/color&gt;&lt;/size&gt;.
        /// </summary>
        public static string FormatString(this string text, string format)
        {
            StringBuilder open = new StringBuilder();
            StringBuilder close = new StringBuilder();
            // Entries split on ';' and then on ':'; one without exactly one colon, such as "b" or
            // "a:b:c", is skipped, so an empty format returns the text unchanged.
            foreach (string tag in format.Split(';'))
            {
                string[] pair = tag.Split(':');
                if (pair.Length != 2) continue;
                open.Append("<" + pair[0] + "=" + pair[1] + ">");
                // Closing tags are prepended so they nest in reverse: "a:1;b:2" gives
                // <a=1><b=2>text</b></a>.
                close.Insert(0, "</" + pair[0] + ">");
            }
            return open + text + close;
        }

        public static bool IsNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }
    }
}
