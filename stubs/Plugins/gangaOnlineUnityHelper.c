/* Stand-in for the YiJie channel SDK's native helper library (libgangaOnlineUnityHelper), which
 * MoudleYJSDK reaches by DllImport. Each call the module makes is handed, with the object and
 * listener names the SDK answers on, to the host the engine stand-in registers
 * (ChannelNative.YiJie), as the SDK's UnitySendMessage answers would reach the game.
 * Built by src/CardGame.csproj with the system's C compiler. */

typedef void (*host_call)(const char *call, const char *gameObject, const char *listener, const char *data);

static host_call host;

void ganga_set_host(host_call call)
{
    host = call;
}

static void forward(const char *call, const char *gameObject, const char *listener, const char *data)
{
    if (host)
    {
        host(call, gameObject ? gameObject : "", listener ? listener : "", data ? data : "");
    }
}

void onCreate_listener(void *context, const char *gameObject, const char *listener)
{
    forward("onCreate_listener", gameObject, listener, "");
}

void setLoginListener(void *context, const char *gameObject, const char *listener)
{
    forward("setLoginListener", gameObject, listener, "");
}

void login(void *context, const char *customParams)
{
    forward("login", "", "", customParams);
}

void logout(void *context, const char *customParams)
{
    forward("logout", "", "", customParams);
}

void exit(void *context, const char *gameObject, const char *listener)
{
    forward("exit", gameObject, listener, "");
}

void pay(void *context, const char *gameObject, int unitPrice, const char *unitName, int count, const char *callBackInfo, const char *callBackUrl, const char *payResultListener)
{
    forward("pay", gameObject, payResultListener, unitName);
}

void setRoleData(void *context, const char *roleId, const char *roleName, const char *roleLevel, const char *zoneId, const char *zoneName)
{
    forward("setRoleData", "", "", roleName);
}

void setData(void *context, const char *key, const char *value)
{
    forward("setData", "", key, value);
}
