/*
 * Drives the download section through the text window and checks the saved book, the error alert
 * for a book the site lacks, the loading indicator and the link opened for a cover. The
 * constructor starts the site and sets ASISTWIN_SITE_URL and HOME before the app is created. It
 * then opens the download section, and because xUnit builds a new instance for each test, every
 * test starts there. Each Step returns only after the clicked async void handler has finished,
 * because the UI context keeps running until its operation count drops to zero. So the assertions
 * see the download already done.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Xunit;

namespace AsistWIN.Tests;

// Сайт с книгами — HttpListener на 127.0.0.1, «Загрузки» — во временной домашней папке
public class DownloadBooksTests : IDisposable
{
    readonly HttpListener site = new();
    readonly string siteUrl;
    readonly string home = Directory.CreateTempSubdirectory().FullName;
    readonly string previousHome = Environment.GetEnvironmentVariable("HOME");
    readonly TextWindow window;
    readonly StringWriter output;
    bool indicatorVisibleDuringDownload;

    public DownloadBooksTests()
    {
        // Port 0 lets the system pick a free port, which is released straight away so that
        // HttpListener can take it.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        siteUrl = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
        port.Stop();
        site.Prefixes.Add(siteUrl);
        site.Start();
        _ = Serve();
        Environment.SetEnvironmentVariable("ASISTWIN_SITE_URL", siteUrl);
        Environment.SetEnvironmentVariable("HOME", home);
        (window, output) = TestApp.Start();
        window.Step("OnBookClicked");
    }

    ActivityIndicator LoadingIndicator => (ActivityIndicator)typeof(DownloadBooksPage)
        .GetField("LoadingIndicator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Shell.Current.CurrentPage);

    async Task Serve()
    {
        while (true)
        {
            var context = await site.GetContextAsync();
            // Sampled when a request arrives, that is, while the page is still waiting on the
            // download; each later request overwrites it.
            indicatorVisibleDuringDownload = LoadingIndicator.IsVisible && LoadingIndicator.IsRunning;
            if (context.Request.Url.AbsolutePath == "/pokc.pdf") context.Response.OutputStream.Write("PDF книги pokc"u8);
            else context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        site.Close();
        Environment.SetEnvironmentVariable("HOME", previousHome);
        Environment.SetEnvironmentVariable("ASISTWIN_SITE_URL", null);
    }

    [Fact]
    public void FormatClickSavesServedBookAndHidesIndicator()
    {
        window.Step("OnPdfClicked1");

        var file = Path.Combine(home, "Downloads", "pokc.pdf");
        Assert.Equal("PDF книги pokc", File.ReadAllText(file));
        Assert.Contains($"Книга сохранена: {file}", output.ToString());
        Assert.True(indicatorVisibleDuringDownload);
        Assert.False(LoadingIndicator.IsVisible || LoadingIndicator.IsRunning);
    }

    [Fact]
    public void BookMissingOnSiteGivesErrorAlertAndNoFile()
    {
        window.Step("OnPdfClicked5");

        Assert.Contains("[Alert] Ошибка: Не удалось скачать книгу.", output.ToString());
        Assert.False(File.Exists(Path.Combine(home, "Downloads", "rvkz1.pdf")));
        Assert.False(LoadingIndicator.IsVisible);
    }

    [Fact]
    public void CoverClickOpensBookPage()
    {
        window.Step("OnSir1Clicked");

        Assert.Contains($"[Browser] {siteUrl}sir_1.html", output.ToString());
    }
}
