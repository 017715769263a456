/*
 * Shows a card template's details through a BaseCardDetail. OnPreStart picks an OnOpen overload
 * from the open-argument count, and the shorter forms fill in awakened false and star 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBaseCardDetail : PanelPopupLarge
{
    public BaseCardDetail CardDetail;
    public Button CloseBtn;

    protected override void OnPreStart()
    {
        // With any argument count other than one to three, no OnOpen runs and the detail is never
        // refreshed.
        if (ArgsLength == 3)
        {
            InvokeArgs<int, bool, int>(OnOpen);
        }
        else if (ArgsLength == 2)
        {
            InvokeArgs<int, bool>(OnOpen);
        }
        else if (ArgsLength == 1)
        {
            InvokeArgs<int>(OnOpen);
        }
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    private void OnOpen(int templateId, bool awakened, int star)
    {
        CardDetail.RefreshNormalCard(templateId, awakened, star, true);
    }


 	private void OnOpen(int templateId, bool awakened)
	{
		CardDetail.RefreshNormalCard(templateId, awakened, 0, true);
	}
	
	private void OnOpen(int templateId)
	{
		CardDetail.RefreshNormalCard(templateId, false, 0, true);
	}
	
	private void OnCloseClick()
	{
		GameUI.Close(DbcPanel.id);
	}
}
