/*
 * Video section page with the same layout rules as the other sections: no Shell navigation bar and
 * a version label. Each tile switches section by an absolute "//" Shell route, and the seance tile
 * returns to MainPage.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace AsistWIN;

public partial class VideoPage : ContentPage
{
    public VideoPage()
    {
        InitializeComponent();
        Shell.SetNavBarIsVisible(this, false);
        versionLabel.Text = $"Версия {AppInfo.VersionString}";
    }

    private async void OnSeanceTapped(object sender, EventArgs e) => await Shell.Current.GoToAsync("//MainPage");

    private async void OnBookClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//DownloadBooksPage");

    private async void OnReadClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//ReadBooksPage");

    private async void OnAnyBookClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//OtherBooksPage");
}
