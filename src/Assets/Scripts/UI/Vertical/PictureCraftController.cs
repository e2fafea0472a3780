/*
 * A selectable craft picture entry: selecting it passes its PictureData to the injected craft
 * panel controller.
 */
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;

public class PictureCraftController : MonoBehaviour
{
    public PictureData pictureData;

    public RawImage pictureImage;

    [Header("Injected")]
    public CraftPanelController craftPanelController;

    public void selectThisCraftPicture()
    {
        craftPanelController.setPicture(pictureData);
    }
}
