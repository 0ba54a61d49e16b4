/*
 * On Awake, sets the render queue to rQueue for the materials of this object and its direct
 * children. Each of these objects needs a Renderer.
 */
using UnityEngine;

public class RenderFrontThanNGUI : ContentsBehaviour {

    public int rQueue = 4000;

    public override void Awake(){
        GetComponent<Renderer>().material.renderQueue = rQueue;

        var parent = transform;

       for(var i=0; i<parent.childCount; i++){
            parent.GetChild(i).gameObject.GetComponent<Renderer>().material.renderQueue = rQueue;
        }
    }
}
