// Stand-in for the shared part of the Prime31 plug-ins (Utils, P31Error, MonoBehaviourGUI); no device services here.
using System.Collections;
using System.Text;
using UnityEngine;

namespace Prime31
{
    public static class Utils
    {
        /// <summary>Logs an object one line long, dictionaries and lists spelled out.</summary>
        public static void logObject(object obj)
        {
            StringBuilder sb = new StringBuilder();
            Append(sb, obj);
            Debug.Log(sb.ToString());
        }

        static void Append(StringBuilder sb, object obj)
        {
            if (obj is IDictionary dict)
            {
                sb.Append('{');
                string sep = "";
                foreach (DictionaryEntry e in dict)
                {
                    sb.Append(sep).Append(e.Key).Append(": ");
                    Append(sb, e.Value);
                    sep = ", ";
                }
                sb.Append('}');
            }
            else if (obj is IList list)
            {
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(", ");
                    Append(sb, list[i]);
                }
                sb.Append(']');
            }
            else
            {
                sb.Append(obj == null ? "null" : obj.ToString());
            }
        }
    }

    /// <summary>An error a Prime31 service reports; the stand-ins never fail, so nothing makes one.</summary>
    public class P31Error
    {
        public string message;

        public override string ToString()
        {
            return message;
        }
    }

    /// <summary>Base of Prime31's demo GUI behaviours; draws nothing here.</summary>
    public class MonoBehaviourGUI : MonoBehaviour
    {
    }
}
