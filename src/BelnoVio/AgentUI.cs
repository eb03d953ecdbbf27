/*
 * Wraps one shared Dashboard window and its child dialogs, re-raising their clicks and refresh
 * requests as this class's own events and driving what they display. InitStatusWindow wires the
 * dashboard's events to private handlers that forward to OnRefreshSubscriptions, OnItemClicked,
 * OnWorkspaceClicked and OnUpdateWorkspaceButton. StatusBarUpdate sets the status bar icons and
 * stores the latest StatusBarInfo, which the details link and the connection issue dialog read
 * back. The MarkItemAs methods add items to the dashboard, then call DownloadCheck, which shows or
 * hides a popup based on the dashboard's download count.
 */
using System;

using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;


using QuadaRo.Patching.UI;

using com.quadaro.commons;

using BelnoVio.Interactions;
using BelnoVio.Properties;

namespace BelnoVio
{
	public class AgentUI
	{
      public const string STR_NoSubscriptionsFound = "No subscriptions found";
		/// <summary>
		/// Static, so every AgentUI instance and the static ShowUpdateManager share this one
		/// dashboard.
		/// </summary>
		private static Dashboard dashboard = new Dashboard();
      

    	public event RefreshSubscriptions OnRefreshSubscriptions;
      public event DownloadsCompleted OnDownloadsCompleted;
      public event ItemClicked OnItemClicked;
		public event WorkspaceClicked OnWorkspaceClicked;
		
		public event UpdateWorkspaceButtonAsync OnUpdateWorkspaceButton;
		
		public bool PromptUserWithStatusDialog { get; set; }
		
		public void InitStatusWindow()
		{
      	// Each call adds another set of subscriptions, so calling this twice would forward every
      	// dashboard event twice.
      	dashboard.OnRefreshSubscriptions += new Dashboard.RefreshSubscriptions(dashboard_OnRefreshSubscriptions);

         dashboard.statusBar.OnClickDetails += new StatusBarControl.ClickDetails(statusBar_OnClickDetails);

         dashboard.OnItemClicked += new StrategyDownloadItem.ItemClicked(dashboard_OnItemClicked);

			dashboard.OnViewWorkspaceClicked += new ViewWorkspaceButton.Click(dashboard_OnViewWorkspaceClicked);
			
         // The versions and download dialog clicks, like the dashboard's view workspace button,
         // all end up in OnWorkspaceClicked with the tag passed through unchanged.
         dashboard.versionsDialog.OnClick += new ViewWorkspaceButton.Click(versionsDialog_OnClick);
         dashboard.downloadDialog.OnClick += new ViewWorkspaceButton.Click(downloadDialog_OnClick);

			dashboard.OnUpdateWorkspaceButton += new Dashboard.UpdateWorkspaceButtonAsync(UpdateViewWorkspaceButtomAsync);
		}

      private void downloadDialog_OnClick(object tag)
      {
         if (OnWorkspaceClicked != null)
            OnWorkspaceClicked(tag);
      }

      private void versionsDialog_OnClick(object tag)
      {
         if (OnWorkspaceClicked != null)
            OnWorkspaceClicked(tag);
      }

		private void dashboard_OnViewWorkspaceClicked(object tag)
		{
			if (OnWorkspaceClicked != null)
				OnWorkspaceClicked(tag);
		}

      void dashboard_OnItemClicked(object tag)
      {
         if (OnItemClicked != null)
            OnItemClicked(tag);
      }

      public IUIDialog DownloadDialog
      {
         get { return dashboard.downloadDialog; }
      }

      public IUIDialog VersionsDialog
      {
         get { return dashboard.versionsDialog; }
      }

      public IUIDialog TrialExpirationDialog
      {
         get { return dashboard.trialExpirationDialog; }
      }

      public IUIDialog DashboardDialog
      {
         get { return dashboard; }
      }
 
      void statusBar_OnClickDetails()
		{
         // The details link is made visible only by an Alert update, and StatusBarUpdate stores
         // the current StatusBarInfo in its Tag, so this shows the most recent alert.
         ShowStatusDialog((StatusBarInfo)dashboard.statusBar.statusBarLink.Tag);
		}

      private void ShowStatusDialog(StatusBarInfo barInfo)
      {      	
      	// All dialogs are hidden first, so for a hint that matches no case, such as "Working
      	// Offline", the method ends with none of them shown.
      	HideDialogs();
      	
         switch (barInfo.hint)
         {

            // The three error hints share one block through empty case labels: the hint becomes
            // the caption, details the body text and error the technical text of the connection
            // issue dialog.
            case "Authentication Error":
               
            case "Download Error":
               
            case "Connection Problem":
            {
               	dashboard.connectionIssue.caption.Content = barInfo.hint;
						dashboard.connectionIssue.Visibility = Visibility.Visible;
						dashboard.connectionIssue.details.Text = barInfo.details;
						dashboard.connectionIssue.techEdit.Text = barInfo.error;
               	
               break;
            }
            
            case "Working Offline":
               break;
         }
      }

      void dashboard_OnRefreshSubscriptions()
      {
         // Arms a one-shot prompt: the next Alert passed to StatusBarUpdate opens the status
         // dialog and clears this flag again.
         PromptUserWithStatusDialog = true;
         
         if (OnRefreshSubscriptions != null)
            OnRefreshSubscriptions();
      }
		
		/// <summary>
		/// Each flag is true while its animation is playing or waiting to play; the Completed
		/// handlers use them to start a request that arrived while the opposite storyboard was
		/// running.
		/// </summary>
		protected bool storyboardShowRunning = false;
		protected bool storyboardHideRunning = false;
		
		Storyboard statusBarOnShowStoryboard;
      public void statusBarOnShowStoryboard_Completed(object sender, EventArgs e)
      {
      	storyboardShowRunning = false;
      	// Example: hide is requested while show plays, so hide waits; when show completes, this
      	// starts the pending hide.
      	if(storyboardHideRunning)
      		statusBarOnHideStoryboard.Begin();
      }
      
      Storyboard statusBarOnHideStoryboard;
      public void statusBarOnHideStoryboard_Completed(object sender, EventArgs e)
      {
      	storyboardHideRunning = false;
      	if(storyboardShowRunning)
      		statusBarOnShowStoryboard.Begin();
      }
      
      public void ShowStatusBar(bool show) 
		{
			if(dashboard == null) return;
			
			if(show)
			{
				if(statusBarOnShowStoryboard == null)
				{
					statusBarOnShowStoryboard = (Storyboard)dashboard.FindResource("OnShowStatusBar");
   				statusBarOnShowStoryboard.Completed += statusBarOnShowStoryboard_Completed;
				}
				
				// A show is queued only while the bar is hidden; if the hide storyboard is still
				// running, the hide Completed handler starts it later.
				if(dashboard.statusBar.Visibility == Visibility.Hidden)
				{
					storyboardShowRunning = true;
					if(!storyboardHideRunning)					
						statusBarOnShowStoryboard.Begin();	
				}
			}else{
				
				if(statusBarOnHideStoryboard == null)
				{
					statusBarOnHideStoryboard = (Storyboard)dashboard.FindResource("OnHideStatusBar");
					statusBarOnHideStoryboard.Completed += statusBarOnHideStoryboard_Completed;
				}
				
				// Unlike showing, hiding does not check current visibility, so every hide request
				// queues or starts the hide storyboard.
				storyboardHideRunning = true;
				if(!storyboardShowRunning)					
					statusBarOnHideStoryboard.Begin();	
			}
			
      }

      public void StatusBarUpdate(StatusBarInfoType type, StatusBarInfo barInfo)
      {
          if (dashboard == null)
              return;

          // The message is always shown and the three icons are reset to hidden, so each update
          // replaces the previous icon state before its type re-enables its own icons.
          dashboard.statusBar.statusBarText.Content = barInfo.message;
          dashboard.statusBar.statusBarText.Visibility = Visibility.Visible;

          dashboard.statusBar.statusBarSync.Visibility = Visibility.Hidden;
          dashboard.statusBar.statusBarAlert.Visibility = Visibility.Hidden;
          dashboard.statusBar.statusBarLink.Visibility = Visibility.Hidden;

          switch (type)
          {
              case StatusBarInfoType.Processing:
                  dashboard.statusBar.statusBarSync.Visibility = Visibility.Visible;
                  break;

              case StatusBarInfoType.Alert:
                  dashboard.statusBar.statusBarAlert.Visibility = Visibility.Visible;
                  dashboard.statusBar.statusBarLink.Visibility = Visibility.Visible;

					// Only the first alert after a user refresh opens the dialog; later alerts
					// just show the link, which the user can click to open it.
					if (PromptUserWithStatusDialog)
					{
					    PromptUserWithStatusDialog = false;
						ShowStatusDialog(barInfo);
					}
                  
                  break;

              // WorkingOffline has no case of its own, so, like Info, it shows only the message
              // with no icon or link.
              default:
              case StatusBarInfoType.Info:
                  break;
          }

          // Stored for every type, so the details link always refers to the latest update even
          // while it is hidden.
          dashboard.statusBar.statusBarLink.Tag = barInfo;
      }

		public void HideDialogs()
		{
			dashboard.connectingDialog.Visibility = Visibility.Hidden;
			dashboard.welcomeDialog.Visibility = Visibility.Hidden;
			dashboard.connectionIssue.Visibility = Visibility.Hidden;
		}
		
		public void ShowDialog(string caption, string content, string advancedContent)
		{
			if(dashboard == null) return;
		   	
         // Only this exact caption has an effect, replacing any open dialog with the welcome
         // dialog; any other caption leaves the dashboard unchanged.
         if (caption == STR_NoSubscriptionsFound)
         {
            HideDialogs();
            ShowWelcomeDialog(true);
         }
		}
		
		public void ShowWelcomeDialog(bool show) 
		{
			if(dashboard != null)
			{
				dashboard.welcomeDialog.Visibility = show ? Visibility.Visible : Visibility.Hidden;
			}
		}
		
		public void ShowConnectingDialog(bool show) 
		{
			if(dashboard != null)
			{
				dashboard.connectingDialog.Visibility = show ? Visibility.Visible : Visibility.Hidden;
			}
		}

      public bool IsConnectingDialogVisible()
      {
          return dashboard.connectingDialog.Visibility == Visibility.Visible;
      }

      public void ShowWorkOfflineDialog(bool show)
      {
          if (dashboard != null)
          {
              // Showing the offline dialog first hides the other dialogs and the download popup;
              // hiding it changes only its own visibility.
              if (show == true)
              {
                  HideDialogs();

                  if (downloadWindow != null)
                  {
                      downloadWindow.Hide();
                  }
              }

            Log4NetHelper.LogInstance.DebugFormat("Changing offline dialog visibility to: {0}", show);
              dashboard.workingOfflineDialog.Visibility = show ? Visibility.Visible : Visibility.Hidden;
          }
      }
		
		public PopupWindow downloadWindow = null;
		
		public void Reset()
		{
			DashboardDialog.Clear();

         if (downloadWindow != null)
         {
            downloadWindow.Hide();
         }

			dashboard.connectingDialog.Visibility = Visibility.Visible;
         dashboard.welcomeDialog.Visibility = Visibility.Hidden;
		}
		
		void DownloadCheck()
		{
			try
			{
				if(dashboard != null)
				{
					// With no downloads, an existing popup is hidden and OnDownloadsCompleted is
					// raised; this repeats on every check that finds zero, even when the popup is
					// already hidden, and nothing is raised if no popup was ever created.
					if(dashboard.DownloadCount() == 0 )
					{
						if(downloadWindow != null)
						{
							downloadWindow.Hide();
                     if (OnDownloadsCompleted != null)
                        OnDownloadsCompleted();
						}
					}else{
						// Otherwise the popup is created on first need, with its click wired to
						// open the dashboard, and shown if not already visible.
						if(downloadWindow  == null)
						{
							downloadWindow  = new PopupWindow();
							downloadWindow.OnClick += new PopupWindow.Click(downloadWindow_OnClick);
						}
						
						if(!downloadWindow.IsVisible)
							downloadWindow.Show();
					}
				}
			}catch(Exception e)
			{
				Log4NetHelper.LogInstance.Error("Error during download check", e);
			}
		}
		
		void downloadWindow_OnClick()
		{
			DashboardDialog.Show(true);
		}
      
      
      public void RemoveItem(string strategyName)
      {
      	if(dashboard != null)
      	{
				dashboard.Remove(strategyName);
				DownloadCheck();
      	}
      }
      
		public void MarkItemAsActive(Info itemInfo)
		{		
			try
			{ 
				// Hides the connecting, welcome and connection issue dialogs before adding, so the
				// item list is what the user sees; the expiring and expired variants below follow
				// the same steps.
				HideDialogs();

				Log4NetHelper.LogInstance.DebugFormat("Mark itemInfo; {0} as active, with status: {1}", itemInfo.name, itemInfo.status.ToString());
				DashboardDialog.Add(itemInfo);

				DownloadCheck();
			}
			catch (Exception e)
			{
				Log4NetHelper.LogInstance.Error("Error marking item as active", e);
			}
		}
		
		public void MarkItemAsExpiring(Info itemInfo)
		{
			try 
			{ 
				HideDialogs();
				DashboardDialog.Add(itemInfo);
				DownloadCheck();
			}
			catch (Exception e)
			{
				Log4NetHelper.LogInstance.Error("Error marking item as expiring", e);
			}
		}
		
		public void MarkItemAsExpired(Info itemInfo)
		{
			try 
			{ 
				HideDialogs(); 
				DashboardDialog.Add(itemInfo);
				DownloadCheck();
			}
			catch (Exception e)
			{
				Log4NetHelper.LogInstance.Error("Error marking item as expired", e);
			}
		}
		
		public void UpdateViewWorkspaceButtomAsync(StrategyDownloadItem item)
		{
			// A null item is ignored; otherwise the label's Tag, cast to string, is passed on as
			// the item name.
			if(item != null)
				if(OnUpdateWorkspaceButton != null)
					OnUpdateWorkspaceButton((string)item.itemLabel.Tag);
		} 
		
		public static void ShowSubscriptionPage(int strategyId)
		{
			// The id is appended right after the setting's text: for id 42 the page opened is the
			// setting followed by "42&mustAuthenticate=true".
			ShowPage(Settings.Default.versionPageUri + strategyId + "&mustAuthenticate=true");
		}
		
		public static void ShowNewVersionPage()
		{
			ShowPage(Settings.Default.DownloadPlatformUri);
		}
		
		public static void ShowUpdateManager()
		{
			UpdateView updateView = new UpdateView();			
			// The dashboard's window handle becomes the owner passed to the update view;
			// WindowInteropHelper yields a zero handle if that window has not been created yet.
			WindowInteropHelper helper = new WindowInteropHelper(dashboard);
			updateView.DisplayView(false, helper.Handle, 0);
		}
		
		public static void ShowPage(string url)
		{
			ProcessStartInfo info = new ProcessStartInfo(url);
			Process.Start(info);
		}


		public delegate void DownloadsCompleted();
      public delegate void ItemClicked(object tag);
		public delegate void RefreshSubscriptions();
   	/// <summary>
   	/// hint picks the ShowStatusDialog branch, message is the status bar text, and details and
   	/// error fill the connection issue dialog.
   	/// </summary>
   	public struct StatusBarInfo
   	{
   		public string hint;
   		public string message;
   		public string details;
   		public string error;
   	}
   	
    	public enum StatusBarInfoType
    	{
			Info,
      	Processing,
			Alert,
			WorkingOffline
		}
		public delegate void UpdateWorkspaceButtonAsync(string itemName);
		public delegate void WorkspaceClicked(object tag);
	}
}
