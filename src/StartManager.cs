/*
 * Runs the splash: it fades BG in over 0.5 s, waits 2 s, enables GameStart, fades BG out, and then
 * deactivates BG's parent.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class StartManager :MonoBehaviour
{
    private GameStart gameStart;

    public Image BG;

	void Start ()
	{
	    // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
	    Screen.sleepTimeout = -1;
        gameStart = transform.GetComponent<GameStart>();
        ShowBG();
    }

    private void ShowBG()
    {
        BG.DOFade(1, 0.5f).onComplete += OnShowEnd;
    }

    private void OnShowEnd()
    {
        StartCoroutine(WaitShow());
    }

    IEnumerator WaitShow()
    {
        yield return new WaitForSeconds(2f);
        gameStart.enabled = true;
        HideBG();
    }

    private void HideBG()
    {
        BG.DOFade(0, 0.5f).onComplete += OnHideEnd;
    }

    private void OnHideEnd()
    {
        BG.transform.parent.gameObject.SetActive(false);
    }
}
