/*
 * Forwards debug and warning text to the plug-in's shared SCLogger.
 */
namespace SkillCapper;

public static class LoggerProvider
{
	public static void LogDebugMessage(string message) => SkillCapperPlugin.SCLogger.LogDebug(message);

	public static void LogDebugWarningMessage(string message) => SkillCapperPlugin.SCLogger.LogWarning(message);
}
