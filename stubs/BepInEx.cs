// Stand-in for BepInEx, the plug-in loader.
namespace BepInEx;

public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }

public class BepInPlugin : Attribute
{
    public BepInPlugin(string GUID, string Name, string Version) { }
}
