/*
 * Fades the color of a primary UIWidget or SpriteRenderer, plus extra widget and renderer lists,
 * from a start color to ColorTo. SetColor records the target and hands timing to the transition
 * base, which drives ChangeParamator with a rate. EndTransition then makes the target the new
 * start. SetColorNow skips the fade and writes the color to every target at once, keeping the
 * current alpha.
 */
using UnityEngine;

public class OtoColorTo : TransitionParamatorBase {
    public UIWidget	    myWidget;
    public SpriteRenderer   myRenderer;

    public Color    ColorTo;

    /// <summary>
    /// Start color of the fade; EndTransition and SetColorNow update it so the next fade begins
    /// where the last one ended.
    /// </summary>
    private Color preColor;

    public UIWidget[]	widgetList;

    public SpriteRenderer[] rendererList;

    public void SetColor( Color color, System.Action<TransitionParamatorBase> endCallBack = null ){
	ColorTo	= color;
	SetTransition( endCallBack );
    }
    
    public void SetColorNow( Color color ){
	color.a = GetColor().a;
	ColorTo = color;
	if( myWidget != null ){
	    myWidget.color	= color;
	}
	if( myRenderer != null ){
	    myRenderer.color	= color;
	}
	for( int i = 0; i < widgetList.Length; ++i ){
	    var wi	= widgetList[ i ];
	    if( wi != null ){
		wi.color    = color;
	    }
	}
	for( int i = 0; i < rendererList.Length; ++i ){
	    var ri	= rendererList[ i ];
	    if( ri != null ){
		ri.color    = color;
	    }
	}
	preColor	= color;
    }

    protected virtual void Awake(){
	if( myWidget == null ){
	    myWidget	= GetComponent<UIWidget>();
	}
	if( myRenderer == null ){
	    myRenderer	= GetComponent<SpriteRenderer>();
	}

	preColor	= GetColor();
	ColorTo	    = preColor;
    }

    /// <summary>
    /// The widget wins over the renderer when both exist, and white is returned when neither is
    /// set.
    /// </summary>
    protected Color GetColor(){
	if( myWidget != null ){
	    return myWidget.color;
	}
	if( myRenderer != null ){
	    return myRenderer.color;
	}
	return Color.white;
    }

    public void SetAlpha( float alpha ){
	Color color = Color.white;
	if( myWidget != null ){
	    color	= myWidget.color;
	    color.a	= alpha;
	    myWidget.color	= color;
	}
	else if( myRenderer != null ){
	    color	= myRenderer.color;
	    color.a	= alpha;
	    myRenderer.color	= color;
	}
	for( int i = 0; i < widgetList.Length; ++i ){
	    var wi  = widgetList[ i ];
	    color   = wi.color;
	    color.a = alpha;
	    wi.color= color;
	}
	for( int i = 0; i < rendererList.Length; ++i ){
	    var ri  = rendererList[ i ];
	    color   = ri.color;
	    color.a = alpha;
	    ri.color= color;
	}
	ColorTo.a   = alpha;
    }

    protected override void ChangeParamator( float rate ){
	base.ChangeParamator(rate);

	// Linear blend of all four channels, alpha included; at rate 0.25 the result is 75% preColor
	// plus 25% ColorTo.
	Color c	    = (1f - rate) * preColor + rate * ColorTo;

	if( myWidget != null ){
	    myWidget.color    = c;
	}
	if( myRenderer != null ){
	    myRenderer.color    = c;
	}
	for( int i = 0; i < widgetList.Length; ++i ){
	    var wi	= widgetList[ i ];
	    if( wi != null ){
		wi.color    = c;
	    }
	}
	for( int i = 0; i < rendererList.Length; ++i ){
	    var ri	= rendererList[ i ];
	    if( ri != null ){
		ri.color    = c;
	    }
	}
    }

    protected override void EndTransition(){
	preColor    = ColorTo;
	base.EndTransition();
    }
}
