using UnityEngine;

namespace GameHost
{
    // Unity's scene files, replaced: one builder per scene index (src/Scenes.cs numbers them).
    public static class SceneBuilders
    {
        public static void Register()
        {
            EngineLoop.RegisterScene(0, Kit.Scene(Intro.Build));
            EngineLoop.RegisterScene(1, Kit.Scene(Room.Build));
            EngineLoop.RegisterScene(2, Kit.Scene(Jumper.Build));
            EngineLoop.RegisterScene(3, Kit.Scene(Drawing.Build));
            EngineLoop.RegisterScene(4, Kit.Scene(Basketball.Build));
            EngineLoop.RegisterScene(5, Kit.Scene(Postcard.Build));
        }
    }
}
