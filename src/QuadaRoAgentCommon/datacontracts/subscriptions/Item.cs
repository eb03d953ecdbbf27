using System.Collections.Generic;

namespace QuadaRoAgentCommon.datacontracts.subscriptions
{
    /// <summary>
    /// a subscribed or trial item, with its strategy versions from the oldest to the latest.
    /// </summary>
    public class Item
    {
        public List<Strategy> Versions { get; set; }
    }
}
