/*
 * A quick-time button placed by Appear; every hide, including the one in Start, adds to
 * UI_bosBat_QTE.hideCounts, and a click also adds to clickCounts.
 */
using UnityEngine;

public class SingleQTE : MonoBehaviour {
    void Start() {
        Hiden();
    }

    public void Appear(Vector3 pos) {
        transform.localPosition = pos;
    }

    void OnClick() {
        MonoSingleton<UI_bosBat_QTE>.Instance.clickCounts++;
        Hiden();
    }

    public void Hiden() {
        MonoSingleton<UI_bosBat_QTE>.Instance.hideCounts++;
        Global.HideOrAppear(transform, false);
    }
}
