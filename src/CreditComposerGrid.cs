/*
 * Fills a UIGrid with one label per distinct composer name. Start looks up the author of every
 * music entry, keeps each name once, sorts the names, adds a child label for each and repositions
 * the grid. A coroutine then moves m_composerLabel back to the origin one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreditComposerGrid : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    private GameObject m_composerLabelPrefab;
    [SerializeField]
    private GameObject m_composerLabel;
    #endregion

    private void Start()
    {
        List<string> composerNames = new List<string>();

        foreach (var m in Music.GetDataList())
        {
            string pName = Author.GetDataWithId(m.author).name;
            // Contains is a linear scan of the names gathered so far; two songs by the same author
            // produce only one label.
            if (!composerNames.Contains(pName))
            {
                composerNames.Add(pName);
            }
        }

        // The default string ordering makes the labels alphabetical, so the names B, A, C come out
        // as A, B, C.
        composerNames.Sort();

        foreach (var name in composerNames)
        {
            GameObject l = NGUITools.AddChild(this.gameObject, m_composerLabelPrefab);

            l.GetComponent<UILabel>().text = name;
            l.name = name;
        }

        GetComponent<UIGrid>().Reposition();

        StartCoroutine("Reposition");
    }

    private IEnumerator Reposition()
    {
        // Waits one frame, so the position reset lands after the frame in which the grid was
        // filled and repositioned.
        yield return null;

        m_composerLabel.transform.localPosition = new Vector3(0f, 0f, 0f);
    }
}
