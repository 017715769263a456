/*
 * Badge on the secret tab. Each frame it counts how many of the player's secrets have at least one
 * normal-type battle at their card's born star. It shows that count, or hides the badge when the
 * count is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableToggleDungeonSecret : TableToggle
{
    public GameObject SecretCountContainer;
    public Text SecretCount;

    private int mCount;

    void Update()
    {
        mCount = 0;
        var secretInfoList = Data.PlayerDataMgr.User.SecretInfoList;
        for (var i = 0; i < secretInfoList.Count; ++i)
        {
            var card = DbcManager.GetCard(Data.PlayerDataMgr.User.SecretInfoList[i].CardTemplateId);
            var secretBattles = DbcManager.GetSecretBattle(card.born_star);
            for (var j = 0; j < secretBattles.Length; ++j)
            {
                if (secretBattles[j] == null)
                {
                    continue;
                }
                if (secretBattles[j].type != commdef.SECRET_TYPE.ST_NORMAL)
                {
                    continue;
                }
                ++mCount;
                // The break makes a secret with several normal battles count once: three secrets
                // with two matches each give 3.
                break;
            }
        }

        if (mCount > 0)
        {
            SecretCountContainer.SetActive(true);
            SecretCount.text = mCount.ToString();
        }
        else
        {
            SecretCountContainer.SetActive(false);
        }
    }
}
