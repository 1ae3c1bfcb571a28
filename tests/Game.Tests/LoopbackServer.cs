using System.Net;
using System.Net.Sockets;

/// <summary>
/// The game server stand-in on a free loopback port, with GAME_SERVER pointing the game's
/// addresses at it.
/// </summary>
public static class LoopbackServer
{
    public static GameServer Start()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        System.Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
        return GameServer.Start(port);
    }
}
