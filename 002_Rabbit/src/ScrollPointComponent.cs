/*
 * Drives a row of page indicator dots: Init shows as many dots as there are pages, SwitchingPoint
 * highlights the dot for the current page, and AddSwitchingPoint clones extra dots from the first
 * one. After adding dots, it re-targets the background's anchors to the first and last dot. It
 * then asks whichever grid is set to lay the dots out again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary> 項目一覧ページ遷移点 </summary>
public class ScrollPointComponent : ButtonComponent
{
  public SpriteSwitchingComponent[] points;
  public UIGrid uiGrid = null;
  public SpeedGrid speedGrid = null;
  /// <summary>ポイントを包む背景のアンカー</summary>
  public UIWidget anchorBackGround;

  public void Init(int max)
  {
    // Dots with an index below max are shown and the rest hidden; a max above the array length
    // shows them all.
    for (int i = 0, typeMax = this.points.Length; i < typeMax; i++)
    {
      var point = this.points[i];
      UtilComponent.SetActive(point, i < max);
    }
  }

  public void SwitchingPoint(int index)
  {
    int max = this.points.Length;
    // An index outside the array leaves every dot unhighlighted.
    for (int i = 0; i < max; i++)
    {
      this.points[i].SetViewSpriteImage(i == index);
    }
  }

  /// <summary>ポイントを追加して調整</summary>
  public void AddSwitchingPoint(int makeCount)
  {
    if (points.Length == 0) //ポイントが０なら処理しない。
    {
      return; 
    }
    
    SpriteSwitchingComponent baseComponent = this.points[0];
    List<SpriteSwitchingComponent> pointList = new List<SpriteSwitchingComponent>();
    foreach (SpriteSwitchingComponent point in this.points)
    {
      pointList.Add(point);
    }
    for (int i = 0; i < makeCount; i++)
    {
      // Clones are placed under the first dot's parent and keep its scale.
      var newPoint = Object.Instantiate(baseComponent);
      newPoint.transform.parent = baseComponent.transform.parent;
      newPoint.transform.localScale = baseComponent.transform.localScale;
      pointList.Add(newPoint);
    }
    this.points = pointList.ToArray();

    // An offset of 0 keeps the anchors' current absolute offsets.
    this.UpdateBackgroundAnchors(0);
    
    //ポジションの再計算を押す 
    if (this.uiGrid != null) this.uiGrid.Reposition();
    else if (this.speedGrid != null) this.speedGrid.RepositionNow();
  }
  
  public void UpdateBackgroundAnchors(int offset)
  {
    if (this.anchorBackGround == null) 
    {
      return;
    }
    if (this.points.Length == 0) //ポイントが０なら処理しない。
    {
      this.anchorBackGround.SafeActive(false);
      return;
    }
    if (this.anchorBackGround)
    {
      this.anchorBackGround.leftAnchor.target = this.points[0].transform;
      this.anchorBackGround.rightAnchor.target = this.points[this.points.Length-1].transform;
      // Widens the background by offset on each side; zero or a negative value leaves the current
      // offsets.
      if (offset > 0)
      {
        this.anchorBackGround.leftAnchor.absolute = -offset;
        this.anchorBackGround.rightAnchor.absolute = offset;
      }
    }
  }

}
