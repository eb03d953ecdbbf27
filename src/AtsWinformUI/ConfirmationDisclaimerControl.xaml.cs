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
    }
}
