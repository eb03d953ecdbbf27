/*
 * Help overlay that hides itself from its close button and opens the help address held in the
 * application settings.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using BelnoVio.Properties;


namespace BelnoVio
{
    /// <summary>
    /// Interaction logic for DownloadHelp.xaml
    /// </summary>
    public partial class DownloadHelp : UserControl
    {
        public DownloadHelp()
        {
            InitializeComponent();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        private void helpHome_Click(object sender, RoutedEventArgs e)
        {
            // The string is passed to Process.Start, so the system's default handler opens it.
            System.Diagnostics.Process.Start(new ProcessStartInfo(Settings.Default.helpUri));

            
        }
    }
}
