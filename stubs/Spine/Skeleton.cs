// Stand-in for the Spine runtime (Skeleton, Bone, Slot, attachments): written from the game's callers and the
// Spine interfaces in 002_Rabbit/src/Spine, not from Spine's source. Keeps setup-pose state, skin and flip; no
// posing or mesh. A skin name the data lacks gives an empty skin of that name (placeholder assets hold no skins).
using System.Collections.Generic;

namespace Spine
{
	public class Bone : IUpdatable
	{
		public BoneData Data { get; private set; }
		public Skeleton Skeleton { get; private set; }
		public Bone Parent { get; private set; }
		public float X, Y, Rotation, ScaleX, ScaleY;

		public Bone(BoneData data, Skeleton skeleton, Bone parent)
		{
			Data = data;
			Skeleton = skeleton;
			Parent = parent;
			SetToSetupPose();
		}

		/// <summary>World position: the sum of the local offsets up the parent chain (no rotation or scale).</summary>
		public float WorldX { get { return (Parent != null ? Parent.WorldX : Skeleton.X) + X; } }
		public float WorldY { get { return (Parent != null ? Parent.WorldY : Skeleton.Y) + Y; } }

		public void SetToSetupPose()
		{
			X = Data.X;
			Y = Data.Y;
			Rotation = Data.Rotation;
			ScaleX = Data.ScaleX;
			ScaleY = Data.ScaleY;
		}

		/// <summary>
		/// The body is empty in this stub, so no world transform is computed. Spine's Bone.Update
		/// computes the bone's world transform.
		/// </summary>
		public void Update()
		{
		}
	}

	public class Slot
	{
		public SlotData Data { get; private set; }
		public Bone Bone { get; private set; }
		public Attachment Attachment;

		public Slot(SlotData data, Bone bone)
		{
			Data = data;
			Bone = bone;
		}

		public void SetToSetupPose(int slotIndex)
		{
			Skeleton skeleton = Bone != null ? Bone.Skeleton : null;
			Attachment = (Data.AttachmentName == null || skeleton == null) ? null : skeleton.GetAttachment(slotIndex, Data.AttachmentName);
		}
	}

	public class Skeleton
	{
		public SkeletonData Data { get; private set; }
		public ExposedList<Bone> Bones = new ExposedList<Bone>();
		public ExposedList<Slot> Slots = new ExposedList<Slot>();
		public Skin Skin { get; private set; }
		public bool FlipX, FlipY;
		public float X, Y;
		public float Time;

		public Skeleton(SkeletonData data)
		{
			Data = data;
			Dictionary<BoneData, Bone> made = new Dictionary<BoneData, Bone>();
			foreach (BoneData bd in data.Bones)
			{
				Bone parent = null;
				if (bd.Parent != null) { made.TryGetValue(bd.Parent, out parent); }
				Bone bone = new Bone(bd, this, parent);
				made[bd] = bone;
				Bones.Add(bone);
			}
			foreach (SlotData sd in data.Slots)
			{
				Bone bone = null;
				if (sd.BoneData != null) { made.TryGetValue(sd.BoneData, out bone); }
				Slots.Add(new Slot(sd, bone));
			}
			SetToSetupPose();
		}

		public Bone FindBone(string boneName)
		{
			foreach (Bone b in Bones) { if (b.Data.Name == boneName) { return b; } }
			return null;
		}

		public void SetSkin(string skinName)
		{
			Skin skin = Data.FindSkin(skinName);
			// An unknown skin name gives an empty skin here, but Spine throws ArgumentException
			// for a skin name the data lacks.
			SetSkin(skin ?? new Skin(skinName));
		}

		public void SetSkin(Skin newSkin)
		{
			// This stub only stores the skin. Spine's SetSkin also switches the slots' attachments
			// to those of the new skin, and that never happens here.
			Skin = newSkin;
		}

		public Attachment GetAttachment(int slotIndex, string attachmentName)
		{
			Attachment a = null;
			if (Skin != null) { a = Skin.GetAttachment(slotIndex, attachmentName); }
			if (a == null && Data.DefaultSkin != null) { a = Data.DefaultSkin.GetAttachment(slotIndex, attachmentName); }
			return a;
		}

		public void SetToSetupPose()
		{
			SetBonesToSetupPose();
			SetSlotsToSetupPose();
		}

		public void SetBonesToSetupPose()
		{
			foreach (Bone b in Bones) { b.SetToSetupPose(); }
		}

		public void SetSlotsToSetupPose()
		{
			for (int i = 0; i < Slots.Count; i++)
			{
				Slots.Items[i].SetToSetupPose(i);
			}
		}

		/// <summary>
		/// The body is empty in this stub. Spine's version computes the world transform of every
		/// bone.
		/// </summary>
		public void UpdateWorldTransform()
		{
		}

		public void Update(float delta)
		{
			Time += delta;
		}
	}

	public abstract class Attachment
	{
		public string Name { get; private set; }

		protected Attachment(string name)
		{
			Name = name;
		}
	}

	public class RegionAttachment : Attachment
	{
		public string Path;
		public object RendererObject;
		public RegionAttachment(string name) : base(name) { }
	}

	public class MeshAttachment : Attachment
	{
		public string Path;
		public object RendererObject;
		public MeshAttachment(string name) : base(name) { }
	}

	public class BoundingBoxAttachment : Attachment
	{
		public BoundingBoxAttachment(string name) : base(name) { }
	}

	public class PathAttachment : Attachment
	{
		public PathAttachment(string name) : base(name) { }
	}
}
