// Stand-in for the Master Audio plugin's namespace DarkTonic.MasterAudio: src only imports it.
namespace DarkTonic.MasterAudio
{
    internal static class MasterAudioPlaceholder
    {
    }
}
