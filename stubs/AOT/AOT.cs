// Stand-in for Mono's AOT namespace: src only imports it (its own MonoPInvokeCallbackAttribute is used).
namespace AOT
{
    internal static class AOTPlaceholder
    {
    }
}
