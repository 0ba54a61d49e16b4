/*
 * Holds a TweenPosition, a MoveListOption.MoveState and an index for other code to use; Update,
 * OnClick and Init have empty bodies, so it does nothing by itself.
 */
using UnityEngine;


public class TrackingObjectComponent : PrefabBehaviour
{
  public TweenPosition twposition;
  public MoveListOption.MoveState beforeState;
  public int idx;

  public void Update()
  {
  }

  public void OnClick()
  {
  }

  public void Init(MoveListOption moveListOpt)
  {
  }
}
