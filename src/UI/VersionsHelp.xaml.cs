/*
 * Help panel for the versions dialog: the close button hides it, and the home link starts a
 * process for the help URI held in the application settings.
 */
namespace BelnoVio
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using BelnoVio.Properties;

    /// <summary>
    /// Interaction logic for VersionsHelp.xaml
    /// </summary>
    public partial class VersionsHelp : UserControl
    {
	    public VersionsHelp()
        {
            InitializeComponent();
        }

	    private void button_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

	    private void helpHome_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Settings.Default.helpUri));
        }

	}
}
