/*
 * Builds one category entry per category ID for the given music. Stage groups whose key is in
 * musicIDs are taken in sort_no order and flattened to category/music pairs, then reduced to one
 * pair per category ID. Each pair is joined with the stage categories to get its display name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class MusicCategoryFactory : IMusicCategoryFactory
	{
		public MusicCategoryFactory() { }

		public List<MusicCategoryModel> Create(List<int> musicIDs)
		{
			var musicCategories = new List<MusicCategoryModel>();

			// Join keeps the outer order, so categories come out in stage-group sort_no order; a
			// category ID with no stageCategory entry is dropped.
			Cache.mst.stageGroup
				.Where(e => musicIDs.Contains(e.Key))
				.OrderBy(e => e.Value.sort_no)
				.SelectMany(e => e.Value.category_id_list.Select(categoryID => new { categoryID, e.Value.music_id }))
				.Distinct(e => e.categoryID)
				.Join(Cache.mst.stageCategory,
					  c => c.categoryID,
					  l => l.Value.categoryId,
					  (e, l) => new { e.music_id, l.Value.name })
				.Foreach(e =>
				{
					musicCategories.Add(new MusicCategoryModel(e.music_id, e.name));
				});

			return musicCategories;
		}
	}
}
