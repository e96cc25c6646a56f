// Stand-in for HarmonyX's extension, which Lib.Harmony lacks: only what the plug-in calls.
namespace HarmonyLib;

public static class HarmonyExtensions
{
	public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
}
