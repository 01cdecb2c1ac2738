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

    private async void OnBookClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//DownloadBooksPage");

    private async void OnReadClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//ReadBooksPage");

    private async void OnVideoClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//VideoPage");

    private async void OnAnyBookClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//OtherBooksPage");
}
