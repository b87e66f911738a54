/*
 * Collects detection rules in the order they are added, with no check for duplicates. The property
 * hands out the internal list itself, so callers that add to it or clear it change the group
 * directly.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Detection
{
    public class DetectionRulesGroup
    {
        private List<DetectionRule> _detectionRulesGroup;

        public DetectionRulesGroup ()
        {
            _detectionRulesGroup = new List<DetectionRule> ();
        }

        public void AddDetectionRule (DetectionRule detectionRule)
        {
            _detectionRulesGroup.Add (detectionRule);
        }

        public List<DetectionRule> ListOfDetectionRules
        {
            get { return _detectionRulesGroup; }
        }
    }
}
