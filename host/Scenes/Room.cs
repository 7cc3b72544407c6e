namespace GameHost
{
    // Scene 1, the room. For now it holds only a camera.
    public static class Room
    {
        public static void Build()
        {
            Kit.Camera();
        }
    }
}
