/*
 * Shows a page of book covers where tapping a cover opens that book's description page on a
 * website, and per-format buttons download the book file into the user's Downloads folder. Each
 * cover and download handler passes a fixed 1-based book number, which OpenBookPage and
 * DownloadBook both turn into a file name by indexing Books, so handler numbers must follow the
 * array's order. The site address comes from the ASISTWIN_SITE_URL environment variable, falls
 * back to a local address, and is read again on every call. The remaining handlers switch to
 * sibling Shell pages.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace AsistWIN;

public partial class DownloadBooksPage : ContentPage
{
    // Книги в порядке страницы, по именам их обложек
    private static readonly string[] Books = { "pokc", "sir_1", "sir_2", "nv", "rvkz1", "rvkz2", "zmd1", "zmd2", "zmd3", "sojs", "iz1_10", "vr_3", "osl" };
    /// <summary>
    /// A single static client serves every download from every instance of this page, so no
    /// download creates a client of its own.
    /// </summary>
    private static readonly HttpClient httpClient = new HttpClient();

    // Адрес сайта с книгами
    private static string SiteUrl => Environment.GetEnvironmentVariable("ASISTWIN_SITE_URL") ?? "http://localhost:8080/";

    public DownloadBooksPage()
    {
        // Builds the XAML elements, including versionLabel and LoadingIndicator, so it has to run
        // before the next lines touch them.
        InitializeComponent();
        // The page hides the Shell navigation bar and moves to the other pages through its own tap
        // and click handlers below.
        Shell.SetNavBarIsVisible(this, false);
        versionLabel.Text = $"Версия {AppInfo.VersionString}";
    }

    /// <summary>
    /// The "//" prefix makes each target an absolute Shell route, so the current navigation stack
    /// is replaced rather than pushed onto.
    /// </summary>
    private async void OnSeanceTapped(object sender, EventArgs e) => await Shell.Current.GoToAsync("//MainPage");
    private async void OnReadClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//ReadBooksPage");
    private async void OnVideoClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//VideoPage");
    private async void OnAnyBookClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync("//OtherBooksPage");

    // Обложка открывает на сайте страницу с кратким описанием книги
    private async Task OpenBookPage(int book) => await Launcher.OpenAsync($"{SiteUrl}{Books[book - 1]}.html");

    private async void OnPokcClicked(object sender, EventArgs e) => await OpenBookPage(1);
    private async void OnSir1Clicked(object sender, EventArgs e) => await OpenBookPage(2);
    private async void OnSir2Clicked(object sender, EventArgs e) => await OpenBookPage(3);
    private async void OnNvClicked(object sender, EventArgs e) => await OpenBookPage(4);
    private async void OnRvkz1Clicked(object sender, EventArgs e) => await OpenBookPage(5);
    private async void OnRvkz2Clicked(object sender, EventArgs e) => await OpenBookPage(6);
    private async void OnZmd1Clicked(object sender, EventArgs e) => await OpenBookPage(7);
    private async void OnZmd2Clicked(object sender, EventArgs e) => await OpenBookPage(8);
    private async void OnZmd3Clicked(object sender, EventArgs e) => await OpenBookPage(9);
    private async void OnSojsClicked(object sender, EventArgs e) => await OpenBookPage(10);
    private async void OnIz1_10Clicked(object sender, EventArgs e) => await OpenBookPage(11);
    private async void OnVrClicked(object sender, EventArgs e) => await OpenBookPage(12);
    /// <summary>
    /// 13 is the highest valid number because Books holds thirteen names.
    /// </summary>
    private async void OnOslClicked(object sender, EventArgs e) => await OpenBookPage(13);

    // Скачивает файл книги в выбранном формате в папку «Загрузки» пользователя
    private async Task DownloadBook(int book, string format)
    {
        // For example, DownloadBook(2, "epub") gives "sir_1.epub". A number outside 1..13 throws
        // here, before the spinner starts and outside the try, so no alert is shown.
        var fileName = $"{Books[book - 1]}.{format}";
        // The target folder is the "Downloads" subfolder of the user's profile folder, built by
        // path joining.
        var downloads = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
        var filePath = Path.Combine(downloads, fileName);

        // The chained assignment shows the indicator and starts it in one statement.
        LoadingIndicator.IsRunning = LoadingIndicator.IsVisible = true;
        try
        {
            // The inner try/finally stops the spinner whether the download succeeds or throws, so
            // it never stays visible behind an alert. An exception still propagates to the outer
            // catch afterwards.
            try
            {
                // The whole file is held in memory. For a non-success HTTP status this call
                // throws, so a format missing on the server ends in the error alert and nothing is
                // written.
                var data = await httpClient.GetByteArrayAsync(SiteUrl + fileName);
                // The folder is created only after the bytes have arrived, and the call does
                // nothing if the folder already exists.
                Directory.CreateDirectory(downloads);
                // An existing file with the same name is overwritten.
                await File.WriteAllBytesAsync(filePath, data);
            }
            finally
            {
                LoadingIndicator.IsRunning = LoadingIndicator.IsVisible = false;
            }
            // The full path is shown so the user can locate the saved file. Because this alert
            // sits inside the outer try, an exception from it also leads to the error alert.
            await DisplayAlert("Загрузка завершена", $"Книга сохранена: {filePath}", "OK");
        }
        catch (Exception ex)
        {
            // Only the exception message goes to the console, and the user sees a generic text.
            Console.WriteLine("Ошибка при загрузке книги: " + ex.Message);
            await DisplayAlert("Ошибка", "Не удалось скачать книгу.", "OK");
        }
    }

    /// <summary>
    /// Download buttons come in groups of four formats per book, and the number suffix on each
    /// handler is the book number, so 13 books give 52 handlers that differ only in their
    /// arguments.
    /// </summary>
    private async void OnPdfClicked1(object sender, EventArgs e) => await DownloadBook(1, "pdf");
    private async void OnEpubClicked1(object sender, EventArgs e) => await DownloadBook(1, "epub");
    private async void OnFb2Clicked1(object sender, EventArgs e) => await DownloadBook(1, "fb2");
    private async void OnMobiClicked1(object sender, EventArgs e) => await DownloadBook(1, "mobi");

    private async void OnPdfClicked2(object sender, EventArgs e) => await DownloadBook(2, "pdf");
    private async void OnEpubClicked2(object sender, EventArgs e) => await DownloadBook(2, "epub");
    private async void OnFb2Clicked2(object sender, EventArgs e) => await DownloadBook(2, "fb2");
    private async void OnMobiClicked2(object sender, EventArgs e) => await DownloadBook(2, "mobi");

    private async void OnPdfClicked3(object sender, EventArgs e) => await DownloadBook(3, "pdf");
    private async void OnEpubClicked3(object sender, EventArgs e) => await DownloadBook(3, "epub");
    private async void OnFb2Clicked3(object sender, EventArgs e) => await DownloadBook(3, "fb2");
    private async void OnMobiClicked3(object sender, EventArgs e) => await DownloadBook(3, "mobi");

    private async void OnPdfClicked4(object sender, EventArgs e) => await DownloadBook(4, "pdf");
    private async void OnEpubClicked4(object sender, EventArgs e) => await DownloadBook(4, "epub");
    private async void OnFb2Clicked4(object sender, EventArgs e) => await DownloadBook(4, "fb2");
    private async void OnMobiClicked4(object sender, EventArgs e) => await DownloadBook(4, "mobi");

    private async void OnPdfClicked5(object sender, EventArgs e) => await DownloadBook(5, "pdf");
    private async void OnEpubClicked5(object sender, EventArgs e) => await DownloadBook(5, "epub");
    private async void OnFb2Clicked5(object sender, EventArgs e) => await DownloadBook(5, "fb2");
    private async void OnMobiClicked5(object sender, EventArgs e) => await DownloadBook(5, "mobi");

    private async void OnPdfClicked6(object sender, EventArgs e) => await DownloadBook(6, "pdf");
    private async void OnEpubClicked6(object sender, EventArgs e) => await DownloadBook(6, "epub");
    private async void OnFb2Clicked6(object sender, EventArgs e) => await DownloadBook(6, "fb2");
    private async void OnMobiClicked6(object sender, EventArgs e) => await DownloadBook(6, "mobi");

    private async void OnPdfClicked7(object sender, EventArgs e) => await DownloadBook(7, "pdf");
    private async void OnEpubClicked7(object sender, EventArgs e) => await DownloadBook(7, "epub");
    private async void OnFb2Clicked7(object sender, EventArgs e) => await DownloadBook(7, "fb2");
    private async void OnMobiClicked7(object sender, EventArgs e) => await DownloadBook(7, "mobi");

    private async void OnPdfClicked8(object sender, EventArgs e) => await DownloadBook(8, "pdf");
    private async void OnEpubClicked8(object sender, EventArgs e) => await DownloadBook(8, "epub");
    private async void OnFb2Clicked8(object sender, EventArgs e) => await DownloadBook(8, "fb2");
    private async void OnMobiClicked8(object sender, EventArgs e) => await DownloadBook(8, "mobi");

    private async void OnPdfClicked9(object sender, EventArgs e) => await DownloadBook(9, "pdf");
    private async void OnEpubClicked9(object sender, EventArgs e) => await DownloadBook(9, "epub");
    private async void OnFb2Clicked9(object sender, EventArgs e) => await DownloadBook(9, "fb2");
    private async void OnMobiClicked9(object sender, EventArgs e) => await DownloadBook(9, "mobi");

    private async void OnPdfClicked10(object sender, EventArgs e) => await DownloadBook(10, "pdf");
    private async void OnEpubClicked10(object sender, EventArgs e) => await DownloadBook(10, "epub");
    private async void OnFb2Clicked10(object sender, EventArgs e) => await DownloadBook(10, "fb2");
    private async void OnMobiClicked10(object sender, EventArgs e) => await DownloadBook(10, "mobi");

    private async void OnPdfClicked11(object sender, EventArgs e) => await DownloadBook(11, "pdf");
    private async void OnEpubClicked11(object sender, EventArgs e) => await DownloadBook(11, "epub");
    private async void OnFb2Clicked11(object sender, EventArgs e) => await DownloadBook(11, "fb2");
    private async void OnMobiClicked11(object sender, EventArgs e) => await DownloadBook(11, "mobi");

    private async void OnPdfClicked12(object sender, EventArgs e) => await DownloadBook(12, "pdf");
    private async void OnEpubClicked12(object sender, EventArgs e) => await DownloadBook(12, "epub");
    private async void OnFb2Clicked12(object sender, EventArgs e) => await DownloadBook(12, "fb2");
    private async void OnMobiClicked12(object sender, EventArgs e) => await DownloadBook(12, "mobi");

    /// <summary>
    /// The last group downloads "osl", the final entry in Books.
    /// </summary>
    private async void OnPdfClicked13(object sender, EventArgs e) => await DownloadBook(13, "pdf");
    private async void OnEpubClicked13(object sender, EventArgs e) => await DownloadBook(13, "epub");
    private async void OnFb2Clicked13(object sender, EventArgs e) => await DownloadBook(13, "fb2");
    private async void OnMobiClicked13(object sender, EventArgs e) => await DownloadBook(13, "mobi");
}
