namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS;

internal class AutoInitialize
{
    /// <summary>
    /// Runs once when this module loads, before any other code in it, so the variable is in place
    /// before the runtime is loaded below.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void AccessWindowsAppSDK()
    {
        // Set the 'MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY' environment variable to point to the application root.
        // This will be effective for the whole process and will last for the duration of the process' execution.
        Environment.SetEnvironmentVariable("MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY", AppContext.BaseDirectory);

        // Call an external WinAppSDK method to force a preload of Microsoft.WindowsAppRuntime.dll through AppContext.BaseDirectory
        NativeMethods.WindowsAppRuntime_EnsureIsLoaded();
    }
}
