// Stand-in for the game, its patched methods kept from inlining.
using System.Runtime.CompilerServices;
using static System.Runtime.CompilerServices.MethodImplOptions;

namespace TT;

public class TabletMainMenuHome { [MethodImpl(NoInlining)] public void Update() { } }
public class InventoryBook { [MethodImpl(NoInlining)] public void TurnOffScreens(bool ShowBook) { } }

public class PiecePlacementCursor
{
    public UnityEngine.Color HoveredColor;
    public int Placed;
    [MethodImpl(NoInlining)] public void OnAccept() => Placed++;
}

public class GameSettings
{
    static readonly GameSettings Instance = new();
    public GameState.GameMode GameMode;
    public static GameSettings GetInstance() => Instance;
}

public class GameState { public enum GameMode { Play, Build } }
