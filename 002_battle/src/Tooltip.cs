/*
 * Panel that shows a title and content text and plays the UI button sound each time it becomes
 * active.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;
using commdef;

public class Tooltip : MonoBehaviour
{
	public RectTransform Container;
	public Text Title;
	public Text Content;

	private void OnEnable()
    {
        SeManager.Play(Data.PlayerDataMgr.Config.SeUIButton01);
    }

    public void Set(string title, string content)
    {
        Title.text = title;
        Content.text = content;
        // Height follows the content's preferred height plus 100 units; width is kept.
        Container.sizeDelta = new Vector2(Container.sizeDelta.x, Content.preferredHeight + 100);
    }
}
