/*
 * Fetches the latest release tag once at startup and, if it is newer than the loaded plugin, draws
 * a dismissible download banner over the main menu. A postfix on the menu home screen's Update
 * stamps the frame number into a shared static. OnGUI draws only while that stamp is recent, so
 * the banner vanishes once that screen stops updating.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;

namespace ZaldaNix
{
    [HarmonyLib.HarmonyPatch(typeof(TT.TabletMainMenuHome), "Update")]
    internal static class Patch_TabletMainMenuHome_Update
    {
        private static void Postfix()
        {
            UpdateNotice.MainMenuFrame = Time.frameCount;
        }
    }

    public class UpdateNotice : MonoBehaviour
    {
        /// <summary>
        /// Starts in the past so the frame check fails before the menu ever updates; at frame 0, 0
        /// - (-10) = 10 &gt; 2.
        /// </summary>
        internal static int MainMenuFrame = -10;

        private const string LatestApi = "https://api.github.com/repos/example-user/ZaldaNix/releases/latest";
        private const string DownloadPage = "https://github.com/example-user/ZaldaNix/releases/latest";

        /// <summary>
        /// Stays null when the check fails or finds nothing newer, which keeps the banner hidden.
        /// </summary>
        private string _newer;
        private bool _dismissed;
        private GUIStyle _text;
        private GUIStyle _button;
        private Texture2D _panel;
        private Texture2D _yellow;
        private Texture2D _grey;

        /// <summary>
        /// Unity runs Start as a coroutine here, so the request waits across frames without
        /// blocking the game.
        /// </summary>
        private IEnumerator Start()
        {
            using (var request = UnityWebRequest.Get(LatestApi))
            {
                request.SetRequestHeader("User-Agent", "ZaldaNix");
                request.timeout = 10;
                yield return request.SendWebRequest();
                // Any answer other than 200 ends the check with no banner.
                if (request.responseCode != 200) yield break;

                // Takes a three-part version from tag_name and drops an optional leading v:
                // "v1.4.2" gives "1.4.2".
                var match = Regex.Match(request.downloadHandler.text, "\"tag_name\"\\s*:\\s*\"v?(\\d+\\.\\d+\\.\\d+)\"");
                if (!match.Success) yield break;

                var latest = new System.Version(match.Groups[1].Value);
                var current = typeof(Plugin).Assembly.GetName().Version;
                if (latest > new System.Version(current.Major, current.Minor, current.Build))
                    _newer = latest.ToString();
            }
        }

        private void OnGUI()
        {
            // A gap of at most 2 frames means the menu home screen updated this frame or just
            // before.
            if (_newer == null || _dismissed || Time.frameCount - MainMenuFrame > 2) return;

            EnsureStyles();

            // Layout is sized for a 1080-pixel height; a 720-pixel screen gives 0.667, raised to
            // 0.75.
            float scale = Mathf.Max(0.75f, Screen.height / 1080f);
            var previous = GUI.matrix;
            GUI.matrix = Matrix4x4.Scale(new Vector3(scale, scale, 1f));

            // Screen.width / scale is the width in scaled units, so this centres the 720-wide bar;
            // 1920 at scale 1 puts x at 600.
            var bar = new Rect((Screen.width / scale - 720f) * 0.5f, 12f, 720f, 64f);
            GUI.DrawTexture(bar, _panel);
            GUI.Label(new Rect(bar.x + 20f, bar.y, 380f, bar.height), "CustomColors " + _newer + " is available", _text);
            if (GUI.Button(new Rect(bar.x + 420f, bar.y + 12f, 160f, 40f), "Download", _button))
                Application.OpenURL(DownloadPage);
            if (GUI.Button(new Rect(bar.x + 592f, bar.y + 12f, 108f, 40f), "Later", _button))
                _dismissed = true;

            var mouse = Event.current.mousePosition;
            if (bar.Contains(mouse))
            {
                GUI.DrawTexture(new Rect(mouse.x - 11f, mouse.y - 1.5f, 22f, 3f), _yellow);
                GUI.DrawTexture(new Rect(mouse.x - 1.5f, mouse.y - 11f, 3f, 22f), _yellow);
            }

            // Restoring the matrix keeps the scaling from affecting later GUI drawing.
            GUI.matrix = previous;
        }

        private void EnsureStyles()
        {
            // Styles are built once, on the first draw, because GUI.skin is only usable inside
            // OnGUI.
            if (_text != null) return;
            _panel = Solid(new Color(0.12f, 0.12f, 0.14f, 0.96f));
            _yellow = Solid(new Color(1f, 0.82f, 0.3f));
            _grey = Solid(new Color(0.3f, 0.3f, 0.34f));
            _text = new GUIStyle(GUI.skin.label) { fontSize = 20, alignment = TextAnchor.MiddleLeft };
            _text.normal.textColor = Color.white;
            _button = new GUIStyle(GUI.skin.button) { fontSize = 18 };
            _button.normal.background = _button.active.background = _grey;
            _button.hover.background = _yellow;
            _button.normal.textColor = Color.white;
            _button.hover.textColor = _button.active.textColor = Color.black;
        }

        internal static Texture2D Solid(Color color)
        {
            var texture = new Texture2D(1, 1);
            // Keeps these textures hidden, unsaved and from being unloaded as unused assets.
            texture.hideFlags = HideFlags.HideAndDontSave;
            texture.SetPixel(0, 0, color);
            texture.Apply();
            return texture;
        }
    }
}
