// Stand-in for the Photon server, in process: it keeps the rooms and counts the connected
// clients. A room stays after its last player leaves, so a client can leave and join it again.
using System.Collections.Generic;
using System.Linq;

public class RoomInfo
{
	public string name;
	public int maxPlayers;
	public bool open = true, visible = true;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal string level;
	public int playerCount { get { return players.Count; } }
}

public class Room : RoomInfo
{
	internal PhotonPlayer master { get { return players.FirstOrDefault(); } }
}

internal static class PhotonServer
{
	internal static readonly List<Room> rooms = new List<Room>();
	internal static int clients;

	internal static void Reset() { rooms.Clear(); clients = 0; }

	internal static Room Create(string name, bool visible, bool open, int maxPlayers)
	{
		if (rooms.Any(r => r.name == name)) return null;
		var room = new Room { name = name, visible = visible, open = open, maxPlayers = maxPlayers };
		rooms.Add(room);
		return room;
	}

	internal static Room Find(string name)
	{
		return rooms.FirstOrDefault(r => r.name == name && r.open && (r.maxPlayers == 0 || r.playerCount < r.maxPlayers));
	}

	internal static Room FindRandom() { return rooms.FirstOrDefault(r => r.visible && Find(r.name) == r); }
}
