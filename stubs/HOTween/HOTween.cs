// Stand-in for HOTween (Holoville's tweening library). The game only starts it with Init; the options are kept.
namespace Holoville.HOTween
{
    public static class HOTween
    {
        public static bool isPermanentInstance, renameInstToCountTw, allowOverwriteManager, initialized;

        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
        {
            isPermanentInstance = permanentInstance;
            renameInstToCountTw = renameInstanceToCountTweens;
            HOTween.allowOverwriteManager = allowOverwriteManager;
            initialized = true;
        }
    }
}
