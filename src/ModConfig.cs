/*
 * The constructor reflects over this type's public properties and binds one synced entry for each,
 * so adding a property adds a setting. Each getter passes its own name to Cap through
 * CallerMemberName and reads the entry's current value, which a received sync may have replaced.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BepInEx.Configuration;
using SkillCapper.ConfigSync;

namespace SkillCapper;

// Each cap is a synced setting keyed by its property's name; 100 means no cap.
public class ModConfig
{
	private readonly Dictionary<string, ConfigEntry<float>> caps = new();

	public ModConfig(Config config)
	{
		foreach (var property in GetType().GetProperties())
			caps[property.Name] = config.BindSynced(property.Name, 100);
	}

	/// <summary>
	/// If the calling member's name was never bound, the dictionary lookup throws
	/// KeyNotFoundException.
	/// </summary>
	private float Cap([CallerMemberName] string name = "") => caps[name].Value;

	public float Axe => Cap();
	public float Block => Cap();
	public float BloodMagic => Cap();
	public float Bow => Cap();
	public float Club => Cap();
	public float Cooking => Cap();
	public float Crossbow => Cap();
	public float Dodge => Cap();
	public float ElementalMagic => Cap();
	public float Fishing => Cap();
	public float Jump => Cap();
	public float Knife => Cap();
	public float NoSkills => Cap();
	public float OtherSkills => Cap();
	public float Picks => Cap();
	public float Polearms => Cap();
	public float Ride => Cap();
	public float Run => Cap();
	public float Sneak => Cap();
	public float Spears => Cap();
	public float Stamina => Cap();
	public float Swim => Cap();
	public float Swords => Cap();
	public float Unarmed => Cap();
	public float Woodcutting => Cap();
}
