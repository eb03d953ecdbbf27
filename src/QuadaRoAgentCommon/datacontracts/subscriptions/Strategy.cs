using System;
using System.Collections.Generic;

namespace QuadaRoAgentCommon.datacontracts.subscriptions
{
    /// <summary>
    /// one version of a strategy, with the builds of the platform it requires.
    /// </summary>
    public class Strategy
    {
        public int StrategyID { get; set; }

        public List<string> Builds { get; set; }

        public AssociationType Association { get; set; }

        public DateTime TrialFinalization { get; set; }
    }
}
