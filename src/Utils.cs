using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Formatting, time and layout helpers shared by the UI. Times are seconds; "now" is the server's
/// clock (UTC plus Game.Instance.TimeOffset); dates from the server are UTC ISO strings.
/// </summary>
public static class Utils
{
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private static DateTime ServerNow
    {
        get { return DateTime.UtcNow + Game.Instance.TimeOffset; }
    }

    /// <summary>
    /// 1234567 gives "1,234,567".
    /// </summary>
    public static string FormatNumber(long number)
    {
        return number.ToString("N0", CultureInfo.InvariantCulture);
    }

    public static string FormatNumber(ulong number)
    {
        return number.ToString("N0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Below 1000 the plain number; above, one truncated decimal and K, M or B: 1560 gives "1.5K".
    /// </summary>
    public static string FormatNumberKilo(long number)
    {
        long abs = Math.Abs(number);
        if (abs < 1000)
            return number.ToString(CultureInfo.InvariantCulture);
        string[] units = { "K", "M", "B" };
        int unit = abs >= 1000000000 ? 2 : abs >= 1000000 ? 1 : 0;
        double scaled = Math.Truncate(number / Math.Pow(1000, unit + 1) * 10) / 10;
        return scaled.ToString("0.#", CultureInfo.InvariantCulture) + units[unit];
    }

    public static string FormatNumberKilo(ulong number)
    {
        return FormatNumberKilo((long)Math.Min(number, long.MaxValue));
    }

    public static string FormatNumberDecimal(float number, int decimals)
    {
        return number.ToString("N" + decimals, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "01:02:03"; from a day on "1d 01:02:03". Negative times show as zero.
    /// </summary>
    public static string FormatTime(float seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, (long)seconds));
        string clock = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
        return t.Days > 0 ? t.Days + "d " + clock : clock;
    }

    /// <summary>
    /// The non-zero units only: 93784 gives "1d 2h 3m 4s", 3600 gives "1h".
    /// </summary>
    public static string FormatTimeFriendly(this float seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, (long)seconds));
        StringBuilder result = new StringBuilder();
        if (t.Days > 0)
            result.Append(t.Days).Append("d ");
        if (t.Hours > 0)
            result.Append(t.Hours).Append("h ");
        if (t.Minutes > 0)
            result.Append(t.Minutes).Append("m ");
        if (t.Seconds > 0 || result.Length == 0)
            result.Append(t.Seconds).Append("s");
        return result.ToString().TrimEnd();
    }

    /// <summary>
    /// The largest whole unit only, for small badges: 28800 gives "8h".
    /// </summary>
    public static string FormatTimeIndicator(int seconds)
    {
        if (seconds >= 86400)
            return seconds / 86400 + "d";
        if (seconds >= 3600)
            return seconds / 3600 + "h";
        if (seconds >= 60)
            return seconds / 60 + "m";
        return Math.Max(0, seconds) + "s";
    }

    public static string FormatTimeToLocalFromString(string timestamp)
    {
        DateTime? date = GetDateValue(timestamp);
        return date.HasValue ? date.Value.ToLocalTime().ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture) : timestamp;
    }

    public static string FormatTimeToUniversalFromString(this string timestamp)
    {
        DateTime? date = GetDateValue(timestamp);
        return date.HasValue ? date.Value.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture) : timestamp;
    }

    /// <summary>
    /// A server date ("2020-01-31T08:00:00.000Z") as UTC; null when the value is missing or no date.
    /// </summary>
    public static DateTime? GetDateValue(object value)
    {
        DateTime date;
        if (DateTime.TryParse(ConvertJson.ToString(value), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
            return date;
        return null;
    }

    public static DateTime FromUnixTime(int seconds)
    {
        return UnixEpoch.AddSeconds(seconds);
    }

    /// <summary>
    /// Seconds from now until a unix time in seconds, never below zero.
    /// </summary>
    public static int GetRemainingTime(int finishAt)
    {
        return (int)Math.Max(0, finishAt - (ServerNow - UnixEpoch).TotalSeconds);
    }

    /// <summary>
    /// Seconds from now until a UTC date, never below zero.
    /// </summary>
    public static float GetTimeLeft(DateTime date)
    {
        return (float)Math.Max(0, (date - ServerNow).TotalSeconds);
    }

    /// <summary>
    /// The first descendant of parent with that name (depth first), or null.
    /// </summary>
    public static Transform GetTransform(string name, Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
                return child;
            Transform found = GetTransform(name, child);
            if (found != null)
                return found;
        }
        return null;
    }

    public static void ClearChildren(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
            NGUITools.Destroy(parent.GetChild(i).gameObject);
    }

    public static int CountActiveChild(Transform parent)
    {
        int count = 0;
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).gameObject.activeSelf)
                count++;
        }
        return count;
    }

    /// <summary>
    /// Anchors the widget's left and right edges to target, with pixel offsets.
    /// </summary>
    public static void StretchWidget(UIWidget widget, Transform target, int leftOffset = 0, int rightOffset = 0)
    {
        widget.leftAnchor.target = target;
        widget.leftAnchor.absolute = leftOffset;
        widget.rightAnchor.target = target;
        widget.rightAnchor.absolute = rightOffset;
        widget.ResetAndUpdateAnchors();
    }

    /// <summary>
    /// Orders children by their names read as numbers (ids or seconds left), smallest first.
    /// </summary>
    public static int SortById(Transform a, Transform b)
    {
        double idA, idB;
        if (double.TryParse(a.name, NumberStyles.Float, CultureInfo.InvariantCulture, out idA) && double.TryParse(b.name, NumberStyles.Float, CultureInfo.InvariantCulture, out idB))
            return idA.CompareTo(idB);
        return string.Compare(a.name, b.name, StringComparison.Ordinal);
    }

    public static int SortByIdReversed(Transform a, Transform b)
    {
        return SortById(b, a);
    }

    /// <summary>
    /// Color as NGUI's "RRGGBB" text.
    /// </summary>
    public static string ColorToHex(Color color)
    {
        return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
    }

    private static int ToByte(float channel)
    {
        return (int)Math.Round(Math.Min(1f, Math.Max(0f, channel)) * 255f);
    }

    /// <summary>
    /// "RRGGBB" or "RRGGBBAA" to a Color.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        float[] c = { 1f, 1f, 1f, 1f };
        for (int i = 0; i < 4 && i * 2 + 2 <= hex.Length; i++)
            c[i] = int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
        return new Color(c[0], c[1], c[2], c[3]);
    }

    public static bool IsAlphaNumberic(string text)
    {
        foreach (char c in text)
        {
            if (!char.IsLetterOrDigit(c))
                return false;
        }
        return true;
    }

    public static bool IsEmailValid(string email)
    {
        return !string.IsNullOrEmpty(email) && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    public static string UppercaseFirst(this string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        return char.ToUpperInvariant(text[0]) + text.Substring(1);
    }

    /// <summary>
    /// "foodProduction" gives "food Production", or "Food Production" with upperFirst.
    /// </summary>
    public static string FormatCamelCaseStrings(string text, bool upperFirst)
    {
        string spaced = Regex.Replace(text, "(?<=[a-z0-9])([A-Z])", " $1");
        return upperFirst ? UppercaseFirst(spaced) : spaced;
    }

    public static void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    public static string GenerateUniqueCode()
    {
        return Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// Gravatar's key: the MD5 of the trimmed, lower-case address, as lower-case hex.
    /// </summary>
    public static string HashEmailForGravatar(string email)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes((email ?? "").Trim().ToLowerInvariant()));
            StringBuilder result = new StringBuilder();
            foreach (byte b in hash)
                result.Append(b.ToString("x2"));
            return result.ToString();
        }
    }
}
