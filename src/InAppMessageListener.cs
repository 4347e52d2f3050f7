/*
 * Restore-result popup that keeps MenuManager.Avaliable false until OK is pressed, then plays a
 * click, sets it back and destroys itself. On wake it hides one of two texts when the purchase
 * flag and the source flag differ; otherwise both stay shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppMessageListener : MonoBehaviour {
	public Text nothingToRestoreText;
	public Text somethingToRestoreText;
	void Awake()
	{
		MenuManager.Avaliable = false;
		if(SingletonForScripts<StoreManager>.Instance.hasPurchaseToRestore && !Variables.isBtnRestoreSource)
		{
			nothingToRestoreText.enabled = false;
		}
		if(!SingletonForScripts<StoreManager>.Instance.hasPurchaseToRestore && Variables.isBtnRestoreSource)
		{
			somethingToRestoreText.enabled = false;
		}
	}
	public void onOkBtnClick()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
		MenuManager.Avaliable = true;
		Destroy(gameObject);
	}
}
