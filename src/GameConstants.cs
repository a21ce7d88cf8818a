using System.Collections.Generic;

public static class GameConstants
{
    /// <summary>
    /// Google Analytics custom dimension index for each event parameter key.
    /// </summary>
    public static readonly Dictionary<string, int> GA_DIMENSION_TABLE = new Dictionary<string, int>
    {
        { "str1", 1 },
        { "str2", 2 },
        { "str3", 3 },
        { "str4", 4 }
    };
}
