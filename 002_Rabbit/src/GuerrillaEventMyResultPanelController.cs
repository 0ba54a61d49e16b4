/*
 * Declares a PanelController subclass that adds no members of its own, so all its behaviour comes
 * from PanelController.
 */
using UnityEngine;

public class GuerrillaEventMyResultPanelController : PanelController
{
}
