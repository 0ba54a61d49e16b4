/*
 * Drives a tutorial black cover that hides everything except chosen targets, which get a UIPanel
 * drawn one depth above the cover panel. Show and hide requests set openReservation, and Update
 * forwards only changes to the animator bool. A main target also receives the active icon, moved
 * under it at its world position.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialDispOnlyTarget : PrefabBehaviour {
    public Transform tranActiveIcon;
    public UIPanel blackPanel;
    private Transform tranMainTarget;
    public Animator panelAnimator;
    public bool activeOnAwake;
    public string boolKeyActivate = "isActive";
    private bool openReservation;
    private bool preOpenReservation;
    private bool wasAnimatorSeted;
    public UIDragScrollView dragScrollView;
    
    public override void Awake() {
        base.Awake();
		if (tranMainTarget == null) {
			UtilComponent.SetActive(tranActiveIcon, false);
		}
        this.openReservation = this.activeOnAwake;
        // Making the previous value differ ensures the first Update writes activeOnAwake to the
        // animator.
        this.preOpenReservation = !this.activeOnAwake;
        this.wasAnimatorSeted = false;
    }
    
    public override void OnDisable() {
        base.OnDisable();
        if (this.panelAnimator != null && this.wasAnimatorSeted) {
            // On disable the animator's current value is saved and the previous value is made to
            // differ, so the next Update after re-enabling writes that value back.
            openReservation = panelAnimator.GetBool(boolKeyActivate);
            preOpenReservation = !openReservation;
        }
    }
    
    public void ApearBlackCover() {
        if (this.panelAnimator != null) {
            openReservation = true;
        }
    }

    public void HideBlackCover() {
        if (this.panelAnimator != null) {
            openReservation = false;
        }
    }
    
    public void SetDragScrollView(UIScrollView scrollView) {
        if (dragScrollView == null || scrollView == null) {
            return;
        }
        this.dragScrollView.scrollView = scrollView;
    }

    public void SetMainTarget(GameObject mainTarget) {
        if (mainTarget == null) {
            return;
        }
        this.tranMainTarget = mainTarget.transform;
        SetPanelForTarget(tranMainTarget.gameObject);
		if (tranActiveIcon == null) {
			return;
		}
        UtilComponent.SetActive(tranActiveIcon, true);
        this.tranActiveIcon.parent = this.tranMainTarget.transform;
        this.tranActiveIcon.position = this.tranMainTarget.position;
    }
    
    public void AetSubTargets(List<GameObject> targets) {
        foreach (var go in targets) {
            AddSubTarget(go);
        }
    }

    public void AddSubTarget(GameObject target) {
        SetPanelForTarget(target);
    }

    private void SetPanelForTarget(GameObject target) {
        if (target == null) {
            return;
        }
        var basePanel = this.blackPanel;
        if (basePanel == null) {
            // Without an assigned cover panel, the nearest UIPanel above this object is used as
            // the depth reference.
            basePanel = NGUITools.FindInParents<UIPanel>(this.transform);
        }
        if (basePanel == null) {
            return;
        }
        var targetPanel = target.GetComponent<UIPanel>();
        if (targetPanel == null) {
            targetPanel = target.AddComponent<UIPanel>();
        }
        // One depth above the cover places the target in front of it.
        targetPanel.depth = basePanel.depth + 1; 
        if (targetPanel != null) {
            var isActive = targetPanel.gameObject.activeSelf;
            // Turns the object off and back to its previous active state after the depth change.
            UtilComponent.SetActive(targetPanel, false);
            UtilComponent.SetActive(targetPanel, isActive);
        }
    }

    public void Update() {
        // Only a changed request reaches the animator, and wasAnimatorSeted records that the
        // animator has been written at least once.
        if (this.panelAnimator != null && openReservation != preOpenReservation) {
            this.wasAnimatorSeted = true;
            this.panelAnimator.SetBool(boolKeyActivate, openReservation);
            this.preOpenReservation = openReservation;
        }
    }
}
