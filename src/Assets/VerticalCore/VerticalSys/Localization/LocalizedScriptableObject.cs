/*
 * An asset whose localized string is looked up with the asset's own name as the key.
 */
using UnityEngine;

namespace VerticalSys.Localization
{
    [CreateAssetMenu(menuName = "VerticalSys/LocalizedScriptableObject")]
    public class LocalizedScriptableObject : ScriptableObject
    {
        public virtual string getLocalizedString()
        {
            return Localization.Get(name);
        }
    }
}
