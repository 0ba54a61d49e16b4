/*
 * Declares the high-score collect-event top panel, unchanged from its base.
 */
using UnityEngine;

public class CollectHSEventTopPanelController : CollectEventTopPanelController {

}
