/*
 * Gathers body entries from each registered IAvatarSetSerializer, in the order they were added,
 * into one UserHallTopIndexResponse.AvatarSet.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class AvatarSetSerializer
	{
		private readonly List<IAvatarSetSerializer> _avatarSetSerializer = new List<IAvatarSetSerializer>();
		
		public AvatarSetSerializer()
		{
		}

		public void Add(IAvatarSetSerializer serializer)
		{
			_avatarSetSerializer.Add(serializer);
		}

		public UserHallTopIndexResponse.AvatarSet Serialize()
		{
			var list = new List<UserHallTopIndexResponse.AvatarSet.Body>();
			// Serializers whose ToBody returns null are skipped, and null entries inside a
			// returned sequence are dropped too.
			_avatarSetSerializer.Where(e => e.ToBody() != null).SelectMany(e => e.ToBody()).Where(e => e != null).Foreach(list.Add);
			var avatarSet = new UserHallTopIndexResponse.AvatarSet(list);
			return avatarSet;
		}
	}
}
