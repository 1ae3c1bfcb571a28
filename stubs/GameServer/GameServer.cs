// Stand-in for the game server and its CDN: answers the game's POSTs to /GQ/ from reply files and serves AssetBundles/ files; it computes no game rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using MiniJSON;

/// <summary>
/// Listens on 127.0.0.1. A POST to /GQ/ is decoded as NetworkManager encodes it (zlib, then
/// Cryptography, then JSON {"Msg": message}); the request class is found from MSGHeader.nCmd.
/// The reply is the header {nCmd, bResult:true, nTimeStamp}, then what replies/&lt;request
/// class&gt;.json holds (its "MSGHeader" keys override the header, its "m_Data" is the data, other
/// keys such as "nKind" are copied), with player.json as m_Data.m_PCInfo from the login on,
/// encoded back the way NetworkManager decodes it. A reply file may hold one reply per value of a
/// request field ("ByRequest"), and a time written "now" is sent as the server's clock. Any GET
/// serves the file at that path under AssetBundles/.
/// </summary>
public class GameServer : IDisposable
{
    private readonly HttpListener m_Listener = new HttpListener();
    private readonly string m_Root;
    private readonly Dictionary<long, string> m_RequestNames = new Dictionary<long, string>();
    private readonly Dictionary<long, long> m_ReplyCmds = new Dictionary<long, long>();
    private readonly List<string> m_Received = new List<string>();
    private string m_PlayerFile = "player.json";

    public int Port { get; private set; }

    /// <summary>The request class names received so far, in order.</summary>
    public List<string> Received { get { lock (m_Received) return new List<string>(m_Received); } }

    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 32300;
        using (GameServer server = Start(port, args.Length > 1 ? args[1] : null))
        {
            Console.Error.WriteLine("GameServer: http://127.0.0.1:" + port + "/ (data " + server.m_Root + ")");
            Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }

    /// <summary>
    /// root is the folder holding stubs/GameServer and AssetBundles; by default GAME_DATA, else the
    /// first folder upwards from here that has stubs/GameServer/player.json.
    /// </summary>
    public static GameServer Start(int port, string root = null)
    {
        GameServer server = new GameServer(port, root ?? FindRoot());
        server.m_Listener.Start();
        new Thread(server.Loop) { IsBackground = true, Name = "GameServer" }.Start();
        return server;
    }

    private GameServer(int port, string root)
    {
        Port = port;
        m_Root = root;
        m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        MapRequests();
    }

    public void Dispose()
    {
        try { m_Listener.Stop(); m_Listener.Close(); } catch (ObjectDisposedException) { }
    }

    private static string FindRoot()
    {
        string env = Environment.GetEnvironmentVariable("GAME_DATA");
        if (!string.IsNullOrEmpty(env)) return env;
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "stubs", "GameServer", "player.json"))) return d.FullName;
        return Directory.GetCurrentDirectory();
    }

    /// <summary>
    /// Every request class of the game (MSGCM_X) by its command code, with the code of its reply
    /// class MSGSM_X; a request without one (the ping) is answered in its own form and code. The
    /// classes are only built to read their headers: ResponseProtocol is the client's to call.
    /// </summary>
    private void MapRequests()
    {
        Assembly game = typeof(Protocol).Assembly;
        foreach (Type t in game.GetTypes())
        {
            if (t.IsAbstract || !t.IsSubclassOf(typeof(Protocol)) || !t.Name.StartsWith("MSGCM_"))
                continue;
            long cmd = Command(t);
            if (cmd < 0)
                continue;
            if (m_RequestNames.ContainsKey(cmd))
                throw new InvalidOperationException("command " + cmd + " used by " + m_RequestNames[cmd] + " and " + t.Name);
            m_RequestNames[cmd] = t.Name;
            Type reply = game.GetType("MSGSM_" + t.Name.Substring("MSGCM_".Length));
            long replyCmd = reply != null ? Command(reply) : -1;
            m_ReplyCmds[cmd] = replyCmd >= 0 ? replyCmd : cmd;
        }
    }

    /// <summary>The nCmd of a message class's header, or -1 when it has none.</summary>
    private static long Command(Type t)
    {
        FieldInfo header = t.GetField("MSGHeader");
        if (header == null || t.GetConstructor(Type.EmptyTypes) == null)
            return -1;
        return ((_MSGHeader)header.GetValue(Activator.CreateInstance(t))).nCmd;
    }

    private void Loop()
    {
        while (m_Listener.IsListening)
        {
            HttpListenerContext context;
            try { context = m_Listener.GetContext(); }
            catch (Exception) { return; }
            try { Handle(context); }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e);
                Reply(context, 500, Encoding.UTF8.GetBytes(e.Message));
            }
        }
    }

    private void Handle(HttpListenerContext context)
    {
        string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
        if (context.Request.HttpMethod == "POST" && path == "/GQ/")
        {
            MemoryStream body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            Reply(context, 200, Answer(body.ToArray()));
            return;
        }

        string bundles = Path.GetFullPath(Path.Combine(m_Root, "AssetBundles"));
        string relative = path.TrimStart('/');
        if (relative.StartsWith("AssetBundles/")) relative = relative.Substring("AssetBundles/".Length);
        string file = Path.GetFullPath(Path.Combine(bundles, relative));
        if (context.Request.HttpMethod == "GET" && file.StartsWith(bundles + Path.DirectorySeparatorChar) && File.Exists(file))
            Reply(context, 200, File.ReadAllBytes(file));
        else
            Reply(context, 404, Encoding.UTF8.GetBytes("not found: " + path));
    }

    /// <summary>Decodes one message and builds its encoded reply.</summary>
    private byte[] Answer(byte[] body)
    {
        string text = Cryptography.Decrypt(Encoding.UTF8.GetString(Zlib.Unzip(body)));
        IDictionary msg = (IDictionary)((IDictionary)Json.Deserialize(text))["Msg"];
        IDictionary requestHeader = (IDictionary)msg["MSGHeader"];
        long cmd = Convert.ToInt64(requestHeader["nCmd"]);
        string name;
        if (!m_RequestNames.TryGetValue(cmd, out name))
            throw new InvalidOperationException("unknown command " + cmd);
        lock (m_Received) m_Received.Add(name);

        long now = LAUtils.Epoch1000FromDateTime(DateTime.Now);
        Dictionary<string, object> reply = ReadJson(Path.Combine(m_Root, "stubs", "GameServer", "replies", name + ".json")) ?? new Dictionary<string, object>();
        // A reply that differs by one field of the request: "ByRequest" names the field, and the
        // reply for each of its values is kept under that value.
        if (reply.ContainsKey("ByRequest"))
            reply = reply[Convert.ToString(((IDictionary)msg["m_Data"])[(string)reply["ByRequest"]])] as Dictionary<string, object> ?? new Dictionary<string, object>();
        Dictionary<string, object> header = new Dictionary<string, object> { { "nCmd", m_ReplyCmds[cmd] }, { "bResult", true }, { "nTimeStamp", now } };
        if (reply.ContainsKey("MSGHeader"))
            foreach (DictionaryEntry e in (IDictionary)reply["MSGHeader"]) header[(string)e.Key] = e.Value;
        reply["MSGHeader"] = header;

        Dictionary<string, object> data = reply.ContainsKey("m_Data") ? (Dictionary<string, object>)reply["m_Data"] : new Dictionary<string, object>();
        // The player goes with the login and with every message sent in a session; the version check
        // and server list come before login, when the game has no tables loaded for a player yet.
        bool inSession = name == "MSGCM_Login" || !string.IsNullOrEmpty(requestHeader["szSession0"] as string);
        // A login key with a player file of its own (player_<key>.json) plays that player until the next login.
        if (name == "MSGCM_Login")
        {
            string own = "player_" + ((IDictionary)msg["m_Data"])["szLoginKey"] + ".json";
            m_PlayerFile = File.Exists(Path.Combine(m_Root, "stubs", "GameServer", own)) ? own : "player.json";
        }
        Dictionary<string, object> pcInfo = inSession ? ReadJson(Path.Combine(m_Root, "stubs", "GameServer", m_PlayerFile)) : null;
        if (pcInfo != null)
        {
            // The player's clock is the server's clock now; nothing else in it changes.
            if (pcInfo.ContainsKey("m_Data")) ((Dictionary<string, object>)pcInfo["m_Data"])["NowDate4STP"] = now;
            data["m_PCInfo"] = pcInfo;
        }
        reply["m_Data"] = data;
        Stamp(reply, now);

        Console.Error.WriteLine("GameServer: " + name + (header["bResult"] is bool ok && !ok ? " -> failed" : ""));
        string encoded = "\"" + Cryptography.Encrypt(Json.Serialize(reply)) + "\"";
        return Zlib.Zip(Encoding.UTF8.GetBytes(encoded));
    }

    /// <summary>A time written "now" in a reply or in the player is the server's clock.</summary>
    private static object Stamp(object value, long now)
    {
        if (value as string == "now") return now;
        if (value is IDictionary d) foreach (object k in new ArrayList(d.Keys)) d[k] = Stamp(d[k], now);
        else if (value is IList l) for (int i = 0; i < l.Count; i++) l[i] = Stamp(l[i], now);
        return value;
    }

    private static Dictionary<string, object> ReadJson(string path)
    {
        return File.Exists(path) ? Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object> : null;
    }

    private static void Reply(HttpListenerContext context, int status, byte[] bytes)
    {
        try
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        catch (Exception) { }
    }
}
