/*
 * Base for mediation extras: subclasses give a builder class name for each platform and fill a
 * string key-value map that only they can assign.
 */
using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        abstract public string AndroidMediationExtraBuilderClassName { get; }

        abstract public string IOSMediationExtraBuilderClassName { get; }

        public Dictionary<string, string> Extras { get; protected set; }
    }
}
