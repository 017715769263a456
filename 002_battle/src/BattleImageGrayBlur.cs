/*
 * Each frame, this picks a material for the sibling Image from the owner unit's state and applies
 * it only when it changes. A striking unit gets blur if CanBeBlur allows it. A puppet gets gray if
 * CanBeGray allows it, and a striking puppet gets the combined gray-blur material when both flags
 * are set. Otherwise the material is null and the Image's default is restored. Nothing happens
 * until Owner is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BattleImageGrayBlur : MonoBehaviour
{
    //死亡可置灰
    public bool CanBeGray;

    //造成伤害可模糊
    public bool CanBeBlur;

    Image mImage;
    battle.Unit mOwner;

    public battle.Unit Owner
    {
        set
        {
            mOwner = value;
            if (value == null)
            {
                Debugger.LogError("card_gray_blur_config设置Owner为null");
            }
        }
    }

	void Start()
	{
        mImage = GetComponent<Image>();
        if(!CanBeGray && !CanBeBlur)
        {
            Debugger.LogError("card_gray_blur_config既不能Gray也不能Blur");
        }
	}

	void Update()
    {
        // Until an owner is set, the Image keeps whatever material it already has.
        if(mOwner == null)
        {
            return;
        }
        // Null here means no effect; SetMaterial then restores or keeps the Image's default
        // material.
        Material material = null;
        if(mOwner.IsStriking)
        {
            // For example, a striking puppet with both flags gets MaterialGrayBlur, and with only
            // CanBeGray it gets MaterialGray.
            if (mOwner.IsPuppet)
            {
                if(CanBeGray)
                {
                    material = CanBeBlur ? Data.BattleDataMgr.Config.MaterialGrayBlur : Data.BattleDataMgr.Config.MaterialGray;
                }
                else if (CanBeBlur)
                {
                    material = Data.BattleDataMgr.Config.MaterialBlur;
                }
            }
            else
            {
                // A striking unit that is not a puppet can only be blurred; CanBeGray is ignored
                // here.
                if (CanBeBlur)
                {
                    material = Data.BattleDataMgr.Config.MaterialBlur;
                }
            }
        }
        else
        {
            if (mOwner.IsPuppet)
            {
                if (CanBeGray)
                {
                    material = Data.BattleDataMgr.Config.MaterialGray;
                }
            }
        }
        SetMaterial(mImage, material);
    }

    void SetMaterial(Image image, Material material)
    {
        // This skips the assignment when the material is already applied, or when clearing while
        // the Image already shows its default, so it is not reassigned every frame.
        if (null == image
            || material == image.material
            || (null == material && image.defaultMaterial == image.material))
            return;
        image.material = material;
    }
}
