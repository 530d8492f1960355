/*
 * Encodes the app version string as an integer with two decimal digits per part, so that versions
 * compare as plain numbers.
 */
using UnityEngine;

public class GlobalSetting
{
    public static int versionNumber = StringToVersionNumber(Application.version);

    /// <summary>
    /// Reads up to three dot-separated parts: "1.2.3" gives ((1*100)+2)*100+3 = 10203, and "1.2"
    /// gives 10200. Parts after the third are ignored, null or empty gives 0, and a non-numeric
    /// part makes int.Parse throw.
    /// </summary>
    public static int StringToVersionNumber(string version)
    {
        if (string.IsNullOrEmpty(version))
            return 0;

        int result = 0;
        string[] numbers = version.Split('.');
        for (int i = 0; i < 3; i++)
        {
            result *= 100;
            if (i < numbers.Length)
                result += int.Parse(numbers[i]);
        }
        return result;
    }

    public static void LoadConfigData()
    {
        versionNumber = StringToVersionNumber(Application.version);
    }
}
