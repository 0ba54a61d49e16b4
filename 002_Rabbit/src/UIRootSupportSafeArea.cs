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
                var vector = AppScreenManager.safeAreaSize;
                // The aspect ratio is kept while height is clamped. 1125x2436 with maximum 1600
                // gives x of about 739.
                float xRatio = vector.x / vector.y;

                if (vector.y < this.minimumHeight)
                {
                    vector.y = (float)this.minimumHeight;
                    vector.x = vector.y * xRatio;
                }
                else if (vector.y > this.maximumHeight)
                {
                    vector.y = (float)this.maximumHeight;
                    vector.x = vector.y * xRatio;
                }


                // In portrait with shrinkPortraitUI, the height is divided by the ratio, i.e.
                // y*y/x.
                int num = Mathf.RoundToInt(!shrinkPortraitUI || !(vector.y > vector.x) ? vector.y : vector.y / xRatio);
                return !adjustByDPI ? num : NGUIMath.AdjustByDPI(num);
            }
            Constraint constraint = this.constraint;
            if (constraint == Constraint.FitHeight)
            {
                // IPhoneX対応に拡大に合わせて高さの補正を入れる
                return Mathf.RoundToInt(this.manualHeight / AppScreenManager.SafeAreaHeightRatio);
            }

            // IPhone Safearea補正、IPhoneX向けに幅を調整する。
            var vector2 = AppScreenManager.safeAreaSize;
            float ratioAjust = vector2.x / vector2.y;
            float num2 = (float)this.manualWidth / (float)this.manualHeight;
            switch (constraint)
            {
                case Constraint.FitWidth:
                    return Mathf.RoundToInt((float)this.manualWidth / ratioAjust);
                case Constraint.Fit:
                    // If the design is wider than the safe area, height grows to keep the width.
                    // 1280x720 against ratio 1.5 gives 853, and against ratio 2.0 gives 720.
                    return (!(num2 > ratioAjust)) ? this.manualHeight : Mathf.RoundToInt((float)this.manualWidth / ratioAjust);
                case Constraint.Fill:
                    // The reverse of Fit: the height grows when the design is narrower than the
                    // safe area.
                    return (!(num2 < ratioAjust)) ? this.manualHeight : Mathf.RoundToInt((float)this.manualWidth / ratioAjust);
                default:
                    return this.manualHeight;
            }
        }
    }

    public override float pixelSizeAdjustment
    {
        get
        {
            // Based on the safe-area height, not the screen height.
            return this.GetPixelSizeAdjustment(Mathf.RoundToInt(AppScreenManager.safeAreaSize.y));
        }
    }
}
