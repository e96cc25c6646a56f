/*
 * Acts out one server and one client in memory: the plug-in's private Awake is called by
 * reflection, two ZNet objects share a paired ZRpc, three update rounds run, and the client's
 * connection status is printed.
 */
#:project ../src/SkillCapper.csproj
#:property PublishAot=false
// Plays the mod loader's part.
using System.Reflection;
using SkillCapper;

var plugin = new SkillCapperPlugin();
typeof(SkillCapperPlugin).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(plugin, null);
ZNet server = new() { m_isServer = true }, client = new();
server.Awake();
client.Awake();
var (serverEnd, clientEnd) = ZRpc.Pair();
server.OnNewConnection(new ZNetPeer(serverEnd));
client.OnNewConnection(new ZNetPeer(clientEnd));
for (var i = 0; i < 3; i++)
{
	server.Update();
	client.Update();
}
Console.WriteLine($"Client: {client.m_connectionStatus}");
// Each argument must name a SkillType member, or Enum.Parse throws.
foreach (var name in args)
{
	var skill = new Skills.Skill { m_info = new() { m_skill = Enum.Parse<Skills.SkillType>(name) } };
	for (var i = 0; i < 10; i++)
		skill.Raise(1);
	Console.WriteLine($"{name}: {skill.m_level}");
}
