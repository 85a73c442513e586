/*
 * Shows the chosen colour, sliders that change it, and an eyedropper for the next cursor accept.
 */
using TT;
using UnityEngine;

namespace ZaldaNix
{
    public class ColorPickerUI : MonoBehaviour
    {
        /// <summary>
        /// Awake sets this, so the last instance created wins.
        /// </summary>
        internal static ColorPickerUI Instance;

        private Color _chosen = Color.white;
        private bool _shown, _eyedropper;
        private Texture2D _swatch;

        private void Awake() => Instance = this;

        internal void OnBookShown() => _shown = true;

        /// <summary>
        /// Hiding also cancels an armed eyedropper, so a later accept is not claimed.
        /// </summary>
        internal void OnBookHidden()
        {
            _shown = false;
            _eyedropper = false;
        }

        /// <summary>
        /// Returns true when it takes the accept, which happens only while shown with the
        /// eyedropper armed; it copies the hovered colour and disarms, so one press of the button
        /// claims one accept.
        /// </summary>
        internal bool HandleEyedropperWorldAccept(PiecePlacementCursor cursor)
        {
            if (!_shown || !_eyedropper) return false;
            _chosen = cursor.HoveredColor;
            _eyedropper = false;
            return true;
        }

        private void OnGUI()
        {
            if (!_shown) return;

            // Built on the first draw and repainted on every one.
            if (_swatch == null) _swatch = UpdateNotice.Solid(_chosen);
            _swatch.SetPixel(0, 0, _chosen);
            _swatch.Apply();
            GUI.DrawTexture(new Rect(20f, 100f, 240f, 30f), _swatch);
            // Each slider writes one channel back into _chosen, and the swatch shows the change on
            // the next draw because it is repainted before the sliders.
            _chosen.r = GUI.HorizontalSlider(new Rect(20f, 140f, 240f, 20f), _chosen.r, 0f, 1f);
            _chosen.g = GUI.HorizontalSlider(new Rect(20f, 165f, 240f, 20f), _chosen.g, 0f, 1f);
            _chosen.b = GUI.HorizontalSlider(new Rect(20f, 190f, 240f, 20f), _chosen.b, 0f, 1f);
            if (GUI.Button(new Rect(20f, 220f, 240f, 30f), "Eyedropper", GUI.skin.button))
                _eyedropper = true;
        }
    }
}
