/*
 * Shows the colour picker after the inventory book's screens switch on in Play mode, and hides it
 * whenever the book closes.
 */
using HarmonyLib;
using TT;

namespace ZaldaNix
{
    [HarmonyPatch(typeof(InventoryBook), "TurnOffScreens")]
    internal static class Patch_InventoryBook_TurnOffScreens
    {
        private static void Postfix(bool ShowBook)
        {
            var ui = ColorPickerUI.Instance;
            if (ui == null) return;

            // An opened book in any other game mode leaves the picker unchanged.
            if (ShowBook && GameSettings.GetInstance().GameMode == GameState.GameMode.Play)
            {
                ui.OnBookShown();
            }
            else if (!ShowBook)
            {
                ui.OnBookHidden();
            }
        }
    }
}
