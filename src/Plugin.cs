/*
 * The plugin's start: BepInEx creates it, and its Awake applies every Harmony patch in the assembly
 * and adds the update notice and the colour picker.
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
