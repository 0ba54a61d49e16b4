/*
 * One gallery page of up to six movie buttons. All movies are sorted by sortId and this page's
 * slice is mapped onto the buttons, with unused buttons hidden. Each button's collider is enabled
 * only if the user owns that movie, so unowned movies cannot be pressed. A press passes the movie
 * ID to the callback given at creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ギャラリー：ムービー一覧の1ページ分(6本).
/// 表示順(sort_id)に並べたムービーのうち、このページの分をボタンに割り当てる.
/// 持っていないムービーのボタンは押せない.
/// </summary>
public class GalleryMovieListView : BaseDataView
{
	/// <summary> 0始まりのページ番号(スクロールの点々の位置) </summary>
	public int index;

	/// <summary> ムービーのボタン(1ページ分) </summary>
	public List<ButtonComponent> movieButtons;

	/// <summary> ムービー名 </summary>
	public List<UILabel> lblMovieNames;

	private const int MAX_PAGE_ITEM_COUNT = 6;

	private Action<int> selectAction;

	/// <summary>
	/// ページの生成
	/// </summary>
	/// <param name="page">1始まりのページ番号</param>
	/// <param name="userMovieData">ユーザーのムービーデータ</param>
	/// <param name="selectAction">ムービー選択時の処理(ムービーID)</param>
	public void InstantiateMovieList(int page, AppData userMovieData, Action<int> selectAction)
	{
		this.index = page - 1;
		this.selectAction = selectAction;

		List<MstMovieData> movieList = Cache.mst.movie.Values.OrderBy(m => m.sortId).ToList();
		// Slots beyond either the number of buttons or six are left untouched.
		for (int i = 0; i < movieButtons.Count && i < MAX_PAGE_ITEM_COUNT; i++)
		{
			// For example, page 2 gives index 1, so slot 0 shows sorted movie 6 and slot 5 shows
			// sorted movie 11, counting from 0.
			int listIndex = (this.index * MAX_PAGE_ITEM_COUNT) + i;
			// 最後のページの足りない分は隠す
			if (listIndex >= movieList.Count)
			{
				UtilComponent.SetActive(movieButtons[i], false);
				continue;
			}
			MstMovieData mstMovie = movieList[listIndex];
			int movieId = mstMovie.movieId;
			if (lblMovieNames != null && i < lblMovieNames.Count)
			{
				UtilComponent.SetLabel(lblMovieNames[i], mstMovie.movieName);
			}
			// movieId is a new local on each iteration, so each lambda keeps its own ID rather
			// than the last one.
			movieButtons[i].BtnInit(() => OnSelectMovie(movieId));
			// Buttons are wired even for unowned movies; only the collider decides whether they
			// can be pressed.
			UtilComponent.SetBoxCollider(movieButtons[i].GetComponent<Collider>(), IsHaveMovie(userMovieData, movieId));
		}
	}

	/// <summary>
	/// ユーザーがムービーを持っているか
	/// movie_data はムービーIDをキーにした連想配列か、movie_id を持つ要素の配列
	/// </summary>
	private bool IsHaveMovie(AppData userMovieData, int movieId)
	{
		// Null or null-valued data means nothing is owned.
		if (userMovieData == null || userMovieData.IsNull)
		{
			return false;
		}
		if (userMovieData.IsMap)
		{
			return userMovieData.ContainsKey(movieId);
		}
		// A linear scan in which the first map element whose movie_id matches returns true.
		foreach (AppData data in userMovieData)
		{
			if (data != null && data.IsMap && data.ContainsKey("movie_id") && (int)data["movie_id"] == movieId)
			{
				return true;
			}
		}
		return false;
	}

	private void OnSelectMovie(int movieId)
	{
		if (selectAction != null)
		{
			selectAction(movieId);
		}
	}
}
