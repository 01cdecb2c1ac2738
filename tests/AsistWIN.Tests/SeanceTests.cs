/*
 * Checks the seance flow. The start button shows Player, the video plays to its end and the app
 * returns to MainPage. With the video file moved away, an error is reported and the session
 * callback never runs.
 */
using Microsoft.Maui.Controls;
using Xunit;

namespace AsistWIN.Tests;

public class SeanceTests
{
    [Fact]
    public void StartButtonPlaysVideoCallsBackOnceAndReturnsToMainPage()
    {
        var (window, output) = TestApp.Start();

        window.Step("OnStartSeanceClicked");

        var lines = output.ToString().Split(Environment.NewLine);
        Assert.Contains("== Player ==", lines);
        // The stub posts MediaEnded to the UI queue, which Step drains before it returns, so the
        // video has already ended here; Single also proves each line appeared exactly once.
        Assert.Single(lines, "Видео завершено.");
        Assert.Single(lines, "Сеанс завершён.");
        Assert.IsType<MainPage>(Shell.Current.CurrentPage);
    }

    [Fact]
    public void MissingVideoIsReportedAndReturnsToMainPageWithoutEndingTheSession()
    {
        var video = Path.Combine(AppContext.BaseDirectory, "seance.mp4");
        File.Move(video, video + ".moved");
        try
        {
            var (window, output) = TestApp.Start();

            window.Step("OnStartSeanceClicked");

            Assert.Contains("Ошибка: Видео не найдено!", output.ToString());
            Assert.Contains("[Alert] Ошибка: Видео не найдено. [OK]", output.ToString());
            Assert.DoesNotContain("Сеанс завершён.", output.ToString());
            Assert.IsType<MainPage>(Shell.Current.CurrentPage);
        }
        finally
        {
            File.Move(video + ".moved", video);
        }
    }
}
