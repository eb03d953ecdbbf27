/*
 * Builds one row of the versions list from a Strategy. The constructor picks which
 * ViewWorkspaceButton mode to show from the association and the trial end, then flags a required
 * version when the running build compares below the strategy's first build. Clicks on the row's
 * link and images are forwarded through OnItemClick with a click type and the control's Tag.
 */
namespace BelnoVio
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using QuadaRoNetworkLibrary;

    /// <summary>
    /// Interaction logic for VersionItemControl.xaml
    /// </summary>
    public partial class VersionItemControl : UserControl
    {
        /// <summary>
        /// Read once when the type is initialized and shared by every instance.
        /// </summary>
        private static string currentConfiguration = QuadaRoNetworkLibrary.GeneralUtils.GetActiveConfigurationFull();
        
        public delegate void ItemClicked(ItemClickedType typeClicked, object tag);
        public enum ItemClickedType { link, notepad, alert, expired }
        public event ItemClicked OnItemClick;

        public VersionItemControl(bool isWorkSpaceAvailable, QuadaRoAgentCommon.datacontracts.subscriptions.Strategy strategy)
        {
            InitializeComponent();
            this.viewWorkspaceButton.ViewWorkspaceEnable = isWorkSpaceAvailable;
            if (strategy.Association == QuadaRoAgentCommon.datacontracts.subscriptions.AssociationType.Subscription)
            {
                this.viewWorkspaceButton.SetViewWorkspaceVisible();
            }
            else if (strategy.Association == QuadaRoAgentCommon.datacontracts.subscriptions.AssociationType.Trial)
            {
                // TimeSpan.Days truncates toward zero, so a trial that ended 12 hours ago gives 0
                // and still offers the workspace. Only a full day or more past TrialFinalization
                // (Days -1 or lower) leaves subscribe as the only choice.
                if (strategy.TrialFinalization.Subtract(DateTime.Now).Days < 0)
                {
                    this.viewWorkspaceButton.SetViewSubscribeVisible();
                }
                else
                {
                    this.viewWorkspaceButton.SetViewWorkspaceAndSubscribeVisible();
                }
            }

            // The first entry of Builds is used as the minimum build, and First throws if Builds
            // is empty.
            this.UpdateMinBuild(VersionItemControl.currentConfiguration, strategy.Builds.First()); 
        }

        private void UpdateMinBuild(string currentConfiguration, string minBuild)
        {
            // A negative comparison makes the button show the required version, passing the first
            // two parts that BuildFormatter returns.
            if (QuadaRoNetworkLibrary.GeneralUtils.CompareBuild(currentConfiguration, minBuild) < 0)
            {
                string[] firstBuild = QuadaRoNetworkLibrary.GeneralUtils.BuildFormatter(minBuild);
                this.viewWorkspaceButton.SetVersionRequiredVisible(firstBuild[0], firstBuild[1]);
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnItemClick != null) this.OnItemClick(ItemClickedType.link, this.Tag);
        }

        private void notepadImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.OnItemClick != null) this.OnItemClick(ItemClickedType.notepad, this.Tag);
        }

        private void alertImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.OnItemClick != null) this.OnItemClick(ItemClickedType.alert, this.Tag);
        }

        private void expiredImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.OnItemClick != null) this.OnItemClick(ItemClickedType.expired, this.Tag);
        }
    }
}
