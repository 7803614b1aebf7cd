/*
 * Runs a round of quick-time buttons. CreateQTE restarts a coroutine that shows 3 to 5 SingleQTE
 * children at distinct positions drawn from QTEpos, waits until as many hides have been counted,
 * and sets allClean when the click count equals the button count. SingleQTE updates both counters,
 * and HideQTE hides every button, which also counts toward ending the wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_bosBat_QTE : MonoSingleton<UI_bosBat_QTE> {
    public int clickCounts = 0;
    public int hideCounts = 0;
    public bool allClean = false;

    private SingleQTE[] allQTEs = new SingleQTE[7];
    public Vector3[] QTEpos = new Vector3[15];

    private List<int> UseNodes = new List<int>();

    void Awake() {
        allQTEs = GetComponentsInChildren<SingleQTE>();
    }

    public void CreateQTE() {
        StopCoroutine("IE_CreateQTE");
        StartCoroutine("IE_CreateQTE");
    }

    IEnumerator IE_CreateQTE() {
        clickCounts = 0;
        hideCounts = 0;
        UseNodes.Clear();
        // Random.Range with ints excludes the upper bound, so count is 3, 4 or 5.
        int count = Random.Range(3, 6);
        for (int i = 0; i < count; i++) {
            if(i > allQTEs.Length - 1) {
                i %= 7;
            }
            allQTEs[i].Appear(QTEpos[GetNode()]);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(1f);

        while(hideCounts < count) {
            yield return null;
        }

        allClean = (clickCounts == count);

        UseNodes.Clear();
    }

    public void HideQTE() {
        for(int i=0; i< allQTEs.Length; i++) {
            allQTEs[i].Hiden();
        }
    }

    /// <summary>
    /// Draws from 0 to 14 and redraws when the node is already taken in this round.
    /// </summary>
    private int GetNode() {
        int node = Random.Range(0, 15);

        for(int i = 0; i < UseNodes.Count; i++) {
            if(node == UseNodes[i]) {
                return GetNode();
            }
        }

        UseNodes.Add(node);
        return node;
    }
}
