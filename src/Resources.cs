using System.Collections.Generic;

/// <summary>
/// The game's words in English and German; the key itself where the table has no entry.
/// </summary>
public class Resources {
    public static Resources res = new Resources();

    // key: { English, German }
    private readonly Dictionary<string, string[]> words = new Dictionary<string, string[]> {
        { "VELOCITY", new[] { "VELOCITY", "GESCHWINDIGKEIT" } },
        { "START", new[] { "START", "STARTEN" } },
        { "SETTINGS", new[] { "SETTINGS", "EINSTELLUNGEN" } },
        { "HIGHSCORE", new[] { "HIGHSCORE", "BESTWERT" } },
    };

    public string GetWord(string key) {
        string[] word;
        if (!words.TryGetValue(key, out word)) {
            return key;
        }
        return DataStorage.data.isGermanEnabled() ? word[1] : word[0];
    }
}
