/*
 * Welcome panel whose check button raises OnRefreshSubscriptions, and whose link starts a process
 * for the home page URI held in the application settings.
 */
namespace BelnoVio
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media.Animation;
	using BelnoVio.Properties;

    /// <summary>
    /// Interaction logic for WelcomeDialog.xaml
    /// </summary>
    public partial class WelcomeDialog : UserControl
    {
        public delegate void RefreshSubscriptions();
        public event RefreshSubscriptions OnRefreshSubscriptions;


	    public WelcomeDialog()
        {
            InitializeComponent();
        }

	    private void checkForSubscriptions_Click(object sender, RoutedEventArgs e)
        {
            // Without a subscriber the click is ignored.
            if (this.OnRefreshSubscriptions != null)
            {
                this.OnRefreshSubscriptions();
            }
        }

	    private void welcomeLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Settings.Default.homePageUri));
        }
    }
}
