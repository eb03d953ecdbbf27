/*
 * List item for a strategy, set up entirely from its context in the constructor. A trial gets a
 * label counting down to its end and either workspace-and-subscribe or subscribe-only buttons. A
 * subscription gets the workspace button and a hidden label. A build requirement is then layered
 * on top, and the enable flag is applied last. Clicking the item label raises OnItemClicked with
 * the control's Tag.
 */
using System;
using System.Windows.Controls;

using QuadaRoNetworkLibrary;
using QuadaRoAgentCommon.datacontracts.subscriptions;

namespace BelnoVio
{
    /// <summary>
    /// Interaction logic for StrategyDownloadItem.xaml
    /// </summary>
    public partial class StrategyDownloadItem : UserControl
    {        
        public readonly StrategyDownloadItemContext Context;

        /// <summary>
        /// Static, so it is computed once when the type is first used and shared by every item.
        /// </summary>
        static string currentConfiguration = GeneralUtils.GetActiveConfigurationFull();

        public StrategyDownloadItem(StrategyDownloadItemContext context)
        {            
            InitializeComponent();
            this.Context = context;

            if(context.Association == AssociationType.Trial)
            {
                // Both sides are truncated to dates; for a trial ending tomorrow at 09:00 viewed
                // today at 23:00, Days is 1.
                TimeSpan timeSpanTillEndOfTrial = context.TrialFinalization.Date.Subtract(System.DateTime.Now.Date);
                if (timeSpanTillEndOfTrial.Days > 0)
                {
                    lblTrialFinalization.Content = string.Format("trial ends in {0} days", timeSpanTillEndOfTrial.Days);
                    viewWorkspace.SetViewWorkspaceAndSubscribeVisible();
                }
                else if (timeSpanTillEndOfTrial.Days == 0 )
                {
                    lblTrialFinalization.Content = "trial ends today";
                    viewWorkspace.SetViewWorkspaceAndSubscribeVisible();
                }
                else
                {
                    lblTrialFinalization.Content = "trial has ended";
                    viewWorkspace.SetViewSubscribeVisible();
                }
            }
            else if (context.Association == AssociationType.Subscription)
            {
                viewWorkspace.SetViewWorkspaceVisible();
                this.lblTrialFinalization.Visibility = System.Windows.Visibility.Hidden;
            }            
            
            // A negative result means the running build is older than minBuild, so the
            // required-version notice is shown whatever the association.
            if (GeneralUtils.CompareBuild(currentConfiguration, context.minBuild) < 0)
            {
                string [] buildSeperation = GeneralUtils.BuildFormatter(context.minBuild);
                // The first two parts of the formatted build go to the notice.
                viewWorkspace.SetVersionRequiredVisible(buildSeperation[0], buildSeperation[1]);
            }

            viewWorkspace.ViewWorkspaceEnable = context.IsViewWorkSpaceEnabled;
        }

        public delegate void ItemClicked(object tag);
        public event ItemClicked OnItemClicked;

        private void itemLabel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The item passes its Tag as it is, so the caller decides what the tag carries.
            if (OnItemClicked != null)
                OnItemClicked(this.Tag);
        }
    }
}
