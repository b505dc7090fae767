// Stand-in for the SimpleJSON parser: files import the namespace but use nothing from it, so it only has to exist.
namespace SimpleJSON
{
    internal static class Placeholder { }
}
