/*
 * Caps skill growth with a Harmony prefix on Skills.Skill.Raise, which skips the raise once a
 * skill's level reaches its configured limit. Awake registers the logger, adds a locking config
 * entry, builds VC from the shared config, subscribes to config updates and then applies the
 * patches. The prefix reads VC on every raise, so VC must be set before PatchAll runs.
 */
using HarmonyLib;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using SkillCapper.ConfigSync;
using UnityEngine;

namespace SkillCapper;

[BepInPlugin("example.SkillCapper", ModName, version)]
public class SkillCapperPlugin : BaseUnityPlugin
{
	public const string version = "1.0.0";

	public const string ModName = "Skill Capper";

	private Harmony? _harmony;
	public static ManualLogSource SCLogger = new(ModName);

	/// <summary>
	/// Assigned in Awake before the patches exist; the prefix dereferences it on every skill raise.
	/// </summary>
	internal static ModConfig VC = null!;

	private Config config => ConfigSync.Config.Instance;

	private void Awake()
	{
		BepInEx.Logging.Logger.Sources.Add(SCLogger);
		config.AddLockingConfigEntry(this, true);
		// Built after the locking entry is added, so the wrapper sees the entry already
		// registered.
		VC = new(config);
		config.OnConfigReceived.AddListener(ConfigReceived);
		_harmony = new Harmony("example.SkillCapper");
		// PatchAll finds every [HarmonyPatch] class in this assembly, including the nested
		// SkillRaisePatch below.
		_harmony.PatchAll();
	}

	private void OnDestroy()
	{
		// The null check covers the case where Awake stopped before creating the Harmony instance.
		_harmony?.UnpatchSelf();
	}

	/// <summary>
	/// Only logs; VC is not rebuilt when a new configuration arrives.
	/// </summary>
	private static void ConfigReceived()
	{
		SCLogger.LogInfo("Received configuration update.");
	}

	[HarmonyPatch]
	abstract private class SkillRaisePatch
	{
		[HarmonyPrefix]
		[HarmonyPatch(typeof(Skills.Skill), "Raise")]
		private static bool Prefix(ref Skills.Skill __instance)
		{
			// The skill enum's name picks the cap. For example, level 50 with a cap of 50 gives 50
			// < 50, which is false, so the raise is skipped.
			switch (__instance.m_info.m_skill.ToString())
			{
				case "Blocking":
					// Returning false makes Harmony skip the original Raise; true lets it run.
					return ((__instance.m_level) < SkillCapperPlugin.VC.Block);
				case "Axes":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Axe);
				case "Bows":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Bow);
				case "Clubs":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Club);
				case "Crossbows":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Crossbow);
				case "ElementalMagic":
					return ((__instance.m_level) < SkillCapperPlugin.VC.ElementalMagic);
				// "Fighting" and "Unarmed" share the Unarmed cap, just as "PoleArms"/"Polearms"
				// and "Spears"/"Spear" share theirs.
				case "Fighting":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Unarmed);
				case "Jump":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Jump);
				case "Knives":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Knife);
				case "None":
					return ((__instance.m_level) < SkillCapperPlugin.VC.NoSkills);
				case "PoleArms":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Polearms);
				case "Run":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Run);
				case "Sneak":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Sneak);
				case "Spears":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Spears);
				case "Stamina":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Stamina);
				case "Swim":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Swim);
				case "Swords":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Swords);
				case "WoodCutting":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Woodcutting);
				case "Ride":
					return ((__instance.m_level) < SkillCapperPlugin.VC.Ride);
				case "Pickaxes":
					return (__instance.m_level < SkillCapperPlugin.VC.Picks);
				case "Unarmed":
					return (__instance.m_level < SkillCapperPlugin.VC.Unarmed);
				case "Polearms":
					return (__instance.m_level < SkillCapperPlugin.VC.Polearms);
				case "Spear":
					return (__instance.m_level < SkillCapperPlugin.VC.Spears);
				case "BloodMagic":
					return (__instance.m_level < SkillCapperPlugin.VC.BloodMagic);
				case "Fishing":
					return (__instance.m_level < SkillCapperPlugin.VC.Fishing);
				case "Dodge":
					return (__instance.m_level < SkillCapperPlugin.VC.Dodge);
				case "Cooking":
					return (__instance.m_level < SkillCapperPlugin.VC.Cooking);
			}
			// Any skill name not listed above falls back to the OtherSkills cap.
			return (__instance.m_level < SkillCapperPlugin.VC.OtherSkills);
		}
	}
}
