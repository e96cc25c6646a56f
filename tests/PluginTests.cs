/*
 * Each test writes the config file, then runs the plug-in's private Awake and OnDestroy by
 * reflection, with console output captured for log checks. Raise adds 1 ten times, so an uncapped
 * skill ends at 10 and a capped skill ends at its cap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;
using static Skills;

namespace SkillCapper.Tests;

// One class: the plug-in's state is static.
public class PluginTests : IDisposable
{
	private readonly StringWriter log = new();
	private SkillCapperPlugin plugin;

	public PluginTests() => Console.SetOut(log);

	/// <summary>
	/// OnDestroy runs after every test, so the next Load starts from an unloaded plug-in.
	/// </summary>
	public void Dispose() => Call("OnDestroy");

	private void Load(string cfg = "")
	{
		// The file is written before the plug-in is built, so Bind reads these values. The file
		// name must be the plug-in's GUID plus .cfg, the path the stub's ConfigFile uses.
		File.WriteAllText("example.SkillCapper.cfg", cfg);
		plugin = new();
		Call("Awake");
	}

	private void Call(string method) => typeof(SkillCapperPlugin).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);

	private static float Raise(SkillType type)
	{
		var skill = new Skill { m_info = new() { m_skill = type } };
		for (var i = 0; i < 10; i++)
			skill.Raise(1);
		return skill.m_level;
	}

	[Fact]
	public void Load_CapsEachSkillOrOtherSkillsUntilUnloaded()
	{
		Load("Block = 5\nOtherSkills = 3\n");
		// Lock Configuration is missing from the file, so it is appended with True, and then Axe
		// is appended with 100 as the first cap.
		Assert.Contains("Lock Configuration = True\nAxe = 100\n", File.ReadAllText("example.SkillCapper.cfg"));
		Assert.Equal(5, Raise(SkillType.Blocking));
		// Farming has no cap property of its own, so it gets the OtherSkills cap of 3.
		Assert.Equal(3, Raise(SkillType.Farming));
		Assert.Equal(10, Raise(SkillType.Run));
		Call("OnDestroy");
		Assert.Equal(10, Raise(SkillType.Blocking));
	}

	[Theory]
	[InlineData("True", 5)]
	[InlineData("False", 7)]
	public void Connect_AdmitsSameVersionAndSyncsCapsWhileLocked(string locked, float block)
	{
		Load($"Lock Configuration = {locked}\nBlock = 5\n");
		ZNet server = new() { m_isServer = true }, client = new();
		var (serverEnd, clientEnd) = ZRpc.Pair();
		server.OnNewConnection(new ZNetPeer(serverEnd));
		client.OnNewConnection(new ZNetPeer(clientEnd));
		// This runs after the server built its package at connect time. The 5 in that package
		// replaces this 7 only while the lock is on.
		plugin.Config.Bind("Caps", "Block", 0f).Value = 7;
		for (var i = 0; i < 3; i++)
		{
			server.Update();
			client.Update();
		}
		Assert.Equal(ZNet.ConnectionStatus.Connected, client.m_connectionStatus);
		Assert.Equal(block, Raise(SkillType.Blocking));
		Assert.Equal(locked == "True", log.ToString().Contains("Received configuration update."));
	}

	[Fact]
	public void Connect_TurnsAwayOtherVersionAndNoVersion()
	{
		Load();
		var server = new ZNet { m_isServer = true };
		var (serverEnd, clientEnd) = ZRpc.Pair();
		server.OnNewConnection(new ZNetPeer(serverEnd));
		var got = new List<object>();
		clientEnd.Register<int>("Error", (_, status) => got.Add((ZNet.ConnectionStatus)status));
		clientEnd.Register<ZPackage>("PeerInfo", (_, _) => got.Add("PeerInfo"));
		var pkg = new ZPackage();
		pkg.Write("0.0.0.0");
		// The first call uses an RPC name built from the plug-in's version but carries 0.0.0.0.
		// The plain PeerInfo after it stands for a client that sends no version. Both must draw
		// ErrorVersion, and no PeerInfo reply may come back.
		clientEnd.Invoke($"PP_RPC_PeerInfo, {typeof(SkillCapperPlugin).Assembly.GetName().Version}", pkg);
		clientEnd.Invoke("PeerInfo", new ZPackage());
		server.Update();
		clientEnd.Update();
		Assert.Equal([ZNet.ConnectionStatus.ErrorVersion, ZNet.ConnectionStatus.ErrorVersion], got);
	}

	[Fact]
	public void ZNetAwake_WarnsOnlyOffTheServer()
	{
		Load();
		new ZNet { m_isServer = true }.Awake();
		Assert.Empty(log.ToString());
		new ZNet().Awake();
		Assert.Contains("[Warning:Skill Capper] This mod must be installed", log.ToString());
	}
}
