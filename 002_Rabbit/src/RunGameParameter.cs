/*
 * Holds the run game's tuning values, read by key from the parsed config data as strings and
 * converted to numbers. It also holds the column count derived from display width, the player
 * name, the background width and the tappable banner URLs. It is built by the panel's config
 * handler.
 */
using System.Collections.Generic;
using System.Globalization;

public class RunGameParameter
{
    public int stageWidth { get; private set; }
    public int gridHeight { get; private set; }
    public int gridWidth { get; private set; }
    public float scrollSpeed { get; private set; }
    public int gridX { get; private set; }
    public float addForce { get; private set; }

    public float longTapTime { get; private set; }
    public float longTapForce { get; private set; }

    public float itemJumpValue { get; private set; }

    public string playerName { get; private set; }
    public int backWidth { get; private set; }

    public int spoonScore { get; private set; }
    public int puddingScore { get; private set; }
    public int groupScore { get; private set; }
    public int clearScore { get; private set; }

    public int beforeReadCount { get; private set; }

    /// <summary>
    /// Maps a banner number (starting from 1) to its URL.
    /// </summary>
    public Dictionary<int, string> canTapBannerUrls { get; private set; }
    public int bannerCount { get; private set; }

    public RunGameParameter(AppData data, int displayWidth, string playerName, int backWidth)
    {
        this.stageWidth = int.Parse((string)data["stageWidth"]);
        this.gridHeight = int.Parse((string)data["gridHeight"]);
        this.gridWidth = int.Parse((string)data["gridWidth"]);
        // Floats are parsed with the invariant culture so that a '.' decimal point works under any
        // device locale; ints use the current culture.
        this.scrollSpeed = float.Parse((string)data["scrollSpeed"], CultureInfo.InvariantCulture);
        // Integer division: a width of 1140 with gridWidth 60 gives 19 columns, while gridWidth
        // 100 gives 11, dropping the remainder.
        this.gridX = displayWidth / this.gridWidth;
        this.addForce = float.Parse((string)data["addForce"], CultureInfo.InvariantCulture);

        this.longTapTime = float.Parse((string)data["longTapTime"], CultureInfo.InvariantCulture);
        this.longTapForce = float.Parse((string)data["longTapForce"], CultureInfo.InvariantCulture);

        this.itemJumpValue = float.Parse((string)data["itemJumpValue"], CultureInfo.InvariantCulture);

        this.spoonScore = int.Parse((string)data["spoonScore"]);
        this.puddingScore = int.Parse((string)data["puddingScore"]);

        this.groupScore = int.Parse((string)data["groupScore"]);
        this.clearScore = int.Parse((string)data["clearScore"]);

        this.beforeReadCount = int.Parse((string)data["beforeReadCount"]);

        this.playerName = playerName;
        this.backWidth = backWidth;

        bannerCount = int.Parse((string)data["banner_count"]);
        canTapBannerUrls = new Dictionary<int, string>();
        // Checks keys banner_1 to banner_N; only non-empty URLs are kept, so only those banners
        // get a tap action.
        for(int i = 1; i < bannerCount + 1; ++i)
        {
            if (data.ContainsKey("banner_" + i))
            {
                var url = (string)data["banner_" + i];
                if (!string.IsNullOrEmpty(url))
                {
                    canTapBannerUrls.Add(i, url);
                }
            }
        }
    }
}
