/*
 * Plays the spell charge animation for a casting unit. Play sets the school background and the
 * card avatar images, mirrors the view for enemy units, and starts a random clip from the animator
 * at the battle speed multiplier. It returns how long that clip lasts in real time.
 */
using UnityEngine;
using UnityEngine.UI;
using battle;
using common;
using static Data;
using garravex;

public class SpellCharge : MonoBehaviour
{
    public Animator AnimatorCtrl;
    public Image AvatarBackground;
    public Image CardGhost;
    public Image CardAvatar;

    public float Play(Unit caster)
    {
        Card dbcCard = DbcManager.GetCard(caster.UnitData.TemplateId);        
        AvatarBackground.sprite = Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)dbcCard.school);
        AvatarBackground.SetNativeSize();
        CardGhost.sprite = caster.Card.GetAvatar();
        CardGhost.SetNativeSize();
        CardAvatar.sprite = caster.Card.GetAvatar();
        CardAvatar.SetNativeSize();

        // Enemy casters are turned 180 degrees around the vertical axis. Ally casters leave the
        // rotation as it is.
        if(caster.IsAlly == false)
        {
            Quaternion enemyRotation = Quaternion.Euler(0, 180, 0);
            AnimatorCtrl.transform.localRotation = enemyRotation;
        }

        // Stays zero if no controller or clip is found, so callers get no wait time in those
        // cases.
        float playTime = 0f;
        if (null == AnimatorCtrl.runtimeAnimatorController)
        {
            UnityEngine.Debugger.LogError("施法准备形象AnimatorController不存在，卡牌template id：" + caster.UnitData.TemplateId);
        }
        else
        {
            AnimationClip[] clips = AnimatorCtrl.runtimeAnimatorController.animationClips;
            if (null != clips &&  clips.Length > 0)
            {
                AnimatorCtrl.speed = Logic.GetBattleSpeedMultiplier();
                int index = UnityEngine.Random.Range(0, clips.Length);
                // Clip length is divided by the playback speed. For example, a 1.2 second clip at
                // multiplier 2 returns 0.6.
                playTime = clips[index].length / AnimatorCtrl.speed;
                AnimatorCtrl.Play(clips[index].name, 0, 0);
            }
            else
            {
                UnityEngine.Debugger.LogError("施法准备形象动画Clip不存在，卡牌template id：" + caster.UnitData.TemplateId);
            }
        }
        // The charge sound plays even when no animation ran.
        SeManager.Play(caster.CardConfig.SeSpellCharge);
        return playTime;
    }
}
