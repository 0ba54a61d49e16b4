/// <summary>
/// オーディオソースの種別.
/// AppAudioManager.GetSource のキー.
/// </summary>
public enum AUDIO_TYPE
{
	/// <summary>
	/// BGM.
	/// </summary>
	BGM,
	/// <summary>
	/// ボイス.
	/// </summary>
	VOICE,
	/// <summary>
	/// 楽曲(試聴).
	/// </summary>
	MUSIC,
	/// <summary>
	/// SE.
	/// </summary>
	SE,
}
