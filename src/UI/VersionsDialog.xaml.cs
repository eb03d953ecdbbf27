/*
 * Shows the user's strategies as VersionItemControl rows and routes their clicks. Add casts the
 * Info's workspace target to a Strategy, wires the row's button and item events, then reveals
 * expiry or availability indicators according to the item's status. Button clicks carry the
 * Strategy as their tag, while row clicks carry the strategy ID stored in the row's Tag.
 * Subscribe, item and manage actions open the subscription page, version-required clicks open
 * either the new-version page or the update manager, and workspace clicks are re-raised through
 * OnClick.
 */
namespace BelnoVio
{
	using System;
	using System.Linq;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using BelnoVio.Interactions;

    /// <summary>
    /// Interaction logic for VersionsDialog.xaml
    /// </summary>
    public partial class VersionsDialog : System.Windows.Controls.UserControl, IUIDialog
	{
		public event BelnoVio.ViewWorkspaceButton.Click OnClick;

	    public VersionsDialog()
        {
            InitializeComponent();
        }

	    private void button_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

	    private void versionControl_OnItemClick(VersionItemControl.ItemClickedType typeClicked, object tag)
        {
            // The row Tag is the Info ID set in Add, and every click type goes to the same
            // subscription page for it.
            Int32 strategyID = Convert.ToInt32(tag);
            switch (typeClicked)
            {
                case VersionItemControl.ItemClickedType.link:
                case VersionItemControl.ItemClickedType.notepad:
                case VersionItemControl.ItemClickedType.alert:
                case VersionItemControl.ItemClickedType.expired:
                    AgentUI.ShowSubscriptionPage(strategyID);
                    break;
            }
        }

	    private void viewWorkspaceButton_OnClick(object tag)
        {
            // Re-raises the row button's workspace click with its Strategy tag. Nothing happens
            // when there is no subscriber.
            if (this.OnClick != null)
                this.OnClick(tag);
        }

	    #region IUIDialog Members

	    public void Add(Info itemInfo)
        {
            // The explicit cast throws if targetForWorkspace holds anything other than a Strategy.
            QuadaRoAgentCommon.datacontracts.subscriptions.Strategy strat = (QuadaRoAgentCommon.datacontracts.subscriptions.Strategy)itemInfo.targetForWorkspace; 

            VersionItemControl itemControl = new VersionItemControl(itemInfo.hasWorkspace, strat);

            itemControl.versionLabel.Content = itemInfo.name;

            // All three indicators start hidden so that only the status switch below decides which
            // ones appear.
            itemControl.alertImage.Visibility = Visibility.Hidden;
            itemControl.expiredImage.Visibility = Visibility.Hidden;
            itemControl.expiringLink.Visibility = Visibility.Hidden;

            itemControl.viewWorkspaceButton.Tag = strat;
            itemControl.viewWorkspaceButton.UpdateOpacity();
            itemControl.viewWorkspaceButton.OnViewWorkspaceClick += new ViewWorkspaceButton.Click(viewWorkspaceButton_OnClick);
            itemControl.viewWorkspaceButton.OnSubscribeClick += new ViewWorkspaceButton.Click(viewWorkspaceButton_OnSubscribeClick);
            itemControl.viewWorkspaceButton.OnVersionRequiredClick += new ViewWorkspaceButton.Click(viewWorkspaceButton_OnVersionRequiredClick);
            itemControl.OnItemClick += new VersionItemControl.ItemClicked(versionControl_OnItemClick);
            itemControl.Tag = itemInfo.ID;

            switch (itemInfo.status)
            {
                case Status.Expiring:
                    {
                        itemControl.alertImage.Visibility = Visibility.Visible;
                        itemControl.expiringLink.Visibility = Visibility.Visible;

                        StringBuilder sb = new StringBuilder();
                        // Example: 0.7 days left gives Days 0 and "Expires today" (as does any
                        // time already past), 1.5 gives "Expires in 1 day", 45.3 gives "Expires in
                        // 45 days" and 120 gives "Expires in > 90 days".
                        TimeSpan left = itemInfo.expiration - DateTime.Now;
                        if (left.Days < 1)
                            sb.Append("Expires today");
                        else if (left.Days == 1)
                            sb.Append("Expires in 1 day");
                        else if (left.Days > 90)
                            sb.Append("Expires in > 90 days");
                        else
                        {
                            sb.Append("Expires in ");
                            sb.Append(left.Days.ToString());
                            sb.Append(" days");
                        }
                        itemControl.expiringLinkText.Text = sb.ToString();
                        break;
                    }
                case Status.Expired:
                    {   
                        itemControl.expiredImage.Visibility = Visibility.Visible;
                        itemControl.expiringLink.Visibility = Visibility.Visible;
                        itemControl.expiringLinkText.Text = "Expired";
                        break;
                    }
                case Status.Error:
                    {    

                        // The row is greyed as unavailable only when the running configuration
                        // does not compare below the strategy's first build. Otherwise the
                        // version-required state set by the VersionItemControl constructor is left
                        // in place.
                        if (QuadaRoNetworkLibrary.GeneralUtils.CompareBuild(QuadaRoNetworkLibrary.GeneralUtils.GetActiveConfigurationFull(), strat.Builds.First()) >= 0)
                        {
                            itemControl.expiringLink.Visibility = Visibility.Visible;

                            itemControl.rectBackground.Fill = System.Windows.Media.Brushes.Gray;

                            itemControl.expiringLink.Text = "Package unavailable";
                        }
                        break;
                    }
            }

            this.versionsList.Items.Add(itemControl);
        }
        
        /// <summary>
        /// tag must be a Strategy. The check of the running configuration against its first build
        /// decides between the new-version page and the update manager.
        /// </summary>
        internal static void viewWorkspaceButton_OnVersionRequiredClick(object tag)
        {
            var subscription = tag as QuadaRoAgentCommon.datacontracts.subscriptions.Strategy;

            if (QuadaRoNetworkLibrary.GeneralUtils.IsBuildDifferentVersion(
                QuadaRoNetworkLibrary.GeneralUtils.GetActiveConfigurationFull(),
                subscription.Builds.First()))
            {
                AgentUI.ShowNewVersionPage();
            }
            else
            {
                AgentUI.ShowUpdateManager();
            }

        }

        /// <summary>
        /// tag must be a Strategy, and its StrategyID selects the subscription page.
        /// </summary>
        internal static void viewWorkspaceButton_OnSubscribeClick(object tag)
        {
            var subscription = tag as QuadaRoAgentCommon.datacontracts.subscriptions.Strategy;
            AgentUI.ShowSubscriptionPage(subscription.StrategyID);
        }

        public void Remove(string name)
        {
            // Rows are matched by the label text set in Add. ToList copies the matches first so
            // that removing them does not change Items during enumeration, and every row with that
            // name is removed.
            foreach (VersionItemControl itemControl in this.versionsList.Items.OfType<VersionItemControl>().Where(item => (string)item.versionLabel.Content == name).ToList())
                this.versionsList.Items.Remove(itemControl);
        }

        public void Show(bool show)
        {
            this.Visibility = show ? Visibility.Visible : Visibility.Hidden;
            // Any open help panel is hidden each time the dialog is shown or hidden.
            this.helpControl.Visibility = Visibility.Hidden;
        }

        public void Clear()
        {
            this.versionsList.Items.Clear();
        }

        #endregion

        private void manageStrategy_Click(object sender, RoutedEventArgs e)
        {
            // Uses the ID of the last row in the list, and with no rows the click does nothing.
            if (this.versionsList.Items.Count > 0)
            {
                var tag = (this.versionsList.Items[(this.versionsList.Items.Count - 1)] as VersionItemControl).Tag;
                AgentUI.ShowSubscriptionPage(Convert.ToInt32(tag));
            }
        }

        private void versionsHelp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Storyboard sb = this.helpControl.FindResource("OnShowMySubHelp") as Storyboard;
            // The panel is made visible before its storyboard starts, and FindResource throws if
            // the resource key is absent.
            this.helpControl.Visibility = Visibility.Visible;
            sb.Begin();
        }
    }

}
