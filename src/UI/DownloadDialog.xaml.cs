/*
 * lists strategies as StrategyDownloadItem rows and serves as an IUIDialog. Add turns each Info
 * into a row, keyed by the name stored in its label's Tag, and Remove deletes rows by that key.
 * Workspace clicks on a row are re-raised through OnClick. Subscribe and version-required clicks
 * go straight to static handlers on VersionsDialog. The close button and Show(false) only hide the
 * control, leaving the rows in place.
 */
namespace BelnoVio
{
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using BelnoVio.Interactions;

    /// <summary>
    /// Interaction logic for DownloadDialog.xaml
    /// </summary>
    public partial class DownloadDialog : System.Windows.Controls.UserControl, IUIDialog
	{
		public event BelnoVio.ViewWorkspaceButton.Click OnClick;

	    public DownloadDialog()
        {
            InitializeComponent();
        }

	    private void button_Click(object sender, RoutedEventArgs e)
        {
            // hiding keeps the list's rows, so a later Show(true) displays them again.
            this.Visibility = Visibility.Hidden;
        }

	    private void viewWorkspaceButton_OnClick(object tag)
        {
            if (this.OnClick != null)
                this.OnClick(tag);
        }

	    #region IUIDialog Members

	    public void Add(Info itemInfo)
        {
            // the row's context carries the minimum build, association, trial end and workspace
            // flag taken from the Info.
            StrategyDownloadItem item = new StrategyDownloadItem(new StrategyDownloadItemContext(itemInfo.MinBuild, itemInfo.association, itemInfo.trialFinalization, itemInfo.hasWorkspace));

            item.itemLabel.Text = itemInfo.name;
            item.itemLabel.ToolTip = itemInfo.name;
            // the Tag holds the name as the key Remove matches on, so renaming the label text
            // alone does not change removal.
            item.itemLabel.Tag = itemInfo.name;
            // the two grids are exclusive: Downloading shows only downloadingGrid, and any other
            // status shows only standardGrid.
            item.downloadingGrid.Visibility = (itemInfo.status == Status.Downloading) ? Visibility.Visible : Visibility.Hidden;
            item.standardGrid.Visibility = (itemInfo.status == Status.Downloading) ? Visibility.Hidden : Visibility.Visible;

            item.viewWorkspace.Tag = itemInfo.targetForWorkspace;
            // handlers are attached to this new row's button only, so rows never share or
            // duplicate subscriptions.
            item.viewWorkspace.OnViewWorkspaceClick += new ViewWorkspaceButton.Click(viewWorkspaceButton_OnClick);
            item.viewWorkspace.OnSubscribeClick += new ViewWorkspaceButton.Click(VersionsDialog.viewWorkspaceButton_OnSubscribeClick);
            item.viewWorkspace.OnVersionRequiredClick += new ViewWorkspaceButton.Click(VersionsDialog.viewWorkspaceButton_OnVersionRequiredClick);

            this.downloadList.Items.Add(item);
        }

        public void Remove(string name)
        {
            // ToList copies the matches before removal, because removing from Items while
            // enumerating it would break the loop; every row with the name is removed, and no
            // match removes nothing.
            foreach (StrategyDownloadItem item in this.downloadList.Items.OfType<StrategyDownloadItem>().Where(searchItem => (string)searchItem.itemLabel.Tag == name).ToList())
                this.downloadList.Items.Remove(item);
        }

        public void Show(bool show)
        {
            // Hidden, unlike Collapsed, keeps the control's layout space.
            this.Visibility = show ? Visibility.Visible : Visibility.Hidden;
            // the help panel is reset on every Show, so it opens closed until downloadHelp_Click
            // shows it.
            this.helpControl.Visibility = Visibility.Hidden;
        }

        public void Clear()
        {
            this.downloadList.Items.Clear();
        }

        #endregion

        private void downloadHelp_Click(object sender, RoutedEventArgs e)
        {
            this.helpControl.Visibility = Visibility.Visible;
        }
    }

}
