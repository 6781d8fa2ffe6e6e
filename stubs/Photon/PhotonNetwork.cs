// Stand-in for the Photon client (PhotonNetwork, PhotonView and the types the scripts use): one
// local client talking to the in-process PhotonServer. Calls are answered on the next frame,
// by callbacks to every active behaviour that has the method.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public sealed class RPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }
public enum PeerState { Uninitialized, PeerCreated, Connecting, Connected, JoinedLobby, Joining, Joined, Leaving, Disconnected }

public class PhotonPlayer
{
	public readonly int ID;
	public string name;
	public PhotonPlayer(int id, string name) { ID = id; this.name = name; }
}

public class PhotonMessageInfo { }

public class PhotonStream
{
	readonly Queue<object> data = new Queue<object>();
	public bool isWriting { get; private set; }
	public PhotonStream(bool write) { isWriting = write; }
	public void SendNext(object value) { data.Enqueue(value); }
	public object ReceiveNext() { return data.Dequeue(); }
}

/// <summary>The connection settings, read from PhotonServerSettings.txt that ships with the game
/// (lines of Key=Value).</summary>
public class ServerSettings
{
	public string AppID, ServerAddress;

	internal static ServerSettings Load()
	{
		var settings = new ServerSettings();
		string path = Path.Combine(AppContext.BaseDirectory, "PhotonServerSettings.txt");
		if (!File.Exists(path)) return settings;
		foreach (string line in File.ReadAllLines(path))
		{
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
			if (key == "AppID") settings.AppID = value;
			if (key == "ServerAddress") settings.ServerAddress = value;
		}
		return settings;
	}
}

public class PhotonView : MonoBehaviour
{
	public int viewID;
	internal int ownerId;

	public bool isMine { get { return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; } }

	/// <summary>All (and MasterClient on the master) runs the [RPC] method on every behaviour of
	/// this object here; Others reaches no one, as there is no remote client.</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
		if (!here) return;
		foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
		{
			MethodInfo m = mb.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null && m.IsDefined(typeof(RPC), true)) Engine.Call(mb, methodName, parameters, true);
		}
	}
}

public static class PhotonNetwork
{
	static ServerSettings settings;
	static List<Action> queued = new List<Action>();
	static int nextViewID;

	public static bool automaticallySyncScene;
	public static PeerState connectionStateDetailed { get; private set; }
	public static PhotonPlayer player { get; private set; }
	public static Room room { get; private set; }

	public static ServerSettings PhotonServerSettings { get { return settings ?? (settings = ServerSettings.Load()); } }
	public static string playerName { get { return player.name; } set { player.name = value; } }
	public static bool connecting { get { return connectionStateDetailed == PeerState.Connecting; } }
	public static bool connected { get { return connectionStateDetailed >= PeerState.Connected && connectionStateDetailed <= PeerState.Leaving; } }
	public static string ServerAddress { get { return connecting || connected ? PhotonServerSettings.ServerAddress : "<none>"; } }
	public static bool isMasterClient { get { return room != null && room.master == player; } }
	public static bool isNonMasterClientInRoom { get { return room != null && !isMasterClient; } }
	public static int countOfPlayers { get { return PhotonServer.clients; } }
	public static int countOfRooms { get { return PhotonServer.rooms.Count; } }

	static PhotonNetwork() { Reset(); }

	internal static void Reset()
	{
		PhotonServer.Reset();
		settings = null;
		queued = new List<Action>();
		nextViewID = 0;
		automaticallySyncScene = false;
		connectionStateDetailed = PeerState.PeerCreated;
		player = new PhotonPlayer(1, "");
		room = null;
	}

	/// <summary>Runs what the server answered since the last frame.</summary>
	internal static void Dispatch()
	{
		List<Action> now = queued;
		queued = new List<Action>();
		foreach (Action a in now) a();
	}
	static void Answer(Action a) { queued.Add(a); }
	static void Callback(string name) { Answer(() => Engine.Broadcast(name)); }

	public static void ConnectUsingSettings(string gameVersion)
	{
		if (string.IsNullOrEmpty(PhotonServerSettings.AppID)) { Callback("OnFailedToConnectToPhoton"); return; }
		connectionStateDetailed = PeerState.Connecting;
		Answer(() => { PhotonServer.clients++; connectionStateDetailed = PeerState.JoinedLobby; Engine.Broadcast("OnJoinedLobby"); });
	}

	public static RoomInfo[] GetRoomList() { return connected ? PhotonServer.rooms.Where(r => r.visible).ToArray() : new RoomInfo[0]; }

	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
	{
		Answer(() =>
		{
			Room created = PhotonServer.Create(roomName, isVisible, isOpen, maxPlayers);
			if (created == null) { Engine.Broadcast("OnPhotonCreateRoomFailed"); return; }
			Enter(created);
			Engine.Broadcast("OnCreatedRoom");
			Engine.Broadcast("OnJoinedRoom");
		});
	}

	public static void JoinRoom(string roomName) { Join(() => PhotonServer.Find(roomName), "OnPhotonJoinRoomFailed"); }
	public static void JoinRandomRoom() { Join(PhotonServer.FindRandom, "OnPhotonRandomJoinFailed"); }

	static void Join(Func<Room> find, string failed)
	{
		Answer(() =>
		{
			Room found = find();
			if (found == null) { Engine.Broadcast(failed); return; }
			Enter(found);
			if (automaticallySyncScene && found.level != null) Application.LoadLevel(found.level);
			Engine.Broadcast("OnJoinedRoom");
		});
	}

	static void Enter(Room r)
	{
		r.players.Add(player);
		room = r;
		connectionStateDetailed = PeerState.Joined;
	}

	public static void LeaveRoom()
	{
		Answer(() =>
		{
			room?.players.Remove(player);
			room = null;
			connectionStateDetailed = PeerState.JoinedLobby;
			Engine.Broadcast("OnLeftRoom");
		});
	}

	/// <summary>The master records the level on the room, so clients that join later load it.</summary>
	public static void LoadLevel(string levelName)
	{
		if (isMasterClient) room.level = levelName;
		Application.LoadLevel(levelName);
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Instantiate(prefabName, position, rotation, group, null);
	}
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		// The group and the data array are ignored here; Photon's Instantiate passes the data on
		// to the new object's PhotonView as its instantiation data.
		return Build(prefabName, position, rotation, player.ID);
	}
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		return Build(prefabName, position, rotation, 0);
	}
	static GameObject Build(string prefabName, Vector3 position, Quaternion rotation, int owner)
	{
		return Engine.Instantiate(prefabName, position, rotation, built =>
		{
			foreach (PhotonView view in built.OfType<PhotonView>()) { view.ownerId = owner; view.viewID = ++nextViewID; }
		});
	}

	/// <summary>
	/// Destroys only the local object; Photon's Destroy also removes it on the other clients in the
	/// room.
	/// </summary>
	public static void Destroy(GameObject target) { UnityEngine.Object.Destroy(target); }
}
