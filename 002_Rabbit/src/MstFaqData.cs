/*
 * Wraps one FAQ row. The id, question and answer are read from appData on every access rather than
 * copied, so they always reflect the row's current contents.
 */
using UnityEngine;

/// <summary>
/// FAQ(よくある質問 & アプリについて)データ。
/// </summary>
public class MstFaqData
{
	/// <summary>APIレスポンスデータ</summary>
	public AppData appData { get; protected set; }

	// FAQ_ID
	public int faqId        { get { return (int)appData["faq_id"]; } }

	// 質問
	public string question  { get { return (string)appData["question"]; } }

	// 回答
	public string answer    { get { return (string)appData["answer"]; } }

	public MstFaqData(AppData appData)
	{
		this.appData = appData;
	}
}
