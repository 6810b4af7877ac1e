// Stand-in for the vendor's web services: user registration, the ES services (login, messages,
// client version, font activation) and WeChat QR sign-in. It serves the DrateRex managers on
// http://127.0.0.1:PORT/ (PORT is the first argument), keeps its state in memory and reads its
// messages and the latest client version from data.json. Errors are "2:" replies, as the real
// services give them. The WeChat part is a plain stand-in: a ticket is bound to a new user at once.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

const string AppKey = "YOUR_APP_KEY", Appid = "YOUR_APPID";
const string WeChatAppId = "YOUR_APP_ID", WeChatAppSecret = "YOUR_APP_SECRET";

var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
var messages = data["messages"].AsArray();
var users = new List<JsonObject>();
var tokens = new Dictionary<string, JsonObject>();
var activeFonts = new Dictionary<JsonObject, HashSet<string>>();
var messageLog = new List<int>();
var tickets = new Dictionary<string, JsonObject>();
// The ES services name each call by its path (the paths of DrateRex's ResourcesES) and sign it
// with the method name.
var esMethods = new Dictionary<string, string>
{
    ["/api/es/auth/userLogin"] = "EsUserLogin",
    ["/api/es/message/list"] = "EsMessageList",
    ["/api/es/messageLog/add"] = "AddEsMessageLog",
    ["/api/es/clientVersion/latest"] = "LatestClientVersion",
    ["/api/es/fontActivate/add"] = "AddEsFontActivate",
    ["/api/es/fontActivate/remove"] = "RemoveEsFontActivate",
};

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{args[0]}/");
listener.Start();
Console.WriteLine($"stub server listening on http://127.0.0.1:{args[0]}/");
while (true)
{
    var context = listener.GetContext();
    var request = context.Request;
    var path = request.Url.AbsolutePath;
    string reply;
    try
    {
        reply = Reply(request, path);
    }
    catch (Exception exception)
    {
        reply = "2:" + exception.Message;
    }
    if (reply == null)
    {
        context.Response.StatusCode = 404;
        reply = "";
    }
    var bytes = Encoding.UTF8.GetBytes(reply);
    context.Response.ContentType = "text/plain; charset=utf-8";
    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    context.Response.Close();
}

string Reply(HttpListenerRequest request, string path)
{
    var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
    var sender = JsonNode.Parse(form["sender"] ?? "{}").AsObject();
    if (path == "/api/UserRegister")
    {
        return form["appKey"] == AppKey ? Register(form["methodName"], sender) : "2:appKey无效";
    }
    if (path == "/api/WeChatOfficialAccounts")
    {
        return WeChatSigned(request.Headers, form["actionName"]) ? WeChat(form["actionName"], sender, request.Url.Authority) : "2:签名无效";
    }
    if (esMethods.TryGetValue(path, out var method))
    {
        return EsSigned(request.Headers, method) ? Es(method, sender) : "2:签名无效";
    }
    return null;
}

string Text(JsonObject item, string name) => (string)item[name] ?? "";

int Number(JsonObject item, string name, int otherwise) => item[name] == null ? otherwise : (int)item[name];

string Md5(string text) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));

JsonObject Find(string name, string value) => value == "" ? null : users.FirstOrDefault(u => Text(u, name) == value);

JsonObject Public(JsonObject user) => new() { ["Guid"] = Text(user, "Guid"), ["Phone"] = Text(user, "Phone"), ["Email"] = Text(user, "Email") };

string Register(string methodName, JsonObject item)
{
    var key = methodName.Contains("Phone") ? "Phone" : "Email";
    var user = Find(key, Text(item, key));
    switch (methodName)
    {
        case "RegisterPhoneUser":
        case "RegisterEmailUser":
            if (Text(item, key) == "" || Text(item, "Password") == "") return "2:请输入" + key + "和密码";
            if (user != null) return "2:" + key + "已注册";
            user = new JsonObject { ["Guid"] = Guid.NewGuid().ToString(), [key] = Text(item, key), ["Password"] = Text(item, "Password") };
            users.Add(user);
            return Public(user).ToJsonString();
        case "ResetPhonePwd":
        case "ResetEmailPwd":
            if (user == null) return "2:用户不存在";
            if (Text(item, "Code") == "" || Text(item, "Password") == "") return "2:请输入验证码和新密码";
            user["Password"] = Text(item, "Password");
            return Public(user).ToJsonString();
        case "ResendRegisterEmail":
        case "ResendResetPwdEmail":
            return user == null ? "2:用户不存在" : Public(user).ToJsonString();
        default:
            return "2:未知方法" + methodName;
    }
}

bool EsSigned(System.Collections.Specialized.NameValueCollection headers, string method)
{
    return headers["Appid"] == Appid
           && headers["Sign"] == Md5(AppKey + "appid=" + Appid + "&method=" + method + "&timestamp=" + headers["Timestamp"] + AppKey);
}

string Es(string method, JsonObject item)
{
    tokens.TryGetValue(Text(item, "Token"), out var tokenUser);
    switch (method)
    {
        case "EsUserLogin":
            var user = users.FirstOrDefault(u => (Text(u, "Phone") == Text(item, "UserName") || Text(u, "Email") == Text(item, "UserName"))
                                                 && Text(item, "UserName") != "" && Text(u, "Password") == Text(item, "Password"));
            if (user == null) return "2:用户名或密码错误";
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = user;
            return new JsonObject { ["UserName"] = Text(item, "UserName"), ["Token"] = token }.ToJsonString();
        case "EsMessageList":
            int pageNum = Number(item, "pageNum", 1), pageSize = Number(item, "pageSize", 10);
            var page = new JsonArray(messages.Skip((pageNum - 1) * pageSize).Take(pageSize).Select(m => m.DeepClone()).ToArray());
            return new JsonObject
            {
                ["pageNum"] = pageNum, ["pageSize"] = pageSize, ["totalCount"] = messages.Count,
                ["pageCount"] = (messages.Count + pageSize - 1) / pageSize, ["EsMessageItems"] = page
            }.ToJsonString();
        case "AddEsMessageLog":
            var messageId = Number(item, "MessageId", 0);
            if (messages.All(m => (int)m["id"] != messageId)) return "2:消息不存在";
            messageLog.Add(messageId);
            return new JsonObject { ["id"] = messageLog.Count, ["MessageId"] = messageId }.ToJsonString();
        case "LatestClientVersion":
            return data["latestVersion"].ToJsonString();
        default:
            // Font activation: each logged-in user keeps a set of active fonts.
            if (tokenUser == null) return "2:请先登录";
            if (Text(item, "FontName") == "") return "2:请选择字体";
            if (!activeFonts.TryGetValue(tokenUser, out var fonts)) activeFonts[tokenUser] = fonts = new HashSet<string>();
            var changed = method == "AddEsFontActivate" ? fonts.Add(Text(item, "FontName")) : fonts.Remove(Text(item, "FontName"));
            if (!changed) return method == "AddEsFontActivate" ? "2:字体已激活" : "2:字体未激活";
            return new JsonObject { ["FontName"] = Text(item, "FontName"), ["totalCount"] = fonts.Count }.ToJsonString();
    }
}

bool WeChatSigned(System.Collections.Specialized.NameValueCollection headers, string actionName)
{
    var pairs = new List<string>
    {
        "norriNia-Appid=" + headers["norriNia-Appid"],
        "norriNia-Action=" + actionName,
        "norriNia-Timestamp=" + headers["norriNia-Timestamp"]
    };
    pairs.Sort(StringComparer.Ordinal);
    return headers["norriNia-Appid"] == WeChatAppId
           && headers["norriNia-Signature"] == Md5(WeChatAppSecret + string.Join("&", pairs) + WeChatAppSecret);
}

string WeChat(string actionName, JsonObject item, string authority)
{
    switch (actionName)
    {
        case "SignInQrCode":
            var ticket = Guid.NewGuid().ToString("N");
            tickets[ticket] = new JsonObject { ["Guid"] = Guid.NewGuid().ToString(), ["Token"] = Guid.NewGuid().ToString("N") };
            return new JsonObject { ["Ticket"] = ticket, ["QrCodeUrl"] = $"http://{authority}/qrcode/{ticket}" }.ToJsonString();
        case "UserInfo":
        case "UserInfoTestAsync":
            return tickets.TryGetValue(Text(item, "Ticket"), out var user) ? user.ToJsonString() : "2:票据无效";
        default:
            return "2:未知方法" + actionName;
    }
}
