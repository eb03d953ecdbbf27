/*
 * Action panel for one workspace item that switches among four panels: SubscriptionGrid,
 * TrialGrid, TrialSubscribe and Requirements. The owner calls one of the Set methods to choose
 * which panel shows. Each button click is relayed as an event that carries the control's Tag, so
 * the owner finds the item from whatever it stored in Tag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using QuadaRoAgentCommon;

namespace BelnoVio
{
    public partial class ViewWorkspaceButton : UserControl
    {
        #region Events
        /// <summary>
        /// Handlers get the control's Tag, not the clicked button, so they learn which item was
        /// clicked but not which button.
        /// </summary>
        public delegate void Click(object tag);
        public event Click OnViewWorkspaceClick;
        public event Click OnSubscribeClick;
        public event Click OnVersionRequiredClick;
        #endregion

        public ViewWorkspaceButton()
        {
            InitializeComponent();
        }

        #region Events

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The null check skips raising the event when no handler is attached, which avoids a
            // NullReferenceException.
            if (OnViewWorkspaceClick != null)
                OnViewWorkspaceClick(this.Tag);
        }

        #endregion Events

        #region Public Methods

        /// <summary>
        /// Reads this control's own IsEnabled, not the buttons that ViewWorkspaceEnable toggles.
        /// Nothing here ties it to IsEnabled changes, so callers invoke it after changing
        /// IsEnabled. For example, a disabled control gets opacity 0.4 and an enabled one gets 1.
        /// </summary>
        public void UpdateOpacity()
        {
            if (!IsEnabled)
            {
                Opacity = .4;
            }
            else
            {
                Opacity = 1;
            }
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Write-only property that enables or disables the launch buttons in the subscription and
        /// trial panels. It leaves the subscribe button, the requirement button and the control's
        /// own IsEnabled unchanged.
        /// </summary>
        public bool ViewWorkspaceEnable
        {
            set
            {
                btnLunchSubscription.IsEnabled = value;
                btnLunchTrial.IsEnabled        = value;            
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// For Lunch - Only 'view workspace' button visible
        /// </summary>
        public void SetViewWorkspaceVisible()
        {
            // Each Set method makes exactly one of the four panels visible and collapses the other
            // three, so the most recent call decides what is shown.
            SubscriptionGrid.Visibility = Visibility.Visible;
            TrialGrid.Visibility        = Visibility.Collapsed;
            TrialSubscribe.Visibility   = Visibility.Collapsed;            
            Requirements.Visibility     = Visibility.Collapsed;
        }

        /// <summary>
        /// For Tiral - Lunch and Subscribe buttons visible
        /// </summary>
        public void SetViewWorkspaceAndSubscribeVisible()
        {
            SubscriptionGrid.Visibility = Visibility.Collapsed;
            TrialGrid.Visibility        = Visibility.Visible;
            TrialSubscribe.Visibility   = Visibility.Collapsed;
            Requirements.Visibility     = Visibility.Collapsed;
        }

        /// <summary>
        /// For Expired - Only 'Subscribe' button visible
        /// </summary>
        public void SetViewSubscribeVisible()
        {
            SubscriptionGrid.Visibility = Visibility.Collapsed;
            TrialGrid.Visibility        = Visibility.Collapsed;
            TrialSubscribe.Visibility   = Visibility.Visible;
            Requirements.Visibility     = Visibility.Collapsed;
        }

        /// <summary>
        /// For version require - Only 'lunch' button visible
        /// </summary>
        public void SetVersionRequiredVisible(string version, string update)
        {
            SubscriptionGrid.Visibility = Visibility.Collapsed;
            TrialGrid.Visibility        = Visibility.Collapsed;
            TrialSubscribe.Visibility   = Visibility.Collapsed;
            Requirements.Visibility     = Visibility.Visible;

            // The version text goes both to its label and to the requirement button's content,
            // while the update text appears only in its own label.
            lblVersion.Content          = version;
            lblUpdate.Content           = update;
            btnLunchRequirement.Content = version;
        }
        #endregion

        private void btnSubscribeSmall_Click(object sender, RoutedEventArgs e)
        {
            // Both subscribe buttons raise the same OnSubscribeClick event, so a handler cannot
            // tell which one was pressed.
            if (OnSubscribeClick != null)
                OnSubscribeClick(this.Tag);
        }

        private void btnSubscribe_Click(object sender, RoutedEventArgs e)
        {
            if (OnSubscribeClick != null)
                OnSubscribeClick(this.Tag);
        }

        private void btnLunchRequirement_Click(object serder, RoutedEventArgs e)
        {
            // This button sits in the Requirements panel, which shows only after
            // SetVersionRequiredVisible is called.
            if (OnVersionRequiredClick != null)
                OnVersionRequiredClick(this.Tag);
        }
    }
}
