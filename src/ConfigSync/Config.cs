/*
 * Binds a lock entry and float entries in the Caps section of the plug-in's config file.
 * AddLockingConfigEntry must run first, because both kinds of entry bind on the file it stores. On
 * every new connection both ends register Receive, and only the server sends a package holding the
 * lock flag followed by each synced value.
 */
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine.Events;

namespace SkillCapper.ConfigSync;

// Sends the server's lock and synced values to each client, which takes them while the lock is on.
public class Config
{
	private const string RpcName = "SkillCapper ConfigSync";

	public static Config Instance { get; } = new();

	public UnityEvent OnConfigReceived { get; } = new();

	private ConfigFile file = null!;
	private ConfigEntry<bool> locked = null!;
	private readonly Dictionary<string, ConfigEntry<float>> synced = new();

	public void AddLockingConfigEntry(BaseUnityPlugin plugin, bool locked)
	{
		file = plugin.Config;
		this.locked = file.Bind("General", "Lock Configuration", locked);
	}

	public ConfigEntry<float> BindSynced(string key, float value) => synced[key] = file.Bind("Caps", key, value);

	private void Receive(ZRpc rpc, ZPackage pkg)
	{
		if (!pkg.ReadBool())
			return;
		// Values are read back in the enumeration order of synced, so both ends need the same
		// keys, bound in the same order in which the sender wrote them.
		foreach (var entry in synced.Values)
			entry.Value = pkg.ReadSingle();
		OnConfigReceived.Invoke();
	}

	[HarmonyPatch(typeof(ZNet), nameof(ZNet.OnNewConnection))]
	private static class SendOnConnect
	{
		private static void Prefix(ZNetPeer peer, ZNet __instance)
		{
			peer.m_rpc.Register<ZPackage>(RpcName, Instance.Receive);
			if (!__instance.IsServer())
				return;
			var pkg = new ZPackage();
			pkg.Write(Instance.locked.Value);
			foreach (var entry in Instance.synced.Values)
				pkg.Write(entry.Value);
			peer.m_rpc.Invoke(RpcName, pkg);
		}
	}
}
