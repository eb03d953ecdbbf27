/*
 * Hosts two lists of download rows, one for subscriptions and one for trials. Each list is kept in
 * step with a name-sorted list of Info records under a shared lock. Callers feed entries through
 * Add, Remove and Clear. Add creates or reuses the row matched by full name, moves a name from
 * trials to subscriptions when it becomes a subscription, and then refreshes the row's workspace
 * button, download state and alert. Clicks on rows and workspace buttons are re-raised as this
 * window's events or routed to AgentUI pages, and refresh requests from two child dialogs and the
 * check link are forwarded through OnRefreshSubscriptions. Closing only hides the window, and Show
 * brings it to the foreground, deferring that step to Window_Loaded when no native handle exists
 * yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using BelnoVio.Interactions;
using com.quadaro.commons;
using QuadaRoAgentCommon.datacontracts;
using QuadaRoNetworkLibrary;
using System.Threading;


namespace BelnoVio
{
  /// <summary>
  /// Interaction logic for Dashboard.xaml
  /// </summary>
  public partial class Dashboard : Window, BelnoVio.Interactions.IUIDialog
  {
    /// <summary>
    /// Native window calls used by BringWindowToForeground to raise the window, restore it and test
    /// whether its handle is minimized.
    /// </summary>
    [DllImport("user32.dll")]
    static extern bool IsIconic(IntPtr hWnd);
    [DllImport("user32.dll")]
    static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
    [DllImport("user32.dll")]
    static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    [DllImport("user32.dll")]
    static extern Int32 BringWindowToTop(IntPtr hwnd);

    /// <summary>
    /// Win32 show-window commands and SetWindowPos flags; SWP_NOSIZE and SWP_NOMOVE make
    /// SetWindowPos ignore its position and size arguments.
    /// </summary>
    private const int SW_HIDE = 0;
    private const int SW_SHOWNORMAL = 1;
    private const int SW_SHOWMINIMIZED = 2;
    private const int SW_SHOWMAXIMIZED = 3;
    private const int SW_SHOWNOACTIVATE = 4;
    private const int SW_RESTORE = 9;
    private const int SW_SHOWDEFAULT = 10;
    private const UInt32 SWP_NOSIZE = 0x0001;
    private const UInt32 SWP_NOMOVE = 0x0002;
    private const UInt32 SWP_NOACTIVATE = 0x0010;
    /// <summary>
    /// Special insert-after handles for SetWindowPos: -1 puts the window into the topmost band, and
    /// -2 takes it back out while it keeps its new place in the z-order.
    /// </summary>
    private const int HWND_TOPMOST = -1;
    private const int HWND_NOTOPMOST = -2;

    /// <summary>
    /// True until Window_Loaded runs, so the first load brings the window forward; Show sets it
    /// again when called before a native handle exists.
    /// </summary>
    protected bool showPending = true;

    /// <summary>
    /// Name-keyed, sorted records for the subscription panel. A key's index here is used as the
    /// insert position of its row in strategyList.Children, and trialInfos plays the same role for
    /// strategyTrialList.
    /// </summary>
    private SortedList<string, Info> subscriptionInfos = new SortedList<string, Info>();
    private SortedList<string, Info> trialInfos = new SortedList<string, Info>();
    /// <summary>
    /// Guards both Info lists and both panels' child collections in Add, Remove and Clear.
    /// </summary>
    private Object locker = new Object();
    /// <summary>
    /// Labels longer than this many characters are cut and end in an ellipsis.
    /// </summary>
    private const Int32 ITEM_NAME_MAX_LENGHT = 32;
    public delegate void RefreshSubscriptions();

    public event RefreshSubscriptions OnRefreshSubscriptions;
      


    public Dashboard()
    {
      InitializeComponent();
      // Both child dialogs ask for a refresh through their own events; the handlers below forward
      // those requests to this window's OnRefreshSubscriptions.
      welcomeDialog.OnRefreshSubscriptions += new WelcomeDialog.RefreshSubscriptions(welcomeDialog_OnRefreshSubscriptions);
      connectionIssue.OnRefreshSubscriptions += new ConnectionIssueDialog.RefreshSubscriptions(connectionIssue_OnRefreshSubscriptions);
    }

    private void connectionIssue_OnRefreshSubscriptions()
    {
      // With no subscriber attached, the request is dropped.
      if (this.OnRefreshSubscriptions != null)
      {
        this.OnRefreshSubscriptions();
      }
    }

    void welcomeDialog_OnRefreshSubscriptions()
    {
      if (this.OnRefreshSubscriptions != null)
      {
        this.OnRefreshSubscriptions();
      }
    }

    public event StrategyDownloadItem.ItemClicked OnItemClicked;

    public event ViewWorkspaceButton.Click OnViewWorkspaceClicked;

    protected delegate void UpdateViewWorkspaceDelegate(StrategyDownloadItem item);

    public delegate void UpdateWorkspaceButtonAsync(StrategyDownloadItem item);

    public event UpdateWorkspaceButtonAsync OnUpdateWorkspaceButton;

    private void viewWorkspace_OnClick(Object tag)
    {
      if (this.OnViewWorkspaceClicked != null)
      {
        this.OnViewWorkspaceClicked(tag);
      }
    }

    private void viewWorkspace_OnSubscribeClick(Object tag)
    {
        // The workspace button's tag is expected to hold a Strategy; any other type makes the cast
        // throw.
        var strategy = (QuadaRoAgentCommon.datacontracts.subscriptions.Strategy) tag;
        AgentUI.ShowSubscriptionPage(strategy.StrategyID);
    }

    private void viewWorkspace_OnVersionRequiredClick(Object tag)
    {
        var strategy = (QuadaRoAgentCommon.datacontracts.subscriptions.Strategy) tag;
        // Compares the active configuration with the strategy's first build: a different version
        // opens the new-version page, otherwise the update manager is shown.
        if (GeneralUtils.IsBuildDifferentVersion(GeneralUtils.GetActiveConfigurationFull(),
                                                 strategy.Builds.First()))
        {
            AgentUI.ShowNewVersionPage();
        }
        else
        {
            AgentUI.ShowUpdateManager();
        }
    }

    private void item_OnItemClicked(Object tag)
    {
      if (this.OnItemClicked != null)
      {
        this.OnItemClicked(tag);
      }
    }

    public long DownloadCount()
    {
      // Counts the rows in both panels whose downloading grid is visible, which Add sets only for
      // Status.Downloading. For example, two downloading subscriptions and one downloading trial
      // give 3.
      long counter = 0;
      foreach (StrategyDownloadItem item in this.strategyList.Children)
      {
        if(item.downloadingGrid.Visibility == Visibility.Visible)
          counter++;
      }

      foreach (StrategyDownloadItem item in this.strategyTrialList.Children)
      {
        if (item.downloadingGrid.Visibility == Visibility.Visible)
          counter++;
      }
      return counter;
    }

    private void manageSubscriptions_Click(object sender, RoutedEventArgs e)
    {
        // The settings value is handed to the shell, so the target opens with its registered
        // handler, such as the default browser for a web address.
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Properties.Settings.Default.manageSubUri));
    }

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
     	// Cancelling and hiding keeps the window and its rows alive, so Show can display it again
     	// later.
     	e.Cancel = true;
      this.Hide();
    }

    private void Window_Activated(object sender, EventArgs e)
    {
      // When there are subscriptions but no trials, the selector is moved to its second entry.
      if (this.strategyList.Children.Count > 0 && this.strategyTrialList.Children.Count == 0)
        this.TrialSubscritionHolder.SelectedIndex = 1;
    }

    private void checkForSubscriptions_Click(object sender, RoutedEventArgs e)
    {
      
      // The link is disabled first so repeated clicks cannot queue several refreshes;
      // submitSubscriptionRefresh re-enables it when it finishes.
      if (this.lnkCheckSubs.IsEnabled)
      {
        this.lnkCheckSubs.IsEnabled = false;

        // Invoking an empty delegate at Background priority lets queued work of higher priority
        // run before continuing, including the rendering of the disabled link.
        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
        System.Threading.Thread.Sleep(100);
        _submitSubscriptionRefresh submitRefresh = new _submitSubscriptionRefresh(submitSubscriptionRefresh);
        // BeginInvoke on the delegate runs the refresh on a thread-pool thread, so the UI thread
        // is not held while subscribers work.
        submitRefresh.BeginInvoke(null, null);
        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
        System.Threading.Thread.Sleep(100);
      }
    }

    private void submitSubscriptionRefresh()
    {
      try
      {
        // Runs on the worker thread. Failures are logged rather than rethrown, and the finally
        // block re-enables the link in every case.
        if (this.OnRefreshSubscriptions != null)
        {
          this.OnRefreshSubscriptions();
        }
      }
      catch (Exception ex)
      {
          Log4NetHelper.LogInstance.Error(ex.Message, ex);
      }
      finally
      {
          EnableCheckSubscriptionsLink(true);
      }

    }

    public void EnableCheckSubscriptionsLink(bool enable)
    {
      // The link belongs to the UI thread, so the change is marshalled through this window's
      // dispatcher at Send priority, the highest, and Invoke waits until it is applied.
      _EnableLink enableLink = _EnableCheckSubscriptionsLink;
      this.Dispatcher.Invoke(DispatcherPriority.Send, enableLink, enable);
      Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
      System.Threading.Thread.Sleep(100);
    }

    private delegate void _EnableLink(bool enable);

    public void _EnableCheckSubscriptionsLink(bool enable)
    {
      this.lnkCheckSubs.IsEnabled = enable;
    }

    private void subscriptionsHelp_MouseUp(object sender, MouseButtonEventArgs e)
    {
      // The storyboard is looked up in the help element's resources, and the element is made
      // visible before the animation starts.
      Storyboard showHelpStoryboard = (Storyboard)this.mySubscriptionHelp.FindResource("OnShowMySubHelp");

      this.mySubscriptionHelp.Visibility = System.Windows.Visibility.Visible;
      
      showHelpStoryboard.Begin();
    }
      
    private delegate void _submitSubscriptionRefresh();


    public void Add(Info itemInfo)
    {
      lock (this.locker)
      {
        Log4NetHelper.LogInstance.InfoFormat("Adding subscription item, name: {0}", itemInfo.name);
        StrategyDownloadItem item = null;
        // The workspace button is enabled only when the item has a workspace and its status is not
        // Error.
        var isWorkSpaceEnabled = itemInfo.status != Status.Error && itemInfo.hasWorkspace;
        Log4NetHelper.LogInstance.InfoFormat("Adding subscription item, name: {0}, isWorkSpaceEnabled: {1}.", itemInfo.name, isWorkSpaceEnabled);
        // tagData must hold an Item. The last entry of its Versions and that version's first build
        // describe the row, so empty lists make these calls throw.
        var strategies = ((QuadaRoAgentCommon.datacontracts.subscriptions.Item) itemInfo.tagData).Versions;
        var latestBuild = strategies.Last().Builds.First();

        if (itemInfo.association == QuadaRoAgentCommon.datacontracts.subscriptions.AssociationType.Subscription)
        {
          // Rows are matched by itemLabel.Tag, which holds the full name rather than the possibly
          // shortened label text.
          var existingStrategy =
            this.strategyList.Children.Cast<StrategyDownloadItem>().Where(
              searchItem => (string)searchItem.itemLabel.Tag == itemInfo.name);

          if (!existingStrategy.Any())
          {
            // Subscriptions get DateTime.MaxValue as their end date, while trials below get
            // trialFinalization.
            item = new StrategyDownloadItem(new StrategyDownloadItemContext(latestBuild, QuadaRoAgentCommon.datacontracts.subscriptions.AssociationType.Subscription, DateTime.MaxValue, isWorkSpaceEnabled));
            item.alertImage.Visibility = Visibility.Hidden;
            // Example: a 40-character name shows its first 32 characters plus "...", and the
            // tooltip keeps the full name.
            item.itemLabel.Text = itemInfo.name.Length > ITEM_NAME_MAX_LENGHT
                                    ? itemInfo.name.Substring(0, ITEM_NAME_MAX_LENGHT) + "..."
                                    : itemInfo.name;
            item.itemLabel.ToolTip = itemInfo.name;
            item.itemLabel.Tag = itemInfo.name;
            item.Tag = itemInfo.tagData;
            // Adds the record if it is new, then reads its sorted position to place the row at the
            // same index. Example: with Alpha and Gamma stored, adding Beta gives index 1 and
            // Count 3, so the row is inserted at 1. Adding Zeta gives index 2, equal to Count - 1,
            // so the row is appended.
            var index = this.subscriptionInfos.IndexOfKey(itemInfo.name);
            if (index < 0)
              this.subscriptionInfos.Add(itemInfo.name, itemInfo);
            index = this.subscriptionInfos.IndexOfKey(itemInfo.name);
            if (index < this.subscriptionInfos.Count - 1 && index >= 0)
            {
              this.strategyList.Children.Insert(index, item);
            }
            else
            {
              this.strategyList.Children.Add(item);
            }
            // Row clicks and workspace-button clicks are wired to this window's handlers, which
            // re-raise or route them.
            item.OnItemClicked += new StrategyDownloadItem.ItemClicked(item_OnItemClicked);
            item.viewWorkspace.OnViewWorkspaceClick += new ViewWorkspaceButton.Click(viewWorkspace_OnClick);
            item.viewWorkspace.OnSubscribeClick += new ViewWorkspaceButton.Click(viewWorkspace_OnSubscribeClick);
            item.viewWorkspace.OnVersionRequiredClick += new ViewWorkspaceButton.Click(viewWorkspace_OnVersionRequiredClick);
            Log4NetHelper.LogInstance.InfoFormat("Adding subscrption item, name: {0}", item.Name);
            // Lets the subscriber set up the workspace button for the new row.
            if (this.OnUpdateWorkspaceButton != null)
            {
              this.OnUpdateWorkspaceButton(item);
            }
          }
          else
          {
              item = existingStrategy.FirstOrDefault();
          }

          // A name that is now a subscription is taken out of the trial panel and its record
          // dropped, so it appears in one panel only.
          var existingTrial =
            this.strategyTrialList.Children.Cast<StrategyDownloadItem>().Where(
              searchItem => (string)searchItem.itemLabel.Tag == itemInfo.name);

          var itemTrial = existingTrial.FirstOrDefault();

          if (itemTrial != null)
          {
            this.strategyTrialList.Children.Remove(itemTrial);
            this.trialInfos.Remove(itemInfo.name);
          }
        }
        else if (itemInfo.association == QuadaRoAgentCommon.datacontracts.subscriptions.AssociationType.Trial)
        {
          var existingTrial =
            this.strategyTrialList.Children.Cast<StrategyDownloadItem>().Where(
              searchItem => (string)searchItem.itemLabel.Tag == itemInfo.name);

          if (!existingTrial.Any())
          {                                                 
            // Same construction as for subscriptions, but against the trial panel and trialInfos,
            // with the trial end date passed on.
            item = new StrategyDownloadItem(new StrategyDownloadItemContext(latestBuild, QuadaRoAgentCommon.datacontracts.subscriptions.AssociationType.Trial, itemInfo.trialFinalization, isWorkSpaceEnabled));
            item.alertImage.Visibility = Visibility.Hidden;
            item.itemLabel.Text = itemInfo.name.Length > ITEM_NAME_MAX_LENGHT ? itemInfo.name.Substring(0, ITEM_NAME_MAX_LENGHT) + "..." : itemInfo.name;
            item.itemLabel.ToolTip = itemInfo.name;
            item.itemLabel.Tag = itemInfo.name;
            item.Tag = itemInfo.tagData;
            var index = this.trialInfos.IndexOfKey(itemInfo.name);
            if (index < 0)
              this.trialInfos.Add(itemInfo.name, itemInfo);
            index = this.trialInfos.IndexOfKey(itemInfo.name);
            if (index < this.trialInfos.Count - 1 && index >= 0)
            {
              this.strategyTrialList.Children.Insert(index, item);
            }
            else
            {
              this.strategyTrialList.Children.Add(item);
            }
            item.OnItemClicked += new StrategyDownloadItem.ItemClicked(item_OnItemClicked);
            item.viewWorkspace.OnViewWorkspaceClick += new ViewWorkspaceButton.Click(viewWorkspace_OnClick);
            item.viewWorkspace.OnSubscribeClick += new ViewWorkspaceButton.Click(viewWorkspace_OnSubscribeClick);
            item.viewWorkspace.OnVersionRequiredClick += new ViewWorkspaceButton.Click(viewWorkspace_OnVersionRequiredClick);
            Log4NetHelper.LogInstance.InfoFormat("Adding trial item, name: {0}", item.Name);
            if (this.OnUpdateWorkspaceButton != null)
            {
              this.OnUpdateWorkspaceButton(item);
            }
          }
          else
          {
              item = existingTrial.FirstOrDefault();
          }
        }


        // From here on, new and existing rows alike are refreshed with the latest state from
        // itemInfo.
        item.viewWorkspace.Tag = itemInfo.targetForWorkspace;
        item.viewWorkspace.ViewWorkspaceEnable = isWorkSpaceEnabled;
        // The downloading and standard grids are shown one at a time, chosen by whether the status
        // is Downloading.
        item.downloadingGrid.Visibility = (itemInfo.status == Status.Downloading) ? Visibility.Visible : Visibility.Hidden;
        item.standardGrid.Visibility = (itemInfo.status == Status.Downloading) ? Visibility.Hidden : Visibility.Visible;
        // Once the alert is visible it stays visible on later updates. New rows start hidden, so
        // only an Expiring status turns it on.
        var hasAlert = item.alertImage.Visibility == Visibility.Visible;
        if (!hasAlert)
        {
          item.alertImage.Visibility = (itemInfo.status == Status.Expiring) ? Visibility.Visible : Visibility.Hidden;
        }
        item.viewWorkspace.UpdateOpacity();
      }
    }

    public void Show(bool show)
    {
      if (show)
      {
        base.Show();

        WindowInteropHelper wih = new WindowInteropHelper(this);
        // The handle is zero before the native window exists; in that case activation is left to
        // Window_Loaded through showPending.
        if (wih.Handle != IntPtr.Zero)
        {
          BringWindowToForeground();
        }
        else
        {
          // define flags for deferred window activation
          this.showPending = true;

        }
      }
      else
      {
         Hide();
      }
    }

    public void Remove(String itemName)
    {
      try
      {
        
        if (this.strategyList.Children.Count > 0)
        {
          // Matches are copied into a list first, so the panel's children are not changed while
          // the query enumerates them.
          var itensToRemove = this.strategyList.Children.Cast<StrategyDownloadItem>().Where(
            searchItem => (string)searchItem.itemLabel.Tag == itemName).ToList();


          if (itensToRemove.Any())
          {
            foreach (StrategyDownloadItem item in itensToRemove.OfType<StrategyDownloadItem>())
            {
              lock (this.locker)
              {
                this.subscriptionInfos.Remove(itemName);
                this.strategyList.Children.Remove(item);
              }
              // Detaches the row's click and workspace-view handlers after the row leaves the
              // panel.
              item.OnItemClicked -= new StrategyDownloadItem.ItemClicked(item_OnItemClicked);
              item.viewWorkspace.OnViewWorkspaceClick -= new ViewWorkspaceButton.Click(viewWorkspace_OnClick);
            }
          }
        }
        // The trial panel is searched the same way, so a name present in both panels is removed
        // from both.
        if (this.strategyTrialList.Children.Count > 0)
        {
          var itensToRemove = this.strategyTrialList.Children.Cast<StrategyDownloadItem>().Where(
            searchItem => (string)searchItem.itemLabel.Tag == itemName).ToList();

          if (itensToRemove.Any())
          {
            foreach (StrategyDownloadItem item in itensToRemove.OfType<StrategyDownloadItem>())
            {
              lock (this.locker)
              {
                this.trialInfos.Remove(itemName);
                this.strategyTrialList.Children.Remove(item);
              }
              item.OnItemClicked -= new StrategyDownloadItem.ItemClicked(item_OnItemClicked);
              item.viewWorkspace.OnViewWorkspaceClick -= new ViewWorkspaceButton.Click(viewWorkspace_OnClick);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are logged and not passed to the caller.
        Log4NetHelper.LogInstance.Error("Unable to remove sub/trials from list", ex);
      }
    }

    public void Clear()
    {
      lock (this.locker)
      {
        // Empties both record lists and both panels in one locked step.
        this.subscriptionInfos.Clear();
        this.strategyList.Children.Clear();
        this.trialInfos.Clear();
        this.strategyTrialList.Children.Clear();
      }
    }

    private void Window_Loaded(object sender, EventArgs e)
    {
      // now we can do the deferred window activation
      if (this.showPending)
      {
        BringWindowToForeground();
      }
      // Cleared after the first load, so later Loaded events do nothing unless Show sets it again.
      this.showPending = false;
    }

    protected void BringWindowToForeground()
    {
      
      WindowInteropHelper wih = new WindowInteropHelper(this);
      IntPtr hwnd = wih.Handle;
      IntPtr hwndInsertAfter = new IntPtr(HWND_TOPMOST);
      IntPtr hwndInsertAfterNO = new IntPtr(HWND_NOTOPMOST);
      const UInt32 flags = SWP_NOSIZE | SWP_NOMOVE;

      
      // Sets WPF Topmost, then moves the native window into the topmost band and straight back
      // out. This lifts it above other windows without moving or resizing it, while the Topmost
      // property itself stays true.
      this.Topmost = true;
      BringWindowToTop(hwnd);
      SetWindowPos(hwnd, hwndInsertAfter, 0, 0, 0, 0, flags);
      SetWindowPos(hwnd, hwndInsertAfterNO, 0, 0, 0, 0, flags);
      
      BringWindowToTop(hwnd);
      
      

      // A minimized window is restored before activation so that it becomes visible.
      if (IsIconic(hwnd))
      {
        ShowWindow(hwnd, SW_RESTORE);
      }
      this.Activate();
    }

    
  }
}
