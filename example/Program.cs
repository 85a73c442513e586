// A host: loads the plug-in, then runs and prints a frame for each command read.
using TT;
using UnityEngine;

// Adding the plug-in runs its Awake at once, so its patches and components exist before the first
// command is read.
new GameObject().AddComponent<ZaldaNix.Plugin>();
var (menu, book, cursor, menuShown) = (new TabletMainMenuHome(), new InventoryBook(), new PiecePlacementCursor(), true);
for (string line; (line = Console.ReadLine()) != null;)
{
    var w = line.Split(' ');
    // These defaults mean no click and no slider moved, because slider numbers start at 0.
    var (click, slider, value) = ((string)null, -1, 0f);
    try
    {
        switch (w[0])
        {
            case "menu": menuShown = w[1] == "on"; break;
            case "click": click = w[1]; break;
            case "slide": (slider, value) = (int.Parse(w[1]), float.Parse(w[2])); break;
            case "mode": GameSettings.GetInstance().GameMode = Enum.Parse<GameState.GameMode>(w[1]); break;
            case "book": book.TurnOffScreens(w[1] == "open"); break;
            case "hover": cursor.HoveredColor = new Color(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
            case "accept": cursor.OnAccept(); break;
            // An unknown word throws here, as does a missing or unparsable argument, and the catch
            // then skips the frame for that line.
            case not "frame": throw new FormatException();
        }
    }
    catch (SystemException)
    {
        Console.WriteLine("usage: frame, menu on|off, click LABEL, slide N VALUE, mode NAME, book open|close, hover R G B, accept");
        continue;
    }
    // The menu's Update runs before the frame's coroutines and GUI, once for each command while
    // the menu is shown.
    if (menuShown) menu.Update();
    Host.Frame(click, slider, value);
    Console.WriteLine($"frame {Time.frameCount}, {cursor.Placed} placed: {string.Join(" | ", Host.Drawn)}");
}
