using UnityEngine;

/// <summary>
/// Developer log channels. Each call writes one console line tagged with its channel name.
/// </summary>
public class Log
{
    public static void Wsy(object msg) { Write("Wsy", msg); }

    public static void Print(object msg) { Write("Print", msg); }

    public static void Fenmetro(object msg) { Write("Fenmetro", msg); }

    public static void Selsavia(object msg) { Write("Selsavia", msg); }

    /// <summary>
    /// The second argument is appended after the message, separated by a space when not empty.
    /// </summary>
    public static void Cly(object msg, string extra)
    {
        Write("Cly", string.IsNullOrEmpty(extra) ? msg : msg + " " + extra);
    }

    static void Write(string channel, object msg)
    {
        // Line breaks are flattened so one call stays one console line.
        string text = msg == null ? "null" : msg.ToString().Replace("\r", " ").Replace("\n", " ");
        Debug.Log("[" + channel + "] " + text);
    }
}
