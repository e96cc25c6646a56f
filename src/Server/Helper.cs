/*
 * Appends the given version string to an outgoing peer-info package.
 */
namespace SkillCapper.Server
{
    public static class Helper
    {
        public static void PP_WritePeerInfo(ZPackage pkg, string version)
        {
            pkg.Write(version);
        }
    }
}
