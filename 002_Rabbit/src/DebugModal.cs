/*
 * Modal dialog that sets its title and body, scales itself in, and on close runs an optional
 * callback before destroying its own GameObject. One overload takes ready-made text. The other
 * builds a chart report from note counts and attribute rates.
 */
using UnityEngine;
using System;

public class DebugModal : MonoBehaviour {

    public OtoScaleTo scaleTo;

    public UILabel labelTitle;
    public UILabel labelText;

    private Action callback;

    public void InitModal(string title, string text, System.Action callback)
    {
        labelTitle.text = title;
        labelText.text = text;

        this.callback = callback;
        scaleTo.SetScaleTo(1f);
    }

    /// <summary>
    /// Builds three sections: marker counts, point counts and attribute ratios. Long, long-flick
    /// and slide notes count twice in the marker total.
    /// </summary>
    public void InitModal(string title, System.Action callback,
                  int numNormalNote = 0, int numFlickNote = 0, int numLongNote = 0, 
                  int numLongFlick = 0, int numSlideNote = 0, int numSlideTurn = 0,
                  int sameNoteAll = 0, int sameNoteNN = 0, int sameNoteNS = 0, int sameNoteNF = 0, 
                  int redRate = 0, int greenRate = 0, int blueRate = 0)
    {
        string numberF = "{0}";
        // Example: 10 normal, 2 flick, 3 long, 1 long flick and 2 slide notes give a marker total
        // of 10 + 2 + 6 + 2 + 4 = 24, a long line of 4 and a flick line of 3. Normal points are 10
        // + 6 + 1 + 4 = 21, so each long flick adds one normal point and one flick point.
        string text = "---------指譜チェック用-------------" + "\n"
                    + "マーカー総数:      " + string.Format(numberF, (numNormalNote + numFlickNote + (numLongNote*2) + (numLongFlick*2) + (numSlideNote*2))) + "\n"
                    + "通常マーカー:      " + string.Format(numberF, numNormalNote) + "\n"
                    + "ロングマーカー:    " + string.Format(numberF, (numLongNote + numLongFlick)) + "\n"
                    + "スライド:\n"
                    + "  総数:             " + string.Format(numberF, numSlideNote) + "\n"
                    + "  曲がり角:       " + string.Format(numberF, numSlideTurn) + "\n"
                    + "フリック:         " + string.Format(numberF, (numFlickNote + numLongFlick)) + "\n"
                    + "同時押し:\n"
                    + "   NN:           " + string.Format(numberF, sameNoteNN) + "\n"
                    + "   NS:           " + string.Format(numberF, sameNoteNS) + "\n"
                    + "   NF:           " + string.Format(numberF, sameNoteNF) + "\n"
                    + "  ALL:          " + string.Format(numberF, sameNoteAll) + "\n\n"

                    + "\n"

                    + "---------得点チェック用-------------" + "\n"
                    + "通常ポイント:" + string.Format(numberF, (numNormalNote + (numLongNote*2) + numLongFlick + (numSlideNote*2))) + "\n"
                    + "フリック:" + string.Format(numberF, (numFlickNote + (numLongFlick))) + "\n"
                    + "スライド角:" + string.Format(numberF, (numSlideTurn)) + "\n"

                    + "\n---------属性比率-----------\n"
                    + "赤:" + redRate + "\n"
                    + "青:" + blueRate + "\n"
                    + "緑:" + greenRate;


        labelTitle.text = title;
        labelText.text = text;

        scaleTo.SetScaleTo(1f);
        this.callback = callback;
    }

    public void OnPushClose()
    {
        // The callback runs while the modal still exists, and Destroy then removes it, so each
        // modal is used once.
        if (callback != null)
        {
            callback();
        }
        Destroy(gameObject);
    }

}
