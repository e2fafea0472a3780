/*
 * Builds the credits at Start from a tab-separated text asset. In each line, the first cell
 * selects a prefab through its index in types, so types and creditLinePrefabs must be parallel
 * lists, and the second cell becomes the line's value. Lines with fewer than two cells or an
 * unknown type are skipped.
 */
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
        foreach (string line in creditsFile.text.Split('\n'))
        {
            // Trimming '\r' handles CRLF files: the line "A\tB\r" gives type "A" and value "B".
            string[] cells = line.TrimEnd('\r').Split('\t');
            int typeIndex = types.IndexOf(cells[0]);
            if (cells.Length < 2 || typeIndex < 0)
            {
                continue;
            }
            GameObject lineObject = Instantiate(creditLinePrefabs[typeIndex]);
            lineObject.transform.SetParent(creditsRoot, false);
            CreditLineController creditLine = lineObject.GetComponent<CreditLineController>();
            // The value and the controller are set before init, which reads both.
            creditLine.value = cells[1];
            creditLine.creditsController = this;
            creditLine.init();
        }
    }

    public void clearCredits()
    {
        VerticUtils.destroyChildren(creditsRoot, 0);
    }
}
