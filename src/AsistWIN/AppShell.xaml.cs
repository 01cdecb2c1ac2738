/*
 * Sets up app navigation: the constructor maps route names to page types so pages can be reached
 * by string, then hooks the shell's Navigating event, where the handler cancels backward moves
 * before they happen.
 */
namespace AsistWIN
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();

            // Зарегистрируйте маршруты для навигации
            Routing.RegisterRoute("MainPage", typeof(MainPage));
            Routing.RegisterRoute("DownloadBooksPage", typeof(DownloadBooksPage));
            Routing.RegisterRoute("ReadBooksPage", typeof(ReadBooksPage));
            Routing.RegisterRoute("VideoPage", typeof(VideoPage));
            Routing.RegisterRoute("OtherBooksPage", typeof(OtherBooksPage));
            Routing.RegisterRoute("Player", typeof(Player));
            Routing.RegisterRoute("ConditionsPage1", typeof(ConditionsPage1));
            Routing.RegisterRoute("ConditionsPage2", typeof(ConditionsPage2));
            // Блокируем навигацию назад
            this.Navigating += OnShellNavigating;
        }

        private void OnShellNavigating(object sender, ShellNavigatingEventArgs e)
        {
            // Only a single Pop is cancelled; PopToRoot, Push and other navigation sources still
            // go through.
            if (e.Source == ShellNavigationSource.Pop)
            {
                e.Cancel(); // Блокируем обратный переход
            }
        }

    }
}
