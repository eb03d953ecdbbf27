/*
 * Lists products whose free trials are ending or restricted, keeping a name-keyed SortedList and
 * the list box in the same sorted order so that one index addresses both. Add builds a
 * StrategyTrialExpiredItem for each Info, replaces any entry with the same name and puts the new
 * row at the position the sorted list assigns. Remove and Clear change both collections together
 * under one lock. Clicking an item opens the subscription page for its ID, and the close button
 * clears everything and hides the dialog.
 */
namespace BelnoVio
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using BelnoVio.Interactions;

    public partial class TrialExpirationDialog : UserControl, IUIDialog
    {
        public event ViewWorkspaceButton.Click OnClick;
        /// <summary>
        /// Names longer than this are cut to this many characters plus an ellipsis, while the full
        /// name stays in the tooltip.
        /// </summary>
        private const int ITEM_NAME_MAX_LENGHT = 32;

        /// <summary>
        /// Keyed by item name, and its sorted positions are mirrored one-for-one by listBox.Items,
        /// which Remove relies on when it uses a single index for both.
        /// </summary>
        SortedList<string, BelnoVio.Interactions.Info> infos = new SortedList<string, BelnoVio.Interactions.Info>();
        private object locker = new object();

        //SortedList is a collection of key/value pairs that are sorted by key based on the associated IComparer implementation. The key can then be used to retreive items by index from an in ascending or descending order.

	    public TrialExpirationDialog()
        {
            InitializeComponent();
        }

	    private void button_Click(object sender, RoutedEventArgs e)
        {
            this.Clear();
            this.Visibility = Visibility.Hidden;
        }

	    #region IUIDialog Members

	    public void Add(BelnoVio.Interactions.Info itemInfo)
        {
            lock (this.locker)
            {
                // tagData must hold a boxed bool. The heading text is shared by the whole dialog,
                // so the most recently added item decides it.
                if ((bool)itemInfo.tagData)
                {
                    this.Title.Content = "Free trial restriction";
                    this.Comment.Text = "Free trials are restricted to the simulated trading environment.   Click on the Subscribe button next  to the product to start using it in your live trading environment.";
                }
                else
                {
                    this.Title.Content = "Free trials ending soon";
                    this.Comment.Text = "The following free trials are ending soon.  Click on the Subscribe button next  to the product to begin your subscription.";
                }

                var trialExpiredItem = new StrategyTrialExpiredItem(
                    new StrategyTrialExpiredContext(
                        minBuild: itemInfo.MinBuild,
                        association: QuadaRoAgentCommon.datacontracts.subscriptions.AssociationType.Trial,
                        trialFinalization: itemInfo.trialFinalization));

                // Example: a 40-character name shows as its first 32 characters followed by "...",
                // 35 characters in all.
                trialExpiredItem.itemLabel.Text = itemInfo.name.Length > ITEM_NAME_MAX_LENGHT
                                    ? itemInfo.name.Substring(0, ITEM_NAME_MAX_LENGHT) + "..."
                                    : itemInfo.name;

                trialExpiredItem.itemLabel.ToolTip = itemInfo.name;
                
                    trialExpiredItem.Tag = itemInfo.ID;
                
                    trialExpiredItem.OnItemClicked += trialExpiredItem_OnItemClicked;

                // Dropping any earlier entry with the same name first keeps SortedList.Add from
                // throwing on a duplicate key and avoids a second row for that name.
                this.Remove(itemInfo.name);
                this.infos.Add(itemInfo.name, itemInfo);

                int index = this.infos.IndexOfKey(itemInfo.name);
                // When the new key sorts last, its index equals Count - 1 and the item is
                // appended. Any earlier index inserts it in front of the row now at that position.
                if (index < (this.infos.Count - 1) && index >= 0)
                {
                    // in case 2/3 we will not have indexing error
                    this.listBox.Items.Insert(index, trialExpiredItem);
                }
                else
                {
                    this.listBox.Items.Add(trialExpiredItem);
                }
            }
        }

        void trialExpiredItem_OnItemClicked(int id)
        {
            AgentUI.ShowSubscriptionPage(id);
        }

        public void Remove(string name)
        {
            lock (this.locker)
            {
                int index = this.infos.IndexOfKey(name);
                if (index >= 0)
                {
                    this.infos.RemoveAt(index);
                    this.listBox.Items.RemoveAt(index);
                }
            }
        }

	    public void Show(bool show)
        {
            // The dialog is never shown while the list is empty.
            bool showIt = show && this.listBox.Items.Count > 0;
            this.Visibility = showIt ? Visibility.Visible : Visibility.Hidden;
        }

	    public void Clear()
        {
            lock (this.locker)
            {
                this.infos.Clear();
                this.listBox.Items.Clear();
            }
        }

        #endregion
    }
}
