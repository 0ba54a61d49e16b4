using UnityEngine;

/// <summary>
/// ログインボーナス表示オプション
/// </summary>
public class LoginBonusDisplayOption : ModalDisplayOption {
	/// <summary>
	/// ログイン日数
	/// </summary>
	public int loginBonusCount = 0;
	
	/// <summary>
	/// 受取状況
	/// </summary>
	public bool isReceived = false;

	/// <summary>
	/// 表示年月
	/// </summary>
	public string yyyymm = string.Empty;
	
	/// <summary>
	/// LoginBonusDisplayOption
	/// </summary>
	public LoginBonusDisplayOption(string prefabPath) : base(prefabPath, true) {
	}
}
