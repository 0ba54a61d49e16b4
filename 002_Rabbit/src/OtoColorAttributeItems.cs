/*
 * Passes an attribute change on to a list of OtoColorAttribute components, which can be collected
 * from direct children in Awake. HideItem paints every entry black and sets isHide, after which
 * ChangeAttribute ignores all further changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class OtoColorAttributeItems : MonoBehaviour {
    public List<OtoColorAttribute> colorAttributeList;
    public bool    setFromChildren;
    public bool    isHide;
    public bool isUpdateChildren;

	// Use this for initialization
	void Awake () {
	    if( setFromChildren == true ){
		if( colorAttributeList == null ){
		    colorAttributeList	= new List<OtoColorAttribute>();
		}

		// Iterating a Transform visits only direct children, so grandchildren's components are not
		// collected, and entries are appended to any list already assigned.
		foreach( Transform tr in this.transform ){
		    var coi	= tr.GetComponent<OtoColorAttribute>();
		    if( coi != null ){
			colorAttributeList.Add( coi );
		    }
		}

	    }
	}

    public void HideItem(){
	isHide	= true;
	for( int i = 0; i < colorAttributeList.Count; ++i ){
	    var coi	= colorAttributeList[ i ];
	    if( coi != null ){
		coi.SetColorNow( Color.black );
	    }
	}
    }

    public void ChangeAttribute( OtoAttribute.ATTRIB attribute, float alpha = float.MinValue ){
	if( isHide == true ){
	    return;
	}
	for( int i = 0; i < colorAttributeList.Count; ++i ){
	    var coi	= colorAttributeList[ i ];
	    if( coi != null ){
		coi.ChangeAttributeColor( attribute );
	    }
	}
    }
}
