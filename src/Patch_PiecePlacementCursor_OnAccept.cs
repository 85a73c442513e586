/*
 * Lets the colour picker's eyedropper claim a placement-cursor accept before the game acts on it.
 */
using HarmonyLib;
using TT;

namespace ZaldaNix
{
    [HarmonyPatch(typeof(PiecePlacementCursor), "OnAccept")]
    internal static class Patch_PiecePlacementCursor_OnAccept
    {
        private static bool Prefix(PiecePlacementCursor __instance)
        {
            var ui = ColorPickerUI.Instance;
            if (ui == null) return true;

            // Returning false skips the game's OnAccept, so a claimed click places nothing.
            return !ui.HandleEyedropperWorldAccept(__instance);
        }
    }
}
