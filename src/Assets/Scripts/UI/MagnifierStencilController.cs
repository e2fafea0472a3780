/*
 * While enabled, spawns a copy of stencilMasterObject every delayBetweenPop seconds to form a
 * trail. Each copy is slowed by the player's trail time and destroyed after that time plus one
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MagnifierStencilController : MonoBehaviour
{
    [Header("Params")]
    public float delayBetweenPop = 0.2f;

    [Header("Refs")]
    public GameObject stencilMasterObject;
    public Transform stencilsRoot;

    float lastPopTime;

    void OnEnable()
    {
        lastPopTime = Time.time;
        StopAllCoroutines();
        StartCoroutine(stencilTrailRoutine());
    }

    void popStencilObject()
    {
        GameObject instance = Instantiate(stencilMasterObject);
        // Parenting the copy to the master's parent first gives it the master's layout; moving it
        // to stencilsRoot while keeping its world position leaves it where the master is.
        instance.transform.SetParent(stencilMasterObject.transform.parent, false);
        instance.transform.SetParent(stencilsRoot, true);
        DOTweenAnimation anim = instance.GetComponent<DOTweenAnimation>();
        // With a trail time of 2, the tween runs at one third speed and the copy is destroyed
        // after 3 seconds.
        anim.tween.timeScale = 1 / (PlayerManager.Instance.getMagnifierTrailTime() + 1f);
        anim.DOPlay();
        Destroy(instance, PlayerManager.Instance.getMagnifierTrailTime() + 1f);
        lastPopTime = Time.time;
    }

    IEnumerator stencilTrailRoutine()
    {
        while (true)
        {
            while (Time.time < lastPopTime + delayBetweenPop)
            {
                yield return null;
            }

            popStencilObject();
            yield return null;
        }
    }
}
