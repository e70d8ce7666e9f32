// Stand-in for the YiJie channel plugin's managed classes that src does not hold (SFOnlineUser,
// SFJSONObject). The module's DllImports reach the native helper stand-in, gangaOnlineUnityHelper.c.
using System.Collections.Generic;
using System.Text.Json;

public class SFOnlineUser
{
    public string roleId;
    public string roleName;
    public string roleLevel;
    public string zoneId;
    public string zoneName;
    public string balance;
    public string vip;
    public string partyName;
    public string roleCTime;
    public string roleLevelMTime;

    public SFOnlineUser() { }

    public SFOnlineUser(long id, string channelId, string channelUserId, string userName, string token, string productCode) { }
}

public class SFJSONObject
{
    readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

    public SFJSONObject() { }

    public SFJSONObject(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json)) Fill(doc.RootElement);
    }

    SFJSONObject(JsonElement e) { Fill(e); }

    void Fill(JsonElement e)
    {
        foreach (JsonProperty p in e.EnumerateObject())
        {
            JsonElement v = p.Value;
            mValues[p.Name] = v.ValueKind == JsonValueKind.Object ? new SFJSONObject(v)
                : v.ValueKind == JsonValueKind.String ? v.GetString() : (object)v.GetRawText();
        }
    }

    public void put(string key, object value) { mValues[key] = value; }

    public object get(string key)
    {
        object v;
        return mValues.TryGetValue(key, out v) ? v : null;
    }

    Dictionary<string, object> Plain()
    {
        var plain = new Dictionary<string, object>();
        foreach (KeyValuePair<string, object> kv in mValues)
            plain[kv.Key] = kv.Value is SFJSONObject ? ((SFJSONObject)kv.Value).Plain() : kv.Value;
        return plain;
    }

    public string toString() { return JsonSerializer.Serialize(Plain()); }
}
