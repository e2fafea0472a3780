/*
 * Static shortcuts that pass key lookups and existence checks to the localization manager's
 * instance.
 */
namespace VerticalSys.Localization
{
    public static class Localization
    {
        public static string Get(string key)
        {
            return LocalizationManager.Instance.get(key);
        }

        public static bool Exists(string key)
        {
            return LocalizationManager.Instance.exists(key);
        }
    }
}
