/*
 * List item for a strategy whose trial has ended. It shows a label computed from the trial end
 * date and raises OnItemClicked with its Tag as an int when Subscribe is clicked.
 */
using System;
using System.Windows.Controls;
using QuadaRoNetworkLibrary;
using QuadaRoAgentCommon.datacontracts.subscriptions;

namespace BelnoVio
{
    /// <summary>
    /// Interaction logic for StrategyTrialExpiredItem.xaml
    /// </summary>
    public partial class StrategyTrialExpiredItem : UserControl
    { 
        public delegate void SubscribeClick(int id);
        public event SubscribeClick OnItemClicked;

        public readonly StrategyTrialExpiredContext Context;

        public StrategyTrialExpiredItem(StrategyTrialExpiredContext context)
        {
            InitializeComponent();
            this.Context = context;

            // Same day-level countdown as StrategyDownloadItem, so a future end date still reads
            // "trial ends in N days".
            TimeSpan timeSpanTillEndOfTrial = context.TrialFinalization.Date.Subtract(System.DateTime.Now.Date);
            if (timeSpanTillEndOfTrial.Days > 0)
                lblTrialFinalization.Content = string.Format("trial ends in {0} days", timeSpanTillEndOfTrial.Days);
            else if (timeSpanTillEndOfTrial.Days == 0)
                lblTrialFinalization.Content = "trial ends today";
            else
                lblTrialFinalization.Content = "trial has ended";
        }

        private void btnSubscribe_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (OnItemClicked != null)
                OnItemClicked((int)this.Tag);
        }
    }
}
