// Stand-in for TextMesh Pro: not the package itself. A placeholder so that `using TMPro;` compiles;
// no script uses its types.
namespace TMPro
{
    internal static class Placeholder
    {
    }
}
