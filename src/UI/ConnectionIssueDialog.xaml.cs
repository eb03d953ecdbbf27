/*
 * Overlay shown after a connection problem. Close just hides it. Retry raises
 * OnRefreshSubscriptions, then hides the overlay and the technical details box. The tech button
 * toggles that box, and the firewall button opens the link held in the application settings.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using BelnoVio.Properties;

namespace BelnoVio
{
    /// <summary>
    /// Interaction logic for ConnectionIssueDialog.xaml
    /// </summary>
    public partial class ConnectionIssueDialog : UserControl
    {
        public ConnectionIssueDialog()
        {
            InitializeComponent();
        }
        public delegate void RefreshSubscriptions();
        public event RefreshSubscriptions OnRefreshSubscriptions;

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        private void retryButton_Click(object sender, RoutedEventArgs e)
        {
            // The event runs before the hide, so handlers still see the dialog visible.
            if (OnRefreshSubscriptions != null)
                OnRefreshSubscriptions();
            this.Visibility = Visibility.Hidden;   
            techEdit.Visibility = Visibility.Hidden;        
        }

        private void techButton_Click(object sender, RoutedEventArgs e)
        {
            // Anything other than Hidden, including Collapsed, switches to Hidden.
            techEdit.Visibility = techEdit.Visibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
        }

        private void firewallReq_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start with a settings string lets the system's default handler open it.
            System.Diagnostics.Process.Start(new ProcessStartInfo(Settings.Default.firewallLink));
        }
    }
}
