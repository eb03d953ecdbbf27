/*
 * Hierarchy of immutable context objects that carry an item's data into the list controls. Each
 * level adds readonly fields set only in its constructor. StrategyDownloadItemContext and
 * StrategyTrialExpiredContext add no fields, so their type alone chooses which item control they
 * belong to, StrategyDownloadItem or StrategyTrialExpiredItem.
 */
using System;
using QuadaRoAgentCommon.datacontracts.subscriptions;

namespace BelnoVio
{
    /// <summary>
    /// represents a minimal set of data common to all items of the list by context.
    /// it is used for the min build checking.
    /// </summary>
    public class ItemContext
    {
        /// <summary>
        /// StrategyDownloadItem compares this with the running build through
        /// GeneralUtils.CompareBuild.
        /// </summary>
        public readonly string minBuild;

        public ItemContext(string minBuild)
        {
            this.minBuild = minBuild;
        }
    }

    public class StrategyItemContext : ItemContext
    {
        public readonly AssociationType Association;
        /// <summary>
        /// The item controls use only its Date part, so the time of day is ignored.
        /// </summary>
        public readonly DateTime TrialFinalization;
        
        public StrategyItemContext(string minBuild, AssociationType association, DateTime trialFinalization) : base(minBuild)
        {
            Association = association;
            TrialFinalization = trialFinalization;
        }
    }

    public class ActiveStrategyItemContext : StrategyItemContext
    {
        /// <summary>
        /// StrategyDownloadItem copies this straight to viewWorkspace.ViewWorkspaceEnable after it
        /// has set up the other visibility states.
        /// </summary>
        public readonly bool IsViewWorkSpaceEnabled;
        public ActiveStrategyItemContext(string minBuild, AssociationType association, DateTime trialFinalization, bool isViewWorkSpaceEnabled) : base(minBuild, association, trialFinalization)
        {
            IsViewWorkSpaceEnabled = isViewWorkSpaceEnabled;
        }
    }

    public class StrategyDownloadItemContext : ActiveStrategyItemContext
    {
        public StrategyDownloadItemContext(string minBuild, AssociationType association, DateTime trialFinalization, bool isViewWorkSpaceEnabled) : base(minBuild, association, trialFinalization, isViewWorkSpaceEnabled)
        {
        }
    }

    public class StrategyTrialExpiredContext : StrategyItemContext
    {
        public StrategyTrialExpiredContext(string minBuild, AssociationType association, DateTime trialFinalization) : base(minBuild, association, trialFinalization)
        {
        }
    }
}
