// Stand-in for the DarkTonic Master Audio plugin: files import the namespace but use nothing from it, so it only has to exist.
namespace DarkTonic.MasterAudio
{
    internal static class Placeholder { }
}
