// Stand-in for spine-unity (SkeletonDataAsset, AtlasAsset, SkeletonRenderer, SkeletonAnimation, BoneFollower and the
// mesh-generation types named by the game's Spine/Unity interfaces): written from the game's callers, not from
// Spine's source. No mesh is built or drawn. SkeletonAnimation advances its AnimationState each engine Update by
// Time.deltaTime, so Complete/Event callbacks run on the engine loop.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public TextAsset atlasFile;
		public Material[] materials;

		/// <summary>Drops what was read from the atlas text, so it is read again.</summary>
		public void Reset()
		{
		}
	}

	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets = new AtlasAsset[0];
		public float scale = 0.01f;
		public TextAsset skeletonJSON;
		public string[] fromAnimation = new string[0];
		public string[] toAnimation = new string[0];
		public float[] duration = new float[0];
		public float defaultMix;

		SkeletonData skeletonData;
		AnimationStateData stateData;

		/// <summary>Drops the skeleton data read before, so the next GetSkeletonData reads skeletonJSON again.</summary>
		public void Reset()
		{
			skeletonData = null;
			stateData = null;
		}

		public SkeletonData GetSkeletonData(bool quiet)
		{
			if (skeletonData != null)
			{
				return skeletonData;
			}
			SkeletonJson json = new SkeletonJson();
			json.Scale = scale;
			skeletonData = json.ReadSkeletonData(skeletonJSON != null ? skeletonJSON.text : null);
			stateData = new AnimationStateData(skeletonData);
			stateData.DefaultMix = defaultMix;
			int n = Mathf.Min(fromAnimation.Length, Mathf.Min(toAnimation.Length, duration.Length));
			for (int i = 0; i < n; i++)
			{
				stateData.SetMix(fromAnimation[i], toAnimation[i], duration[i]);
			}
			return skeletonData;
		}

		public AnimationStateData GetAnimationStateData()
		{
			GetSkeletonData(false);
			return stateData;
		}
	}

	public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		public bool valid;
		public Skeleton skeleton;

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
		public Skeleton Skeleton
		{
			get
			{
				Initialize(false);
				return skeleton;
			}
		}

		public virtual void Awake()
		{
			Initialize(false);
		}

		/// <summary>Builds the skeleton from skeletonDataAsset; with overwrite, again even when built before.</summary>
		public virtual void Initialize(bool overwrite)
		{
			if (valid && !overwrite)
			{
				return;
			}
			valid = false;
			skeleton = null;
			if (skeletonDataAsset == null)
			{
				return;
			}
			SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
			if (data == null)
			{
				return;
			}
			valid = true;
			skeleton = new Skeleton(data);
			if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default")
			{
				skeleton.SetSkin(initialSkinName);
			}
		}

		public virtual void LateUpdate()
		{
		}
	}

	public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation, IAnimationStateComponent
	{
		public AnimationState state;
		public float timeScale = 1;

		public event UpdateBonesDelegate UpdateLocal;
		public event UpdateBonesDelegate UpdateWorld;
		public event UpdateBonesDelegate UpdateComplete;

		public AnimationState AnimationState
		{
			get
			{
				Initialize(false);
				return state;
			}
		}

		public override void Initialize(bool overwrite)
		{
			if (valid && !overwrite)
			{
				return;
			}
			base.Initialize(overwrite);
			state = null;
			if (!valid)
			{
				return;
			}
			state = new AnimationState(skeletonDataAsset.GetAnimationStateData());
		}

		public virtual void Update()
		{
			Update(Time.deltaTime);
		}

		public void Update(float deltaTime)
		{
			if (!valid || state == null)
			{
				return;
			}
			deltaTime *= timeScale;
			skeleton.Update(deltaTime);
			state.Update(deltaTime);
			state.Apply(skeleton);
			if (UpdateLocal != null) { UpdateLocal(this); }
			skeleton.UpdateWorldTransform();
			if (UpdateWorld != null) { UpdateWorld(this); }
			if (UpdateComplete != null) { UpdateComplete(this); }
		}
	}

	/// <summary>Moves its transform to a bone of a skeleton renderer each frame.</summary>
	public class BoneFollower : MonoBehaviour
	{
		public SkeletonRenderer skeletonRenderer;
		public string boneName;
		public bool followZPosition = true;
		public bool followBoneRotation = true;
		public bool followSkeletonFlip = true;

		public SkeletonRenderer SkeletonRenderer
		{
			get { return skeletonRenderer; }
			set { skeletonRenderer = value; }
		}

		void LateUpdate()
		{
			if (skeletonRenderer == null || !skeletonRenderer.valid || string.IsNullOrEmpty(boneName)) { return; }
			Bone bone = skeletonRenderer.skeleton.FindBone(boneName);
			if (bone == null) { return; }
			Vector3 origin = skeletonRenderer.transform.position;
			transform.position = new Vector3(origin.x + bone.WorldX, origin.y + bone.WorldY, followZPosition ? origin.z : transform.position.z);
		}
	}
}

namespace Spine.Unity.MeshGeneration
{
	/// <summary>One submesh's part of a mesh plan (named by ISubmeshSetMeshGenerator; no generator is supplied).</summary>
	public class SubmeshInstruction
	{
	}

	/// <summary>A whole mesh plan (named by ISubmeshedMeshGenerator; no generator is supplied).</summary>
	public class SubmeshedMeshInstruction
	{
	}

	public class MeshAndMaterials
	{
		public readonly Mesh mesh;
		public readonly Material[] materials;

		public MeshAndMaterials(Mesh mesh, Material[] materials)
		{
			this.mesh = mesh;
			this.materials = materials;
		}
	}
}
