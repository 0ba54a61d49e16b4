/*
 * Builds list entries for music in musicIDs, ordered by the sort_no of each music's first matching
 * stage group and joined with its team for the artist name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class MusicItemFactory : IMusicItemFactory
	{
		public MusicItemFactory() { }

		public List<MusicItemModel> Create(List<int> musicIDs)
		{
			var musicItemModels = new List<MusicItemModel>();

			Cache.mst.music
				.Where(e => musicIDs.Contains(e.Value.music_id))
				.OrderBy(e => Cache.mst.stageGroup.First(l => l.Value.music_id == e.Value.music_id).Value.sort_no)
				.Select(e => new { e.Value.music_id, e.Value.name, e.Value.team_id })
				.Join(Cache.mst.team,
					  e => e.team_id,
					  l => l.Value.team_id,
					  (e, l) => new { e.music_id, e.name, l })
				.Foreach(e => 
				{
					musicItemModels.Add(new MusicItemModel(e.music_id, e.name, e.l.Value.name));
				});

			return musicItemModels;
		}
	}
}
