/*
 * Base for the main city buttons. Awake caches the subclass's button id before Start reads it to
 * set the label from the table, and Start then hands over to the subclass's OnStart.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public abstract class MainButton : MonoBehaviour
{
	public Button MainBtn;
	public Text BtnName;

	protected MainButtonId mButtonId;

	public MainButtonId ButtonId
	{
		get
		{
			return mButtonId;
		}
	}

	#region MonoBehavior functions

	private void Awake()
	{
		mButtonId = GetButtonId();
	}

	private void Start()
	{
		BtnName.text = DbcManager.GetMainButtonName(mButtonId);
		OnStart();
	}

	#endregion

	#region protected functions

	protected abstract void OnStart();
	protected abstract MainButtonId GetButtonId();

	#endregion
}
