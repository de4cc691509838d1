/*
 * Main menu page whose button handlers each navigate by relative URI to another page: the game
 * page, the instructions page or the WinLose page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace hybridTest
{
    public partial class MainPage : PhoneApplicationPage
    {

        // Constructor
        public MainPage()
        {
            InitializeComponent();

        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/GamePage.xaml", UriKind.Relative));
        }
        private void instructions_button(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/instructions.xaml", UriKind.Relative));
        }
        private void high_scores_button(object sender, RoutedEventArgs e)
        {
            // With no query string, WinLose treats the visit as coming from the menu, so it only
            // lists scores and keeps saving disabled.
            NavigationService.Navigate(new Uri("/WinLose.xaml", UriKind.Relative));
        }
    }
}
