/*
 * Mirrors alpha, interactable, blocksRaycasts and ignoreParentGroups from this object's
 * CanvasGroup onto every group in slaveGroups. Copying happens only in a LateUpdate where one of
 * those values differs from the last ones copied.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanvasGroupController : MonoBehaviour
{
    public CanvasGroup referenceGroup;

    public List<CanvasGroup> slaveGroups = new List<CanvasGroup>();

    /// <summary>
    /// -1 lies outside CanvasGroup alpha's 0..1 range, so the first LateUpdate always copies.
    /// </summary>
    float lastAlpha = -1;
    bool lastInteractable;
    bool lastBlock;
    bool lastIgnoreParent;

    void Awake()
    {
        // Replaces any Inspector reference; without a CanvasGroup here it is null and nothing is
        // copied.
        referenceGroup = GetComponent<CanvasGroup>();
    }

    void LateUpdate()
    {
        if (referenceGroup != null)
        {
            if (referenceGroup.alpha != lastAlpha ||
               referenceGroup.blocksRaycasts != lastBlock ||
               referenceGroup.interactable != lastInteractable ||
               referenceGroup.ignoreParentGroups != lastIgnoreParent)
            {
                onValueChanged();
                lastAlpha = referenceGroup.alpha;
                lastInteractable = referenceGroup.interactable;
                lastBlock = referenceGroup.blocksRaycasts;
                lastIgnoreParent = referenceGroup.ignoreParentGroups;
            }
        }
    }

    void onValueChanged()
    {
        slaveGroups.ForEach(cv => { cv.alpha = referenceGroup.alpha;
            cv.interactable = referenceGroup.interactable;
            cv.blocksRaycasts = referenceGroup.blocksRaycasts;
            cv.ignoreParentGroups = referenceGroup.ignoreParentGroups;
        });
    }
}
