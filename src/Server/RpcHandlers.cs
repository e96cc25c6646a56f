/*
 * On the server only, compares a client's version string with the version of the assembly that
 * holds EnableOnDedicatedServer. A match adds that connection to _validatedPeers; any other value
 * gets an Error RPC carrying ErrorVersion as an int.
 */
using System.Collections.Generic;

namespace SkillCapper.Server
{
    public static class RpcHandlers
    {
        public static readonly List<ZRpc> _validatedPeers = new List<ZRpc>();

        public static void RPC_SkillCapper_Version(ZRpc rpc, ZPackage pkg)
        {
            if (!ZNet.instance.IsServer())
            {
                return;
            }
            if (pkg.ReadString() == typeof(EnableOnDedicatedServer).Assembly.GetName().Version.ToString())
            {
                _validatedPeers.Add(rpc);
                return;
            }
            rpc.Invoke("Error", (int)ZNet.ConnectionStatus.ErrorVersion);
        }
    }
}
