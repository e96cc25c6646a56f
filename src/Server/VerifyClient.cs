/*
 * Runs before ZNet.RPC_PeerInfo and, on the server, refuses peers not yet listed as validated.
 */
using HarmonyLib;

namespace SkillCapper.Server
{
    [HarmonyPatch(typeof(ZNet), nameof(ZNet.RPC_PeerInfo))]
    public abstract class VerifyClient
    {
        private static bool Prefix(ZRpc rpc, ZPackage pkg, ref ZNet __instance)
        {
            // Returning true lets the original RPC_PeerInfo run for clients and validated peers.
            if (__instance.IsClient() || RpcHandlers._validatedPeers.Contains(rpc))
            {
                return true;
            }
            LoggerProvider.LogDebugMessage("Disconnecting client as they did not have the mod installed");
            // Reports ErrorVersion to the peer, and returning false skips the original handler.
            rpc.Invoke("Error", (int)ZNet.ConnectionStatus.ErrorVersion);
            return false;
        }
    }
}
