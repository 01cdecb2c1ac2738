/*
 * Checks Shell navigation through the text window. Each menu tile reaches its section and the
 * seance tile comes back. A back press leaves a pushed page in place, and startup sets the Windows
 * App Runtime folder variable.
 */
using Microsoft.Maui.Controls;
using Xunit;

namespace AsistWIN.Tests;

public class ShellTests
{
    [Fact]
    public void OpensOnMainPageAndMenuReachesEverySectionAndComesBack()
    {
        var (window, output) = TestApp.Start();
        Assert.IsType<MainPage>(Shell.Current.CurrentPage);

        foreach (var (tile, section) in new[] { ("OnBookClicked", typeof(DownloadBooksPage)), ("OnReadClicked", typeof(ReadBooksPage)),
                     ("OnVideoClicked", typeof(VideoPage)), ("OnAnyBookClicked", typeof(OtherBooksPage)) })
        {
            output.GetStringBuilder().Clear();
            window.Step(tile);
            Assert.IsType(section, Shell.Current.CurrentPage);
            // AppInfo drops any text after '+' in the informational version, so a version of
            // 1.0.0+abc prints as "Версия 1.0.0", which contains the expected text.
            Assert.Contains("Версия 1.0", output.ToString());
            window.Step("OnSeanceTapped");
            Assert.IsType<MainPage>(Shell.Current.CurrentPage);
        }
    }

    [Fact]
    public void GoingBackIsRefusedAndPageStays()
    {
        var (window, _) = TestApp.Start();
        Shell.Current.GoToAsync("ConditionsPage1");

        window.Step("back");

        Assert.IsType<ConditionsPage1>(Shell.Current.CurrentPage);
    }

    [Fact]
    public void AutoInitializePointsWindowsAppRuntimeAtAppFolder()
    {
        TestApp.Start();
        Assert.Equal(AppContext.BaseDirectory, Environment.GetEnvironmentVariable("MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY"));
    }
}
