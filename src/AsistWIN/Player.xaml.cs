/*
 * Plays a local video file on a page with the navigation bar and back button hidden, then runs a
 * caller-supplied callback and returns to the main page when playback ends. The path-taking
 * constructor sets the video source only if the file exists; otherwise it alerts and navigates
 * back. MediaEnded leads to OnMediaEnded, which raises VideoFinished, which calls the callback. A
 * shared flag keeps this ending sequence to a single run per page.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using System;
using System.IO;
using Microsoft.Maui.ApplicationModel;

namespace AsistWIN
{
    public partial class Player : ContentPage
    {
        public event EventHandler VideoFinished;
        /// <summary>
        /// Set on the first MediaEnded and never reset, so a repeated MediaEnded neither re-runs
        /// the callback nor navigates again.
        /// </summary>
        private bool isCounterDecreased = false;
        
        /// <summary>
        /// Hides only the navigation chrome. It sets no source and does not subscribe to
        /// MediaEnded, so OnMediaEnded is never reached through this constructor.
        /// </summary>
        public Player()
        {
            InitializeComponent();
            
            
            Shell.SetNavBarIsVisible(this, false);         // Скрываем навигационную панель
            NavigationPage.SetHasNavigationBar(this, false); // Убираем навигационную панель
            NavigationPage.SetHasBackButton(this, false);  // Убираем кнопку "Назад"
            
            // Полностью убираем кнопку назад при помощи Shell
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                IsVisible = false, // Скрываем кнопку назад
                IsEnabled = false  // Блокируем возможность вернуться
            });
        }

        public Player(string videoPath, Action onVideoFinished)
        {
            InitializeComponent();
            
            
            versionLabel.Text = $"Версия {AppInfo.VersionString}"; 
            
            Shell.SetNavBarIsVisible(this, false);         // Скрываем навигационную панель
            NavigationPage.SetHasNavigationBar(this, false); // Убираем навигационную панель
            NavigationPage.SetHasBackButton(this, false);  // Убираем кнопку "Назад"
            
            // Полностью убираем кнопку назад при помощи Shell
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                IsVisible = false, // Скрываем кнопку назад
            });

            // The path is checked with File.Exists, so it must name a file on the local file
            // system.
            if (File.Exists(videoPath))
            {
                mediaElement.Source = videoPath;
            }
            else
            {
                Console.WriteLine("Ошибка: Видео не найдено!");
                // Без видео сеанс не состоится: сообщаем и возвращаемся на главную страницу
                Dispatcher.Dispatch(async () =>
                {
                    await DisplayAlert("Ошибка", "Видео не найдено.", "OK");
                    await Shell.Current.GoToAsync("//MainPage");
                });
            }
                
            mediaElement.MediaEnded += OnMediaEnded;
            // Wraps the Action so it runs when the event fires. An exception it throws is caught
            // in OnMediaEnded.
            VideoFinished += (s, e) => onVideoFinished();
        }

        private async void OnMediaEnded(object sender, EventArgs e)
        {
            if (isCounterDecreased) return;
            isCounterDecreased = true;

            try
            {
                Console.WriteLine("Видео завершено.");
                VideoFinished?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Ошибка при обработке завершения видео: " + ex.Message);
                await DisplayAlert("Ошибка", "Произошла ошибка при завершении видео.", "OK");
            }
            finally
            {
                // Гарантированное переключение на главный поток для возврата на предыдущую страницу
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    try
                    {
                        await Shell.Current.GoToAsync("//MainPage");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Ошибка при возврате: " + ex.Message);
                        await DisplayAlert("Ошибка", "Не удалось вернуться на главную страницу.", "OK");
                    }
                });
            }
        }
    }
}
