using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game from the start with a player's typed lines; the schedule request meets a closed
/// port on this machine unless a test serves it.
/// </summary>
public abstract class Play
{
	protected static readonly string[] ToVehicles = { "tap MenuMonster OnTapToPlay", "tap MenuMonster OnLevelSelection 1" };

	protected Play()
	{
		Proxy(FreePort());
		MenuMonster.countSBig = 0;
	}

	protected static void Boot(params string[] lines)
	{
		Host.Boot();
		Lines(lines);
	}

	protected static void Lines(params string[] lines)
	{
		foreach (string line in lines)
			Host.Command(line);
	}

	protected static GameObject Find(string name)
	{
		return Host.Find(name);
	}

	protected static int Count(string line)
	{
		return Engine.log.Count(l => l == line);
	}

	protected static void Proxy(int port)
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	protected static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
