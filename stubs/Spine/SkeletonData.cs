// Stand-in for the Spine runtime (SkeletonData, BoneData, SlotData, EventData, Animation, Skin, ExposedList):
// written from the game's callers and the Spine interfaces in 002_Rabbit/src/Spine, not from Spine's source.
// SkeletonData is read from the skeleton JSON (via MiniJSON): size, bones, slots, skins, events, and for each
// animation its length (the last key time) and its event keys. Nothing is posed or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Spine
{
	/// <summary>List whose backing array is exposed, as the Spine interfaces pass it.</summary>
	public class ExposedList<T> : IEnumerable<T>
	{
		public T[] Items = new T[4];
		public int Count;

		public ExposedList() { }

		public ExposedList(int capacity)
		{
			Items = new T[Math.Max(capacity, 1)];
		}

		public T this[int index]
		{
			get { return Items[index]; }
			set { Items[index] = value; }
		}

		public void Add(T item)
		{
			if (Count == Items.Length)
			{
				Array.Resize(ref Items, Items.Length * 2);
			}
			Items[Count++] = item;
		}

		public void Clear()
		{
			Array.Clear(Items, 0, Count);
			Count = 0;
		}

		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
			{
				yield return Items[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class BoneData
	{
		public string Name { get; private set; }
		public BoneData Parent { get; private set; }
		public float X, Y, Rotation, ScaleX = 1, ScaleY = 1, Length;

		public BoneData(string name, BoneData parent)
		{
			Name = name;
			Parent = parent;
		}
	}

	public class SlotData
	{
		public string Name { get; private set; }
		public BoneData BoneData { get; private set; }
		public string AttachmentName;
		public BlendMode BlendMode;

		public SlotData(string name, BoneData boneData)
		{
			Name = name;
			BoneData = boneData;
		}
	}

	public class EventData
	{
		public string Name { get; private set; }
		public int Int;
		public float Float;
		public string String;

		public EventData(string name)
		{
			Name = name;
		}
	}

	/// <summary>One fired event key.</summary>
	public class Event
	{
		public EventData Data { get; private set; }
		public float Time { get; private set; }
		public int Int;
		public float Float;
		public string String;

		public Event(float time, EventData data)
		{
			Time = time;
			Data = data;
			Int = data.Int;
			Float = data.Float;
			String = data.String;
		}
	}

	public class Animation
	{
		public string Name { get; private set; }
		public float Duration;
		/// <summary>Event keys in time order.</summary>
		public ExposedList<Event> Events = new ExposedList<Event>();

		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}

		/// <summary>Adds every event key with lastTime &lt; key time &lt;= time to fired.</summary>
		internal void CollectEvents(float lastTime, float time, List<Event> fired)
		{
			foreach (Event e in Events)
			{
				if (e.Time > lastTime && e.Time <= time)
				{
					fired.Add(e);
				}
			}
		}
	}

	public class Skin
	{
		public string Name { get; private set; }
		readonly Dictionary<string, Attachment> attachments = new Dictionary<string, Attachment>();

		public Skin(string name)
		{
			if (name == null) { throw new ArgumentNullException("name"); }
			Name = name;
		}

		public void AddAttachment(int slotIndex, string name, Attachment attachment)
		{
			// No argument checks are made here. Spine's AddAttachment throws ArgumentNullException
			// for a null attachment.
			attachments[slotIndex + ":" + name] = attachment;
		}

		public Attachment GetAttachment(int slotIndex, string name)
		{
			Attachment a;
			attachments.TryGetValue(slotIndex + ":" + name, out a);
			return a;
		}
	}

	public class SkeletonData
	{
		public string Name;
		public float Width, Height;
		public ExposedList<BoneData> Bones = new ExposedList<BoneData>();
		public ExposedList<SlotData> Slots = new ExposedList<SlotData>();
		public ExposedList<Skin> Skins = new ExposedList<Skin>();
		public Skin DefaultSkin;
		public ExposedList<EventData> Events = new ExposedList<EventData>();
		public ExposedList<Animation> Animations = new ExposedList<Animation>();

		public BoneData FindBone(string name)
		{
			foreach (BoneData b in Bones) { if (b.Name == name) { return b; } }
			return null;
		}

		public int FindSlotIndex(string name)
		{
			for (int i = 0; i < Slots.Count; i++) { if (Slots.Items[i].Name == name) { return i; } }
			return -1;
		}

		public Skin FindSkin(string name)
		{
			foreach (Skin s in Skins) { if (s.Name == name) { return s; } }
			return null;
		}

		public EventData FindEvent(string name)
		{
			foreach (EventData e in Events) { if (e.Name == name) { return e; } }
			return null;
		}

		public Animation FindAnimation(string name)
		{
			foreach (Animation a in Animations) { if (a.Name == name) { return a; } }
			return null;
		}
	}

	/// <summary>Reads the parts of a skeleton JSON the stand-in keeps.</summary>
	public class SkeletonJson
	{
		public float Scale = 1;

		/// <summary>
		/// This method takes the JSON text itself. Spine's string overload takes a file path and
		/// reads that file.
		/// </summary>
		public SkeletonData ReadSkeletonData(string json)
		{
			SkeletonData data = new SkeletonData();
			Dictionary<string, object> root = MiniJSON.Json.Deserialize(json ?? string.Empty) as Dictionary<string, object>;
			if (root == null)
			{
				// Text that does not parse to a JSON object gives empty data here; Spine throws an
				// exception instead.
				return data;
			}

			Dictionary<string, object> skeleton = Map(root, "skeleton");
			if (skeleton != null)
			{
				data.Width = Num(skeleton, "width", 0) * Scale;
				data.Height = Num(skeleton, "height", 0) * Scale;
			}

			foreach (object o in List(root, "bones"))
			{
				Dictionary<string, object> b = o as Dictionary<string, object>;
				if (b == null) { continue; }
				string parentName = Str(b, "parent", null);
				// If no earlier bone has the parent name, the parent stays null and the bone is
				// treated as a root. Spine throws for a parent bone it cannot find.
				BoneData bone = new BoneData(Str(b, "name", string.Empty), parentName == null ? null : data.FindBone(parentName));
				bone.X = Num(b, "x", 0) * Scale;
				bone.Y = Num(b, "y", 0) * Scale;
				bone.Rotation = Num(b, "rotation", 0);
				bone.ScaleX = Num(b, "scaleX", 1);
				bone.ScaleY = Num(b, "scaleY", 1);
				bone.Length = Num(b, "length", 0) * Scale;
				data.Bones.Add(bone);
			}

			foreach (object o in List(root, "slots"))
			{
				Dictionary<string, object> s = o as Dictionary<string, object>;
				if (s == null) { continue; }
				// If the slot's bone name is unknown, the slot's bone stays null. Spine throws for
				// a slot bone it cannot find.
				SlotData slot = new SlotData(Str(s, "name", string.Empty), data.FindBone(Str(s, "bone", string.Empty)));
				slot.AttachmentName = Str(s, "attachment", null);
				data.Slots.Add(slot);
			}

			Dictionary<string, object> skins = Map(root, "skins");
			if (skins != null)
			{
				foreach (KeyValuePair<string, object> kv in skins)
				{
					Skin skin = new Skin(kv.Key);
					Dictionary<string, object> slots = kv.Value as Dictionary<string, object>;
					if (slots != null)
					{
						foreach (KeyValuePair<string, object> slotEntry in slots)
						{
							int slotIndex = data.FindSlotIndex(slotEntry.Key);
							Dictionary<string, object> atts = slotEntry.Value as Dictionary<string, object>;
							if (atts == null) { continue; }
							foreach (KeyValuePair<string, object> att in atts)
							{
								skin.AddAttachment(slotIndex, att.Key, NewAttachment(att.Key, att.Value as Dictionary<string, object>));
							}
						}
					}
					data.Skins.Add(skin);
					if (kv.Key == "default") { data.DefaultSkin = skin; }
				}
			}

			Dictionary<string, object> events = Map(root, "events");
			if (events != null)
			{
				foreach (KeyValuePair<string, object> kv in events)
				{
					Dictionary<string, object> e = kv.Value as Dictionary<string, object>;
					EventData ed = new EventData(kv.Key);
					if (e != null)
					{
						ed.Int = (int)Num(e, "int", 0);
						ed.Float = Num(e, "float", 0);
						ed.String = Str(e, "string", null);
					}
					data.Events.Add(ed);
				}
			}

			Dictionary<string, object> animations = Map(root, "animations");
			if (animations != null)
			{
				foreach (KeyValuePair<string, object> kv in animations)
				{
					Dictionary<string, object> a = kv.Value as Dictionary<string, object>;
					Animation animation = new Animation(kv.Key, LastKeyTime(a));
					if (a != null)
					{
						foreach (object o in List(a, "events"))
						{
							Dictionary<string, object> e = o as Dictionary<string, object>;
							if (e == null) { continue; }
							EventData ed = data.FindEvent(Str(e, "name", string.Empty));
							// Keys that name an undefined event are dropped here, while Spine
							// throws for them.
							if (ed == null) { continue; }
							Event ev = new Event(Num(e, "time", 0), ed);
							ev.Int = (int)Num(e, "int", ed.Int);
							ev.Float = Num(e, "float", ed.Float);
							ev.String = Str(e, "string", ed.String);
							animation.Events.Add(ev);
						}
					}
					data.Animations.Add(animation);
				}
			}
			return data;
		}

		static Attachment NewAttachment(string name, Dictionary<string, object> map)
		{
			// No path, size, vertices or atlas region are read, so Path and RendererObject stay
			// null. Spine takes Path from the "path" key (or from the name) and builds attachments
			// through its attachment loader. Here any other type, such as point or clipping,
			// becomes a region attachment.
			string type = map != null ? Str(map, "type", "region") : "region";
			string attName = map != null ? Str(map, "name", name) : name;
			switch (type)
			{
				case "boundingbox": return new BoundingBoxAttachment(attName);
				case "path": return new PathAttachment(attName);
				case "mesh":
				case "linkedmesh":
				case "skinnedmesh":
				case "weightedmesh":
					return new MeshAttachment(attName);
				default: return new RegionAttachment(attName);
			}
		}

		/// <summary>The largest "time" of any key below the animation: its length.</summary>
		static float LastKeyTime(object node)
		{
			float max = 0;
			Dictionary<string, object> map = node as Dictionary<string, object>;
			if (map != null)
			{
				object t;
				if (map.TryGetValue("time", out t) && (t is long || t is double))
				{
					max = Math.Max(max, Convert.ToSingle(t, CultureInfo.InvariantCulture));
				}
				foreach (object v in map.Values)
				{
					max = Math.Max(max, LastKeyTime(v));
				}
			}
			List<object> list = node as List<object>;
			if (list != null)
			{
				foreach (object v in list)
				{
					max = Math.Max(max, LastKeyTime(v));
				}
			}
			return max;
		}

		static Dictionary<string, object> Map(Dictionary<string, object> m, string key)
		{
			object o;
			return m.TryGetValue(key, out o) ? o as Dictionary<string, object> : null;
		}

		static List<object> List(Dictionary<string, object> m, string key)
		{
			object o;
			List<object> l = m.TryGetValue(key, out o) ? o as List<object> : null;
			return l ?? new List<object>();
		}

		static string Str(Dictionary<string, object> m, string key, string def)
		{
			object o;
			return m.TryGetValue(key, out o) && o is string ? (string)o : def;
		}

		static float Num(Dictionary<string, object> m, string key, float def)
		{
			object o;
			if (m.TryGetValue(key, out o) && (o is long || o is double))
			{
				return Convert.ToSingle(o, CultureInfo.InvariantCulture);
			}
			return def;
		}
	}
}
