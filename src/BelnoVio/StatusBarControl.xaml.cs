/*
 * hosts a status bar and forwards a click on its link as the parameterless OnClickDetails event.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelnoVio
{
    public partial class StatusBarControl : UserControl
    {
        public delegate void ClickDetails();
        public event ClickDetails OnClickDetails;

        public StatusBarControl()
        {
            InitializeComponent();
        }

        private void statusBarLink_Click(object sender, RoutedEventArgs e)
        {
            // without subscribers a click does nothing.
            if (OnClickDetails != null)
                OnClickDetails();
        }
    }
}
