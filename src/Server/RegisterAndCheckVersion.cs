/*
 * Runs before ZNet handles each new connection, registering a version-named RPC handler on the
 * peer and then immediately sending that peer a package carrying this assembly's version.
 */
using HarmonyLib;

namespace SkillCapper.Server
{
    [HarmonyPatch(typeof(ZNet), nameof(ZNet.OnNewConnection))]
    public abstract class RegisterAndCheckVersion
    {
        private static void Prefix(ZNetPeer peer, ref ZNet __instance)
        {
            LoggerProvider.LogDebugWarningMessage("Registering version RPC handler");
            // The RPC name embeds the assembly version, so the handler is reached only by calls
            // made under exactly the same versioned name.
            peer.m_rpc.Register<ZPackage>($"PP_RPC_PeerInfo, {typeof(EnableOnDedicatedServer).Assembly.GetName().Version.ToString()}", RpcHandlers.RPC_SkillCapper_Version);
            LoggerProvider.LogDebugWarningMessage("Sending version information to peer");
            ZPackage zpackage = new ZPackage();
            Helper.PP_WritePeerInfo(zpackage, typeof(EnableOnDedicatedServer).Assembly.GetName().Version.ToString());
            // Registration comes first so the handler is in place before any reply to this invoke
            // can arrive.
            peer.m_rpc.Invoke($"PP_RPC_PeerInfo, {typeof(EnableOnDedicatedServer).Assembly.GetName().Version.ToString()}", zpackage);
        }
    }
}
