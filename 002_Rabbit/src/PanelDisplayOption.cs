/*
 * Holds the display settings for one panel. Each subclass supplies PanelId, which also selects the
 * prefab path from PREFAB_PATH.PANELS, and overrides any of the virtual flags whose defaults
 * appear here. PanelController reads these settings for back-button handling, sound banks to
 * preload, skipping sub-tutorials and what to do when a download fails.
 */
using System.Collections.Generic;

/// <summary>
/// パネル固有の表示オプション設定
/// </summary>
public abstract class PanelDisplayOption : DisplayOption
{
  public abstract APP_DEFINE.PANEL_ID PanelId { get; }
  
  protected PanelDisplayOption()
  {
  }
  
  /// <summary>
  /// The param argument is not read here.
  /// </summary>
  protected PanelDisplayOption(AppData param)
  {
  }

  public override string prefabPath
  {
    get{ return PREFAB_PATH.PANELS[this.PanelId]; }
  }

  public virtual APP_DEFINE.BGM_ID BgmId
  {
    get { return APP_DEFINE.BGM_ID.DEFAULT; }
  }

  public virtual string Title
  {
    get{ return string.Empty; }
  }

  public virtual bool HasTitle
  {
    get{ return true; }
  }

  public virtual bool ActiveBackButton
  {
    get{ return true; }
  }

  public virtual bool HasBackAction
  {
    get{ return false; }    
  }

  public virtual bool KeepHeaderAndFooter
  {
    get{ return false; }
  }

  public virtual bool HasHeader
  {
    get{ return true; }
  }

  public virtual bool ActiveCurrecy
  {
    get{ return false; }
  }

  public virtual bool HasFooter
  {
    get{ return true; }
  }
  
  public virtual List<string> PreloadAcbFiles
  {
    // Returns a new empty list on each read. PanelController checks it for null, but with this
    // default nothing is queued.
    get{ return new List<string>();}
  }
  
  public virtual bool IsClosable
  {
    get{ return false; }
  }
  
  public virtual bool AndroidBackKeyEnabled
  {
    get{ return true; }
  }
  
  /// <summary>
  /// Only subclasses can set it. When true, CallSubTutorial returns at once.
  /// </summary>
  public bool SkipSubTutorial{ get; protected set;}

  /// <summary>
  /// Backing value for CanBackFromFileDownload, set through SetBackFromFileDownload. A subclass
  /// that overrides the getter ignores it.
  /// </summary>
  protected bool elp = false;
  public virtual bool CanBackFromFileDownload
  {
    get{ return this.elp; }
  }
  public void SetBackFromFileDownload( bool value )
  {
    this.elp = value;
  }

  /// <summary>
  /// Loads the panel prefab described by this option under the given parent.
  /// </summary>
  public virtual PanelController LoadPanelController( UnityEngine.Transform parent )
  {
    return PrefabBehaviour.Load<PanelController>( this, parent );
  }
}
