/*
 * Drives one picture slot of the article layout. init binds a PictureData, or none, and switches
 * the slot between a visible picture and a rect collapsed to zero height. It then notifies the
 * content resizer and resets the highlight component. Collecting a picture marks the data once,
 * reports it to the subject manager and fades the image. destroyStabilos removes the highlight
 * objects under the slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VerticalSys;

public class PictureController : MonoBehaviour
{
    public PictureData pictureData;

    public RectTransform pictureRect;
    public Transform activeRoot;
    public AspectRatioFitter aspectRatioFitter;
    public RawImage pictureImage;
    public Image pictureBorder;
    public GameObject contentResizer;

    HighlightableRect highlightableRect;

    void Awake()
    {
        // Fetched in Awake so that init can reset it; the HighlightableRect has to be on the same
        // GameObject.
        highlightableRect = GetComponent<HighlightableRect>();
    }

    public void init(PictureData pictureData)
    {
        this.pictureData = pictureData;

        if (pictureData != null)
        {
            setPictureActive();

            pictureImage.texture = pictureData.imageFile;
            pictureBorder.color = pictureData.subject.rubrique.color;
            setCollected(pictureData.isCollected);
        }
        else
        {
            setPictureInactive();
        }

        // Sent after the slot changes size so the surrounding content can adjust;
        // DontRequireReceiver avoids an error if no component handles the message.
        contentResizer.SendMessage("doUpdateRectTransform", SendMessageOptions.DontRequireReceiver);
        highlightableRect.reset();
    }

    public void updateLayout()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(pictureRect);
    }

    public void collectPicture()
    {
        // Guarded by the data's own flag, so a second call does not report the picture, fade it or
        // play the sound again.
        if (!pictureData.isCollected)
        {
            pictureData.isCollected = true;
            SubjectManager.Instance.collectPicture(this);
            setCollected(true);
            AudioManager.Instance.playByName("CollectItem");
        }
    }

    public void setCollected(bool b)
    {
        Color c = pictureImage.color;
        if (b)
        {
            // Collected pictures are drawn at 20% alpha; only the alpha changes and the tint is
            // kept.
            c.a = 0.2f;
        }
        else
        {
            c.a = 1.0f;
        }
        pictureImage.color = c;
    }

    public void setPictureActive()
    {
        activeRoot.gameObject.SetActive(true);
        aspectRatioFitter.enabled = true;
        updateLayout();
    }

    public void setPictureInactive()
    {
        activeRoot.gameObject.SetActive(false);
        aspectRatioFitter.enabled = false;
        // The height goes to zero while the width is kept; the aspect fitter is disabled first so
        // that it does not set the height again.
        pictureRect.sizeDelta = new Vector2(pictureRect.sizeDelta.x, 0);
    }

    public void destroyStabilos()
    {
        // Only highlights on active objects are found, because includeInactive is not passed.
        List<HighlightObject> highlights = new List<HighlightObject>(GetComponentsInChildren<HighlightObject>());
        for (int i = highlights.Count - 1; i >= 0; --i)
        {
            Destroy(highlights[i].gameObject);
        }
    }
}
