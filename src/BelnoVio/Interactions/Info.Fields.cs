/*
 * Plain public fields of the partial Info class, holding one item's status, text, workspace
 * target, expiry, association type, trial end and minimum build.
 */
using System;
using QuadaRoAgentCommon.datacontracts.subscriptions;

namespace BelnoVio.Interactions
{
    public partial class Info
    {
        public Status status;
        public string name;
        public string description;
        public object tagData;
        public bool hasWorkspace;
        public object targetForWorkspace;
        public DateTime expiration;
        public int ID;
        public int count;
        public AssociationType association;
        public DateTime trialFinalization;
        public string MinBuild;
    }
}
