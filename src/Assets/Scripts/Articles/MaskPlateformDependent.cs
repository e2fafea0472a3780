/*
 * At startup turns off the Mask and its Image and turns on RectMask2D, so RectMask2D does the
 * clipping.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Mask))]
[RequireComponent(typeof(RectMask2D))]
public class MaskPlateformDependent : MonoBehaviour {

	void Start () {
        GetComponent<Mask>().enabled = false;
        GetComponent<Image>().enabled = false;
        GetComponent<RectMask2D>().enabled = true;
    }
}
