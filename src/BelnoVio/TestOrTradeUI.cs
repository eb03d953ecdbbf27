/*
 * Bridge between a caller and AutoTradingWindow. The caller sets Accounts, ActiveAccount and
 * ParentWndHandle, then calls ShowSelectionUI. That method builds the window, gives it the native
 * parent, loads and preselects the accounts, and shows it modally. Afterwards it copies the user's
 * choice, account and checkbox states back into these properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using BelnoVio.Interactions;

namespace BelnoVio
{
    public class TestOrTradeUI
    {
        // shown on the UIView
        public string ActiveAccount { get; set; }

        public enum UIOption  {Test, Trade} ;
        public   UIOption  Selection { get; set; }

        public bool Confirmation { get; set; }
        
        // indicates whether or not the selection ui should be shown again.
        public bool DoNotDisplayUIAgain { get; set; } 
        public System.IntPtr ParentWndHandle { get; set; }

        public List<string> Accounts { get; set; }

        public void  ShowSelectionUI()
        {      
            var autoTradingWindow = new AutoTradingWindow();
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(autoTradingWindow);
            // Owning the window by a raw handle keeps it in front of a parent that may not be a
            // WPF window.
            windowInteropHelper.Owner = ParentWndHandle;            

            // Accounts must be set; a null list throws here.
            foreach (string accountName in Accounts)
            {
                autoTradingWindow.AddAccount(accountName);
            }

            autoTradingWindow.SelectAccount(ActiveAccount);

            // Blocks until the window closes, so the reads below see the final state.
            autoTradingWindow.ShowDialog();

            this.Selection = autoTradingWindow.Selection;
            // Overwrites the caller's value, and becomes null if nothing is selected.
            this.ActiveAccount = autoTradingWindow.GetSelectedAccount();
            this.Confirmation = autoTradingWindow.GetConfirmation();
            this.DoNotDisplayUIAgain = autoTradingWindow.GetDoNotDisplayAgain(); 
        }
    }
}
