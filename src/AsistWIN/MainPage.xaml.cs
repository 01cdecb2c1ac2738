/*
 * Start page of the menu. It hides the Shell navigation bar, shows the app version and sends each
 * tile to its section by an absolute Shell route starting with "//". The seance button instead
 * pushes a Player page onto the current section's stack. It passes Player the full path of
 * seance.mp4 in the app folder and a callback that prints a completion line.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace AsistWIN;

public partial class MainPage : ContentPage
{
    public MainPage()
    {
        InitializeComponent();
        Shell.SetNavBarIsVisible(this, false);
        versionLabel.Text = $"Версия {AppInfo.VersionString}";
    }

    // Сеанс: видео seance.mp4 рядом с приложением; Player по окончании возвращается на MainPage
    private async void OnStartSeanceClicked(object sender, EventArgs e)
    {
        var videoPath = Path.Combine(AppContext.BaseDirectory, "seance.mp4");
        await Navigation.PushAsync(new Player(videoPath, () => Console.WriteLine("Сеанс завершён.")));
    }

    private async void OnBookClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//DownloadBooksPage");

    private async void OnReadClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//ReadBooksPage");

    private async void OnVideoClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//VideoPage");

    private async void OnAnyBookClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//OtherBooksPage");
}
