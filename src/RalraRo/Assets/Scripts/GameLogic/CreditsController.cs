using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using VerticalSys;

public class CreditsController : MonoBehaviour
{
    [Header("References")]
    public List<string> types = new List<string>();
    public List<GameObject> creditLinePrefabs = new List<GameObject>();
    public TextAsset creditsFile;
    public Transform creditsRoot;
    public SpriteAtlas atlas;


    // Start is called before the first frame update
    void Start()
    {

    }

    public void clearCredits()
    {
        VerticUtils.destroyChildren(creditsRoot, 0);
    }
}
