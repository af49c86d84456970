// Stand-in for Unity's engine (UnityEngine.Screen): a stand-in; 1280 x 720 unless the host sets another size
// (the setters are the host's; Reset restores 1280 x 720).
namespace UnityEngine
{
    public static class Screen
    {
        static Screen()
        {
            EngineHost.AddResetHook(delegate
            {
                width = 1280;
                height = 720;
            });
        }

        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;
    }
}
