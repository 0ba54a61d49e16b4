/*
 * Makes an NGUI root compute its virtual height and pixel-size adjustment from the safe area
 * instead of the full screen. Flexible scaling clamps the safe area's height between minimumHeight
 * and maximumHeight while keeping its aspect. FitHeight divides the manual height by a ratio from
 * AppScreenManager, and the other constraints compare the design aspect with the safe area's
 * aspect.
 */
using UnityEngine;

public class UIRootSupportSafeArea : UIRoot
{
    public override int activeHeight
    {
        get
        {
            Scaling activeScaling = this.activeScaling;
            if (activeScaling == Scaling.Flexible)
            {
                // IPhone Safearea補正、IPhoneX向けに幅を調整する。
                var clampedSize = AppScreenManager.safeAreaSize;
                float xRatio = clampedSize.x / clampedSize.y;

                if (clampedSize.y < this.minimumHeight)
                {
                    clampedSize.y = (float)this.minimumHeight;
                    clampedSize.x = clampedSize.y * xRatio;
                }
                else if (clampedSize.y > this.maximumHeight)
                {
                    clampedSize.y = (float)this.maximumHeight;
                    // Width scales with the height so the aspect holds; a 2436x1125 safe area with
                    // maximumHeight 1080 becomes about 2339x1080.
                    clampedSize.x = clampedSize.y * xRatio;
                }


                // With shrinkPortraitUI on and an area taller than wide, the height is divided by
                // the width-to-height ratio.
                int height = Mathf.RoundToInt(!shrinkPortraitUI || !(clampedSize.y > clampedSize.x) ? clampedSize.y : clampedSize.y / xRatio);
                return !adjustByDPI ? height : NGUIMath.AdjustByDPI(height);
            }
            Constraint constraint = this.constraint;
            if (constraint == Constraint.FitHeight)
            {
                // IPhoneX対応に拡大に合わせて高さの補正を入れる
                return Mathf.RoundToInt(this.manualHeight / AppScreenManager.SafeAreaHeightRatio);
            }

            // IPhone Safearea補正、IPhoneX向けに幅を調整する。
            var safeAreaSize = AppScreenManager.safeAreaSize;
            float ratioAjust = safeAreaSize.x / safeAreaSize.y;
            float designRatio = (float)this.manualWidth / (float)this.manualHeight;
            switch (constraint)
            {
                case Constraint.FitWidth:
                    return Mathf.RoundToInt((float)this.manualWidth / ratioAjust);
                // With a 1280x720 design (ratio 1.78) and a 2436x1125 safe area (ratio 2.17), Fit
                // keeps 720, while Fill returns 1280 / 2.17, about 591.
                case Constraint.Fit:
                    return (!(designRatio > ratioAjust)) ? this.manualHeight : Mathf.RoundToInt((float)this.manualWidth / ratioAjust);
                case Constraint.Fill:
                    return (!(designRatio < ratioAjust)) ? this.manualHeight : Mathf.RoundToInt((float)this.manualWidth / ratioAjust);
                default:
                    return this.manualHeight;
            }
        }
    }

    public override float pixelSizeAdjustment
    {
        get
        {
            // Uses the safe area's height, rounded, in place of the screen height.
            return this.GetPixelSizeAdjustment(Mathf.RoundToInt(AppScreenManager.safeAreaSize.y));
        }
    }
}
