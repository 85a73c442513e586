// Does the host's part: creates the plug-in as BepInEx would, then runs a frame for each command
// read from standard input and prints what it drew and placed.
using TT;
using UnityEngine;

new GameObject().AddComponent<ZaldaNix.Plugin>();
var (menu, book, cursor, menuShown) = (new TabletMainMenuHome(), new InventoryBook(), new PiecePlacementCursor(), true);
for (string line; (line = Console.ReadLine()) != null;)
{
    var w = line.Split(' ');
    var (click, slider, value) = ((string)null, -1, 0f);
    try
    {
        switch (w[0])
        {
            case "menu": menuShown = OnOff(w[1], "on", "off"); break;
            case "click": click = w[1]; break;
            case "slide": (slider, value) = (int.Parse(w[1]), float.Parse(w[2])); break;
            case "mode": GameSettings.GetInstance().GameMode = Enum.Parse<GameState.GameMode>(w[1]); break;
            case "book": book.TurnOffScreens(OnOff(w[1], "open", "close")); break;
            case "hover": cursor.HoveredColor = new Color(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
            case "accept": cursor.OnAccept(); break;
            case not "frame": throw new FormatException();
        }
    }
    catch (SystemException)
    {
        Console.WriteLine("usage: frame | menu on|off | click LABEL | slide N VALUE | mode Play|Build | book open|close | hover R G B | accept");
        continue;
    }
    if (menuShown) menu.Update();
    Host.Frame(click, slider, value);
    Console.WriteLine($"frame {Time.frameCount}, {cursor.Placed} placed: {string.Join(" | ", Host.Drawn)}");
}

static bool OnOff(string word, string on, string off) => word == on || (word == off ? false : throw new FormatException());
