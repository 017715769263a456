/*
 * Animates one card's experience bar on the settlement screen after a battle. Set works out how
 * many levels and how much leftover experience the gained amount yields, shows the card at its
 * final level right away, and starts the bar from the current fraction. Update then fills the bar
 * over a configured number of frames once IsActive is set to true. Stop jumps to the final bar
 * state and icon, and its guard keeps that to once per Set.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
using garravex;
using common;

public class CardSettlementSlot : MonoBehaviour
{
    public CardSlot CardSlot;
    public Image ExpBar;
    public Text ExpGotten;
    public Image LevelUpJump;

    int mStar;
    int mLevel;

    int mLevelIncrease;
    int mLevelExp;

    //步进的总帧数
    int mTotalFrame;
    //平均步进速度
    float mAverageVelocity;
    //当前步进帧数
    int mCurrentFrame;
    //当前百分比
    float mCurrentValue;

    bool mIsAnim;
    bool mIsActive;
    bool mIsStop;

    public bool IsAnim
    {
        get { return mIsAnim; }
    }

    public bool IsActive
    {
        set { mIsActive = value; }
    }

    public bool IsStop
    {
        get { return mIsStop; }
    }

    public void Update()
    {
        if (!mIsActive)
        {
            return;
        }

        if (mIsStop)
        {
            return;
        }

        // The step shrinks linearly from 2v to 0 over the frames, and summed over T frames it
        // gives v·T, the whole fill length. E.g. T = 10 and fill 1.5: v = 0.15, the first step is
        // 0.3 and the last is 0.
        mCurrentValue += 2.0f * mAverageVelocity * (mTotalFrame - 1 - mCurrentFrame) / (mTotalFrame - 1);
        // mCurrentValue counts in bars, so passing 1.0 means a level was crossed: the level-up
        // icon appears mid-animation and the bar shows only the fractional part.
        if (mCurrentValue >= 1.0f)
        {
            LevelUpJump.gameObject.SetActive(true);
            LevelUpJump.sprite = Logic.LoadSprite("Prefab/Icon/Common", "icon_level_up");
            LevelUpJump.SetNativeSize();
        }
        ExpBar.fillAmount = mCurrentValue % 1.0f;
        mCurrentFrame++;
        if (mCurrentFrame >= mTotalFrame)
        {
            Stop();
        }
    }

    void GetIncreaseLevel(int star, int level, int exp, int expGained, out int levelIncrease, out int levelExp, out int expCost, out float fillLength)
    {
        levelIncrease = 0;
        levelExp = 0;
        expCost = 0;
        fillLength = 0;

        // fillLength is measured in bars: each full level adds 1, and a partial level adds its
        // experience over that level's requirement. E.g. need 100, exp 40, gained 200, next level
        // needs 150: one level, cost 60, fill 0.6; then 140 < 150 leaves levelExp 140, cost 200,
        // fill about 1.53.
        int expNeeded = DbcManager.GetCardLevelUp(star, level);
        if (exp + expGained < expNeeded)
        {
            levelExp = exp + expGained;
            expCost = expGained;
            fillLength = (float)expGained / (float)expNeeded;
        }
        else if (exp + expGained == expNeeded)
        {
            // Filling the bar exactly counts as one level with no leftover.
            levelIncrease = 1;
            levelExp = 0;
            expCost = expGained;
            fillLength = (float)expGained / (float)expNeeded;
        }
        else
        {
            levelIncrease = 1;
            expCost = expNeeded - exp;
            fillLength = (float)(expNeeded - exp) / (float)expNeeded;

            var max_level = DbcManager.GetCardMaxLevel(star);

            level++;
            // Stops at the max level; if that is reached, expCost covers only the experience used
            // so far and levelExp stays 0.
            while (level < max_level.max_level)
            {
                expNeeded = DbcManager.GetCardLevelUp(star, level);
                if (expGained - expCost < expNeeded)
                {
                    levelExp = expGained - expCost;
                    expCost = expGained;
                    fillLength += (float)levelExp / (float)expNeeded;

                    break;
                }
                else
                {
                    levelIncrease++;
                    expCost += expNeeded;
                    fillLength += 1;
                }
                level++;
            }
        }
    }

    public void Set(int template, int star, bool awakened, int level, int exp, int expGained)
    {
        mStar = star;
        mLevel = level;
        mIsAnim = false;
        mIsActive = false;
        mIsStop = false;

        var max_level = DbcManager.GetCardMaxLevel(mStar);
        // A card already at max level gets no animation; Stop shows the max-level icon.
        if (mLevel >= max_level.max_level)
        {
            CardSlot.Refresh(template, mStar, awakened, mLevel, false);
            ExpGotten.gameObject.SetActive(false);

            Stop();
        }
        else
        {
            int expCost;
            float fillLength;

            GetIncreaseLevel(mStar, mLevel, exp, expGained, out mLevelIncrease, out mLevelExp, out expCost, out fillLength);

            // The card shows its final level before the bar animates.
            CardSlot.Refresh(template, mStar, awakened, mLevel + mLevelIncrease, false);

            ExpGotten.gameObject.SetActive(true);
            ExpGotten.text = string.Format("+{0}XP", expCost);

            // With no frame count configured, or no experience gained, the bar jumps straight to
            // its end state.
            if (BattleDataMgr.Config.CardExpBarIncreaseFrame <= 0 || expGained <= 0)
            {
                Stop();
                return;
            }

            LevelUpJump.gameObject.SetActive(false);

            mTotalFrame = BattleDataMgr.Config.CardExpBarIncreaseFrame;
            mAverageVelocity = fillLength / mTotalFrame;
            mCurrentFrame = 0;

            int levelUpExp = DbcManager.GetCardLevelUp(mStar, mLevel);
            // The bar starts from the current fraction of this level, e.g. 40 of 100 gives 0.4.
            mCurrentValue = (float)exp / (float)levelUpExp;
            ExpBar.fillAmount = mCurrentValue;

            mIsAnim = true;
        }
    }

    public void Stop()
    {
        // Applies the end state once, even when both Update and a caller stop the slot.
        if (mIsStop)
        {
            return;
        }

        mIsStop = true;

        var max_level = DbcManager.GetCardMaxLevel(mStar);
        // Below max level the bar shows the leftover over the final level's requirement; at max
        // level it is empty and shows the max-level icon.
        if (mLevel + mLevelIncrease < max_level.max_level)
        {
            int levelUpExp = DbcManager.GetCardLevelUp(mStar, mLevel + mLevelIncrease);
            ExpBar.fillAmount = (float)mLevelExp / (float)levelUpExp;

            if (mLevelIncrease < 1)
            {
                LevelUpJump.gameObject.SetActive(false);
            }
            else
            {
                LevelUpJump.gameObject.SetActive(true);
                LevelUpJump.sprite = Logic.LoadSprite("Prefab/Icon/Common", "icon_level_up");
                LevelUpJump.SetNativeSize();
            }
        }
        else
        {
            ExpBar.fillAmount = 0;
            LevelUpJump.gameObject.SetActive(true);
            LevelUpJump.sprite = Logic.LoadSprite("Prefab/Icon/Common", "icon_max_level");
            LevelUpJump.SetNativeSize();
        }
    }
}
