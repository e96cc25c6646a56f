/*
 * Runs before ZNet.Awake and only logs a debug warning when the starting instance is not the
 * server; Awake itself always proceeds.
 */
using HarmonyLib;

namespace SkillCapper.Server
{
    [HarmonyPatch(typeof(ZNet), nameof(ZNet.Awake))]
    public abstract class EnableOnDedicatedServer
    {
        private static void Prefix(ref ZNet __instance)
        {
            if (!__instance.IsServer())
            {
                LoggerProvider.LogDebugWarningMessage("This mod must be installed on the client and server!");
            }
        }
    }
}
