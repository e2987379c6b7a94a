// Replacement for the Util.DeserializeScores helper of Facebook's samples: not its code. It reads
// the "data" list of a Graph answer with System.Text.Json, as lists and dictionaries.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class Util
{
    public static List<object> DeserializeScores(string response)
    {
        using (JsonDocument answer = JsonDocument.Parse(response))
            return (List<object>)Read(answer.RootElement.GetProperty("data"));
    }

    static object Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
            case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.TryGetInt64(out long whole) ? whole : (object)e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
