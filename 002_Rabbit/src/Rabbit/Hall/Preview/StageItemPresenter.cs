/*
 * Presents one stage item. Renderers, mirrored children and the collision box are gathered in the
 * editor, and Init binds the item's output streams to sorting order, world position, facing and
 * effect playback. Sorting offsets are added to each renderer's original order captured in Awake.
 * A per-frame watch also pulls the item back once if it drifts more than 4000 units from its
 * parent's origin on x.
 */
using System.Linq;
using Rabbit.Helper.Hall;
using Rabbit.Hall.Preview;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
    public class StageItemPresenter : MonoBehaviour
    {
        //================
        // Inspector
        //================
        [SerializeField] private Renderer[] _renderers;
        [SerializeField] private Transform[] _directionTargets;
        [SerializeField] private Transform _boxColliderTransform;

        //================
        // Field
        //================
        private int[] _baseSortingOrder;
        
        /// <summary>
        /// Fills the serialized fields from the hierarchy through the inspector context menu; the
        /// fields must be filled before Awake reads the renderers at runtime.
        /// </summary>
        [ContextMenu("Setting")]
        public void SetMemberVariables()
        {
            SetRenderers();
            SetDirectionTargets();
            SetBoxColliderTransform();
        }

        private void SetRenderers()
        {
            _renderers = GetComponentsInChildren<Renderer>(true);
        }

        private void SetDirectionTargets()
        {
            // Targets are the transforms holding EffectFlip components not marked Ignore,
            // including inactive ones.
            _directionTargets = gameObject.GetComponentsInChildren<EffectFlip>(true)
                .Where(e => !e.Ignore)
                .Select(e => e.transform)
                .ToArray();
        }
        
        private void SetBoxColliderTransform()
        {
            // Find only matches a direct child with this exact name.
            _boxColliderTransform = transform.Find("CollisionCollider");
        }

        private void Awake()
        {
            // Each renderer's inspector sorting order is stored so later offsets add to it rather
            // than accumulate; e.g. base 3 with offset 10 gives 13, and offset 0 restores 3.
            _baseSortingOrder = new int[_renderers.Length];
            for (var i = 0; i < _renderers.Length; i++)
            {
                _renderers[i].material.shader = Shader.Find(_renderers[i].material.shader.name);
                _baseSortingOrder[i] = _renderers[i].sortingOrder;
            }
        }

        public void Init(IStageItemOutput stageItemOutput)
        {
            stageItemOutput.SortingOrder
                .Subscribe(e =>
                {
                    for (var i = 0; i < _renderers.Length; i++)
                    {
                        _renderers[i].sortingOrder = _baseSortingOrder[i] + e;
                    }
                })
                .AddTo(this);

            // World position is applied only while the item has a parent.
            stageItemOutput.Position
                .Where(_ => transform.parent != null)
                .Subscribe(e => { transform.position = e; })
                .AddTo(this);

            // Once x leaves -4000..4000, the check is repeated 30 frames later; if x is still
            // outside, the item is moved 5000 toward the centre, e.g. 4200 becomes -800 and -4500
            // becomes 500. If it came back inside in time, watching continues, and First ends the
            // watch after the single shift.
            this.UpdateAsObservable()
                .Where(e =>
                {
                    var localPosition = transform.localPosition;
                    return localPosition.x < -4000f || transform.localPosition.x > 4000f;
                })
                .DelayFrame(30)
                .Where(e => Mathf.Abs(transform.localPosition.x) > 4000f)
                .First()
                .Subscribe(e =>
                {
                    var localPosition = transform.localPosition;
                    localPosition.x = transform.localPosition.x < -4000f
                        ? localPosition.x + 5000f
                        : localPosition.x - 5000f;
                    transform.localPosition = localPosition;
                })
                .AddTo(this);

            stageItemOutput.Direction
                .Subscribe(e =>
                {
                    // The sprite flip and the direction targets apply only where present, while
                    // the collider turn is always applied.
                    var spriteRenderer = GetComponent<SpriteRenderer>();
                    if (spriteRenderer != null)
                    {
                        spriteRenderer.flipX = e;
                    }

                    var localEulerAngles = _boxColliderTransform.localEulerAngles;
                    // The collider faces back (180 degrees) when flipped and front (0) when not.
                    localEulerAngles.y = e ? 180.0f : 0.0f;
                    _boxColliderTransform.localEulerAngles = localEulerAngles;

                    foreach (var directionTarget in _directionTargets)
                    {
                        var localPosition = directionTarget.localPosition;
                        var localScale = directionTarget.localScale;

                        // Scale x is set outright to 1 or -1, while position x is multiplied by -1
                        // on each true value and left as it is on false.
                        localPosition.x = localPosition.x * (!e ? 1.0f : -1.0f);
                        localScale.x = !e ? 1.0f : -1.0f;

                        directionTarget.transform.localPosition = localPosition;
                        directionTarget.transform.localScale = localScale;
                    }
                })
                .AddTo(this);

            stageItemOutput.Motion
                .Subscribe(e =>
                {
                    // Items without an AvatarItemEffector ignore motion changes; true plays the
                    // effect and false stops it.
                    var avatarItemEffector = GetComponent<AvatarItemEffector>();
                    if (avatarItemEffector == null)
                    {
                        return;
                    }

                    if (e)
                    {
                        avatarItemEffector.Play();
                    }
                    else
                    {
                        avatarItemEffector.Stop();
                    }
                })
                .AddTo(this);
        }
    }
}
