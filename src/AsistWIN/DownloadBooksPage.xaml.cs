using Microsoft.Maui.Controls;

namespace AsistWIN;

public partial class DownloadBooksPage : ContentPage
{
    public DownloadBooksPage()
    {
        InitializeComponent();
        Shell.SetNavBarIsVisible(this, false);
    }
}
