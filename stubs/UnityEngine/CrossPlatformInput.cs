// Stand-in for Unity's CrossPlatformInput: it hands on to Input, as it does on a desktop.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) => UnityEngine.Input.GetButtonDown(name);
    }
}
