/*
 * Builds the MAUI host that creates App; the toolkit call must come before Build for MediaElement
 * to be usable.
 */
using CommunityToolkit.Maui;

namespace AsistWIN;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkitMediaElement(); // Для MediaElement в Player

        return builder.Build();
    }
}
