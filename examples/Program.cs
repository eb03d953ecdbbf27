/*
 * Runs one of two demos picked by the first argument. With "trade", it fills a TestOrTradeUI with
 * two accounts, shows its selection UI, prints what was chosen and returns without starting a WPF
 * application. Otherwise it creates the Application, sets up an AgentUI, attaches console handlers
 * to its events and resets it. It then feeds it four sample items built by NewInfo, shows the
 * status bar and dashboard, and blocks in the message loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BelnoVio.Interactions;
using QuadaRoAgentCommon.datacontracts.subscriptions;

namespace BelnoVio.Example
{
    /// <summary>
    /// plays the agent program, the caller of AgentUI; started with the argument "trade", plays a trading
    /// platform, the caller of TestOrTradeUI.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // the match is exact and case-sensitive, so any other first argument, or none, falls
            // through to the agent demo.
            if (args.Length > 0 && args[0] == "trade")
            {
                var testOrTrade = new TestOrTradeUI();
                testOrTrade.Accounts = new List<string> { "Sim101", "Live001" };
                // the active account is one of the entries in Accounts.
                testOrTrade.ActiveAccount = "Live001";
                testOrTrade.ShowSelectionUI();
                Console.WriteLine("Selection: {0}, ActiveAccount: {1}, Confirmation: {2}, DoNotDisplayUIAgain: {3}",
                                  testOrTrade.Selection, testOrTrade.ActiveAccount, testOrTrade.Confirmation, testOrTrade.DoNotDisplayUIAgain);
                // returning here keeps the trade path from ever creating an Application or running
                // a message loop.
                return;
            }

            // WPF allows one Application per AppDomain, and it is created here before AgentUI so
            // that Run below can drive its windows.
            var application = new Application();
            var agentUI = new AgentUI();
            agentUI.InitStatusWindow();
            agentUI.OnRefreshSubscriptions += () => Console.WriteLine("OnRefreshSubscriptions");
            agentUI.OnDownloadsCompleted += () => Console.WriteLine("OnDownloadsCompleted");
            // the cast expects the Item that NewInfo put in tagData; any other tag throws here,
            // and Last() throws on an empty Versions list.
            agentUI.OnItemClicked += tag => Console.WriteLine("OnItemClicked: strategy {0}", ((Item)tag).Versions.Last().StrategyID);
            // the cast expects the Strategy that NewInfo put in targetForWorkspace.
            agentUI.OnWorkspaceClicked += tag => Console.WriteLine("OnWorkspaceClicked: strategy {0}", ((Strategy)tag).StrategyID);
            agentUI.OnUpdateWorkspaceButton += name => Console.WriteLine("OnUpdateWorkspaceButton: {0}", name);

            agentUI.Reset();
            // ids 1 to 4 are unique; only "Mean Reversion" gets trialDays 10, so its trial ends
            // ten days from now, and the fourth item goes through MarkItemAsExpiring instead.
            agentUI.MarkItemAsActive(NewInfo(1, "Trend Follower", AssociationType.Subscription, Status.Active, 0));
            agentUI.MarkItemAsActive(NewInfo(2, "Mean Reversion", AssociationType.Trial, Status.Active, 10));
            agentUI.MarkItemAsActive(NewInfo(3, "Breakout Scalper", AssociationType.Subscription, Status.Downloading, 0));
            agentUI.MarkItemAsExpiring(NewInfo(4, "Momentum Swing", AssociationType.Subscription, Status.Expiring, 0));

            agentUI.ShowStatusBar(true);
            agentUI.StatusBarUpdate(AgentUI.StatusBarInfoType.Info, new AgentUI.StatusBarInfo { message = "Subscriptions up to date" });
            agentUI.DashboardDialog.Show(true);
            Console.WriteLine("Close this console to quit.");
            // Run blocks until the application shuts down.
            application.Run();
        }

        private static Info NewInfo(int id, string name, AssociationType association, Status status, int trialDays)
        {
            var strategy = new Strategy();
            strategy.StrategyID = id;
            strategy.Builds = new List<string> { "1.0.0.0" };
            strategy.Association = association;
            // trialDays 0 puts the trial end at the current moment.
            strategy.TrialFinalization = DateTime.Now.AddDays(trialDays);

            var item = new Item();
            item.Versions = new List<Strategy> { strategy };

            var info = new Info(name, status);
            info.ID = id;
            info.association = association;
            info.trialFinalization = strategy.TrialFinalization;
            // DateTime.Now is read again here, so expiration is five days after a slightly later
            // instant than the trial end's base.
            info.expiration = DateTime.Now.AddDays(5);
            info.hasWorkspace = true;
            info.targetForWorkspace = strategy;
            info.tagData = item;
            info.MinBuild = "1.0.0.0";
            return info;
        }
    }
}
