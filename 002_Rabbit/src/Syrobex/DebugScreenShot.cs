/*
 * Component that saves a screenshot whenever F2 is pressed, naming the file from the local time
 * down to seconds.
 */
using UnityEngine;

namespace Syrobex
{
    public class DebugScreenShot : MonoBehaviour
    {
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.F2))
            {
                string fileName = System.DateTime.Now.ToString("yyyyMMdd-HHmmss");

                Application.CaptureScreenshot(fileName + ".png");
            }
        }
    }
}
