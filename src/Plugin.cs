/*
 * The start: BepInEx creates it; Awake applies the Harmony patches and adds the two components.
 */
using BepInEx;
using HarmonyLib;

namespace ZaldaNix
{
    [BepInPlugin(Guid, "CustomColors", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private const string Guid = "ZaldaNix.CustomColors";

        private void Awake()
        {
            new Harmony(Guid).PatchAll();
            gameObject.AddComponent<UpdateNotice>();
            gameObject.AddComponent<ColorPickerUI>();
        }
    }
}
