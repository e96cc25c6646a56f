// Stand-in for the game's own types: two ZRpc ends joined in memory stand for the network.
using System;
using System.Collections.Generic;

/// <summary>
/// Values are queued as boxed objects, so each read must match the written type exactly; the game's
/// ZPackage writes bytes.
/// </summary>
public class ZPackage : Queue<object>
{
	public void Write(object value) => Enqueue(value);

	public string ReadString() => (string)Dequeue();

	public bool ReadBool() => (bool)Dequeue();

	public float ReadSingle() => (float)Dequeue();
}

public class ZRpc
{
	private ZRpc other;
	private readonly Dictionary<string, Action<ZRpc, object>> handlers = new();
	private readonly Queue<(string, object)> queue = new();

	public static (ZRpc, ZRpc) Pair()
	{
		ZRpc a = new(), b = new() { other = a };
		a.other = b;
		return (a, b);
	}

	public void Register<T>(string name, Action<ZRpc, T> handler) => handlers[name] = (rpc, arg) => handler(rpc, (T)arg);

	/// <summary>
	/// Only the first argument is passed on, whereas the game's ZRpc serializes every argument.
	/// </summary>
	public void Invoke(string name, params object[] args) => other.queue.Enqueue((name, args[0]));

	public void Update()
	{
		while (queue.Count > 0)
		{
			var (name, arg) = queue.Dequeue();
			if (handlers.TryGetValue(name, out var handler))
				handler(this, arg);
		}
	}
}

public class ZNetPeer(ZRpc rpc)
{
	public ZRpc m_rpc = rpc;
}

public class ZNet
{
	public enum ConnectionStatus { None, Connected, ErrorVersion }

	public static ZNet instance;
	public bool m_isServer;
	public ConnectionStatus m_connectionStatus;
	private readonly List<ZNetPeer> peers = new();

	public void Awake() => instance = this;

	public bool IsServer() => m_isServer;

	public bool IsClient() => !m_isServer;

	public void OnNewConnection(ZNetPeer peer)
	{
		peers.Add(peer);
		peer.m_rpc.Register<ZPackage>("PeerInfo", RPC_PeerInfo);
		peer.m_rpc.Register<int>("Error", (rpc, status) => m_connectionStatus = (ConnectionStatus)status);
		if (IsClient())
			peer.m_rpc.Invoke("PeerInfo", new ZPackage());
	}

	public void RPC_PeerInfo(ZRpc rpc, ZPackage pkg)
	{
		if (IsServer())
			rpc.Invoke("PeerInfo", new ZPackage());
		else
			m_connectionStatus = ConnectionStatus.Connected;
	}

	public void Update()
	{
		instance = this;
		foreach (var peer in peers)
			peer.m_rpc.Update();
	}
}

public class Skills
{
	public enum SkillType { Swords, Axes, Blocking, Run, Farming }

	public class SkillDef
	{
		public SkillType m_skill;
	}

	public class Skill
	{
		public SkillDef m_info;
		public float m_level;

		public void Raise(float factor) => m_level += factor;
	}
}
