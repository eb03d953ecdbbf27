/*
 * tells paid subscriptions from trials; Subscription is value 0.
 */
namespace QuadaRoAgentCommon.datacontracts.subscriptions
{
    public enum AssociationType
    {
        Subscription,
        Trial
    }
}
