using UnityEngine;


/// <summary>
/// タップした時に出現するボタンを制御する
/// </summary>
public class TapViewController : PanelController
{
  /// <summary>タップした時に出現する波 </summary>
  public Transform tapWave;
  /// <summary>キラッていうUIのアニメーション</summary>
  public Animator	anim;
  ///<summary> タップしたら出るパーティクル</summary>
  public ParticleSystem particle ;
  /// <summary> ドラッグ判定 タップ時からドラッグしていない場合にドラッグされてるフラグがたつ</summary>
  bool draggingFlg ;
  /// <summary> 持続時間を測定するクラス </summary>
  TimeMeasurement timeMeasurement = new TimeMeasurement();
  /// <summary>
  /// Destroys the effect once more than 0.7 s has passed since the last reset, unless a drag is in
  /// progress.
  /// </summary>
  public void Update(){
    //ドラッグされていない && 一定時間以上経過した時
    if( !draggingFlg && timeMeasurement.CheckTime("tap") > 0.7f )
    {
        timeMeasurement.Reset("tap");
        Destroy(gameObject);
    }
  }
  /// <summary> ドラッグスタート</summary>
  public void DragStart(){
    draggingFlg = true;
    timeMeasurement.Reset("tap");
  }
  /// <summary>ドラッグエンド</summary>
  public void DragEnd(){
    // Stops emitting new loops so the particles already emitted can finish.
    particle.loop = false;
    draggingFlg = false;
  }
}
