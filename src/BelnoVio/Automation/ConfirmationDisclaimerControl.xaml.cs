using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BelnoVio
{
    /// <summary>
    /// Interaction logic for ConfirmationDisclaimerControl.xaml
    /// </summary>
    public partial class ConfirmationDisclaimerControl : UserControl
    {
        public ConfirmationDisclaimerControl()
        {
            InitializeComponent();

        }

        public delegate void DoNotAgreeEvent();
        public event DoNotAgreeEvent OnDoNotAgree;

        private void idonotagreeButton_Click(object sender, RoutedEventArgs e)
        {
            // Without subscribers the click does nothing.
            if (OnDoNotAgree != null)
                OnDoNotAgree();
        }
    }
}
