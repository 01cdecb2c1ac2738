// Stand-in for the Windows App SDK's NativeMethods, compiled into the app as the SDK's own is:
// Microsoft.WindowsAppRuntime.dll does not exist here, so there is nothing to load.
namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS;

internal static class NativeMethods
{
    internal static void WindowsAppRuntime_EnsureIsLoaded() { }
}
