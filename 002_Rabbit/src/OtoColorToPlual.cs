/*
 * Runs the same fade as the single-target color transition, but only over arrays of widgets and
 * renderers. The first element of each array, found in Awake, is the one read back for the current
 * color, with the widget preferred. SetColorNow keeps that color's alpha and writes to every
 * non-null entry. EndTransition makes the target the start of the next fade.
 */
using UnityEngine;

public class OtoColorToPlual : TransitionParamatorBase {

    public UIWidget[]		myWidgetList;
    public SpriteRenderer[]     myRendererList;

    private UIWidget		mainWidet;
    private SpriteRenderer	mainRenderer;

    public Color    ColorTo;

    private Color   preColor;

    public void SetColor( Color color, System.Action<TransitionParamatorBase> endCallBack = null ){
	ColorTo	= color;
	SetTransition( endCallBack );
    }

    public void SetColorNow( Color color ){
	color.a = GetColor().a;
	ColorTo = color;
	for( int i = 0; i < myWidgetList.Length; ++i ){
	    var widget	= myWidgetList[ i ];
	    if( widget != null ){
		widget.color	= color;
	    }
	}

	for( int i = 0; i < myRendererList.Length; ++i ){
	    var renderer    = myRendererList[ i ];
	    if( renderer != null ){
		renderer.color	= color;
	    }
	}
	preColor = color;
    }

    protected virtual void Awake(){
	// An empty array leaves its main reference null, so GetColor falls back to the other array's
	// first entry or to white.
	mainWidet	= myWidgetList.Length <= 0 ? null : myWidgetList[ 0 ];
	mainRenderer	= myRendererList.Length <= 0 ? null : myRendererList[ 0 ];

	preColor	= GetColor();
	ColorTo	= preColor;
    }

    protected Color GetColor(){
	if( mainWidet != null ){
	    return mainWidet.color;
	}
	if( mainRenderer != null ){
	    return mainRenderer.color;
	}
	return Color.white;
    }

    protected override void ChangeParamator( float rate ){
	base.ChangeParamator( rate );

	Color c = (1f - rate) * preColor + rate * ColorTo;

	for( int i = 0; i < myWidgetList.Length; ++i ){
	    var widget	= myWidgetList[ i ];
	    widget.color    = c;
	}

	for( int i = 0; i < myRendererList.Length; ++i ){
	    var renderer    = myRendererList[ i ];
	    renderer.color  = c;
	}
    }

    protected override void EndTransition(){
	preColor    = ColorTo;
	base.EndTransition();
    }
}
