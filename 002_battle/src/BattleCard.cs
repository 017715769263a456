/// <summary>
/// Small MonoBehaviour widgets fill in the floating battle texts and numbers shown over a card, and
/// an abstract BattleCard base gives every card the same public interface. Label-only widgets set
/// their localized text once in Start, while the others expose Refresh methods that look up spell,
/// buff, rune-prefix or resource records through DbcManager and write an icon, a name or a number.
/// BattleCard stores its battle.Unit in Initialize and forwards each public update to a protected
/// abstract hook that a concrete card implements, so Initialize must run before Die. It also flips
/// groups of transforms for a reversed view and picks random hit and strike anchor transforms.
/// </summary>
public class FlutterBombResist : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		// The text is read once when the component starts; none of these label-only widgets has a
		// Refresh, so the text stays fixed for the widget's lifetime.
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_bomb_resist);
	}
}

public class FlutterCastSpell : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Image SpellIcon;
	public UnityEngine.UI.Text SpellName;

	public void Refresh(int spellId)
	{
		var dBSpell = DbcManager.GetSpell(spellId);
		// The spell record supplies both the icon sprite name, loaded from the Spell icon folder,
		// and the language id that GetGlobalText turns into the shown name.
		SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", dBSpell.icon);
		SpellName.text = DbcManager.GetGlobalText(dBSpell.name_lang_id);
	}
}

public class FlutterCounter : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_counter);
	}
}

public class FlutterDamage : UnityEngine.MonoBehaviour
{
	public Digital DamageDigital;

	public void Refresh(int damage)
	{
		// The number goes to Digital along with the Battle icon folder and a sprite-set name;
		// damage uses its own set, DoT and reflect share the dot set, and heal, leech and HoT
		// share the hp set.
		DamageDigital.Refresh(
			"Prefab/Icon/Battle",
			"battle_damage_flutter_digital", damage);
	}
}

public class FlutterDamageResult : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	public void Refresh(commdef.SPELL_DAMAGE_TYPE damageType)
	{
		// Only critical, miss and crushing results have a label; any other damage type logs an
		// error and leaves the previous text in place.
		switch (damageType)
		{
			case commdef.SPELL_DAMAGE_TYPE.CRITICAL:
				Text.text = DbcManager.GetUIText(garravex.UIText.flutter_crit);
				break;
			case commdef.SPELL_DAMAGE_TYPE.MISSING:
				Text.text = DbcManager.GetUIText(garravex.UIText.flutter_missing);
				break;
			case commdef.SPELL_DAMAGE_TYPE.CRUSHING:
				Text.text = DbcManager.GetUIText(garravex.UIText.flutter_crushing);
				break;
			default:
				UnityEngine.Debugger.LogError(
					"FlutterDamageResult，技能伤害类型未处理：" + damageType);
				break;
		}
	}
}

public class FlutterDot : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text DotText;
	public Digital DamageDigital;

	void Start()
	{
		DotText.text = DbcManager.GetUIText(garravex.UIText.flutter_dot);
	}

	public void Refresh(int damage)
	{
		DamageDigital.Refresh(
			"Prefab/Icon/Battle",
			"battle_dot_flutter_digital", damage);
	}
}

public class FlutterEffectResist : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	public void Refresh(commdef.BUFF_RESIST_TYPE type)
	{
		// Unlike the Start-based labels, this text changes on each Refresh to the description
		// DbcManager returns for the resist type.
		Text.text = DbcManager.GetEffectResistDesc(type);
	}
}

public class FlutterEndure : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_endure);
	}
}

public class FlutterGainMana : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_increase_mana);
	}
}

public class FlutterGainStep : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_increase_step);
	}
}

public class FlutterGainTurn : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_gain_turn);
	}
}

public class FlutterHot : UnityEngine.MonoBehaviour
{
	public Digital HotDigital;

	public void Refresh(int hp)
	{
		HotDigital.Refresh(
			"Prefab/Icon/Battle",
			"battle_hp_flutter_digital", hp);
	}
}

public class FlutterIgnoreDefense : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_ignore_defense);
	}
}

public class FlutterKilledLoot : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Image LootIcon;
	public UnityEngine.UI.Text LootCount;

	public void Refresh(commdef.GAME_RESOURCE_TYPE type, int count)
	{
		var dBResource = DbcManager.GetGameResource(type);
		LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dBResource.icon);
		// The count is shown with a leading plus, so a count of 5 reads "+5".
		LootCount.text = "+" + count;
	}
}

public class FlutterLeech : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text LeechText;
	public Digital LeechDigital;

	void Start()
	{
		LeechText.text = DbcManager.GetUIText(garravex.UIText.flutter_leech);
	}

	public void Refresh(int leech)
	{
		LeechDigital.Refresh(
			"Prefab/Icon/Battle",
			"battle_hp_flutter_digital", leech);
	}
}

public class FlutterLostMana : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_decrease_mana);
	}
}

public class FlutterLostStep : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_decrease_step);
	}
}

public class FlutterMountBuff : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text BuffName;

	public void Refresh(commdef.BUFF_TYPE type)
	{
		var dBBuff = DbcManager.GetBuff(type);
		BuffName.text = DbcManager.GetGlobalText(dBBuff.name_lang_id);
	}
}

public class FlutterRecovery : UnityEngine.MonoBehaviour
{
	public Digital HealDigital;

	public void Refresh(int heal)
	{
		HealDigital.Refresh(
			"Prefab/Icon/Battle",
			"battle_hp_flutter_digital", heal);
	}
}

public class FlutterRecoveryPrevent : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text Text;

	void Start()
	{
		Text.text = DbcManager.GetUIText(garravex.UIText.flutter_recovery_prevent);
	}
}

public class FlutterReflect : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text ReflectText;
	public Digital DamageDigital;

	void Start()
	{
		ReflectText.text = DbcManager.GetUIText(garravex.UIText.flutter_reflection);
	}

	public void Refresh(int damage)
	{
		DamageDigital.Refresh(
			"Prefab/Icon/Battle",
			"battle_dot_flutter_digital", damage);
	}
}

public class FlutterTriggerRunePrefix : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Text PrefixName;

	public void Refresh(commdef.RUNE_PREFIX type)
	{
		var dBPrefix = DbcManager.GetRunePrefix(type);
		PrefixName.text = DbcManager.GetGlobalText(dBPrefix.name_lang_id);
	}
}

public class FlutterTriggerSpell : UnityEngine.MonoBehaviour
{
	public UnityEngine.UI.Image SpellIcon;
	public UnityEngine.UI.Text SpellName;

	public void Refresh(int spellId, TriggerCast.StackInfo stackCount)
	{
		var dBSpell = DbcManager.GetSpell(spellId);
		SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", dBSpell.icon);
		// A null stack info or a stack of zero shows the bare spell name.
		if (stackCount == null || stackCount.Stack == 0)
		{
			SpellName.text = DbcManager.GetGlobalText(dBSpell.name_lang_id);
		}
		else
		{
			// A nonzero stack is appended in parentheses after the name, so a spell named Fireball
			// with Stack 3 reads "Fireball(+3)".
			SpellName.text = string.Format("{0}({1}{2})",
				DbcManager.GetGlobalText(dBSpell.name_lang_id),
				stackCount.Stack < 0 ? "-" : "+", 
				stackCount.Stack);
		}
	}
}

/// <summary>
/// Every public method below only forwards to the matching abstract hook, so showing HP, mana,
/// buffs, action steps and the turn mark belongs entirely to subclasses.
/// </summary>
public abstract class BattleCard : UnityEngine.MonoBehaviour
{
	public UnityEngine.CanvasGroup Container;
	public UnityEngine.Animator AnimatorCtrl;

	[UnityEngine.Space]
	public UnityEngine.RectTransform DeadNReviveEffectLayer;
	public UnityEngine.RectTransform ManaFlightEffectLayer;
	public UnityEngine.RectTransform HitEffectLayer;
	public UnityEngine.RectTransform FlutterEffectLayer;

	[UnityEngine.Space]
	public UnityEngine.Transform[] ReverseList;
	public UnityEngine.Transform[] ReverseRestoreList;

	[UnityEngine.Space]
	public UnityEngine.Transform[] RandomHitPoints;
	public UnityEngine.Transform[] RandomStrikePoints;

	/// <summary>
	/// Written only through the ClickCall setter and cleared in Die.
	/// </summary>
	protected Callback<battle.Unit> mClickCall;
	/// <summary>
	/// Assigned only in Initialize; Die reads its BuffList, so calling Die before Initialize fails
	/// on a null owner.
	/// </summary>
	protected battle.Unit mOwner;

	protected abstract void OnInitialize();
	protected abstract void OnDie();
	protected abstract void OnRevive();
	protected abstract void OnHpUpdate(int lastHp, int hp, int maxHp);
	protected abstract void OnActionUpdate(int step);
	protected abstract void OnManaUpdate(int mana, int maxMana);
	protected abstract void OnBuffUpdate(System.Collections.Generic.List<BuffInfo> list);
	protected abstract void OnBattleSpellUpdate();
	protected abstract void OnBattleSpellStackCountUpdate(int spellId, int stackCount);
	protected abstract void OnSetTurnMarkActive(bool value);
	protected abstract UnityEngine.Sprite OnGetAvatar();
	protected abstract UnityEngine.Vector3 OnGetManaBottlePosition();

	public Callback<battle.Unit> ClickCall
	{
		set { mClickCall = value; }
	}

	public battle.Unit Owner
	{
		get { return mOwner; }
	}

	protected void SetImageGrayBlurOwner(UnityEngine.GameObject go)
	{
		// Passing true includes components on inactive children, so blur images that are hidden
		// now still receive the owner.
		BattleImageGrayBlur[] blurs = go.GetComponentsInChildren<BattleImageGrayBlur>(true);
		for (int i = 0; i < blurs.Length; i++)
		{
			blurs[i].Owner = mOwner;
		}
	}

	public void Initialize(battle.Unit owner)
	{
		mOwner = owner;
		// The owner is stored before OnInitialize runs, so the subclass can read mOwner while it
		// builds its view.
		OnInitialize();
	}

	public void Die()
	{
		// Order matters: the subclass handles death first, then the owner's buffs are cleared and
		// OnBuffUpdate receives null, so every OnBuffUpdate override must handle a null list.
		OnDie();
		mOwner.BuffList.Clear();
		OnBuffUpdate(null);
		// The turn mark is hidden and the click callback is dropped until ClickCall is assigned
		// again.
		SetTurnMarkActive(false);
		mClickCall = null;
	}

	public void Revive()
	{
		OnRevive();
	}

	public void HpUpdate(int lastHp, int hp, int maxHp)
	{
		OnHpUpdate(lastHp, hp, maxHp);
	}

	public void ActionUpdate(int step)
	{
		OnActionUpdate(step);
	}

	public void ManaUpdate(int mana, int maxMana)
	{
		OnManaUpdate(mana, maxMana);
	}

	public void BuffUpdate(System.Collections.Generic.List<BuffInfo> list)
	{
		OnBuffUpdate(list);
	}

	public void BattleSpellUpdate()
	{
		OnBattleSpellUpdate();
	}

	public void BattleSpellStackCountUpdate(int spellId, int stackCount)
	{
		OnBattleSpellStackCountUpdate(spellId, stackCount);
	}

	public void SetTurnMarkActive(bool value)
	{
		OnSetTurnMarkActive(value);
	}

	public UnityEngine.Sprite GetAvatar()
	{
		return OnGetAvatar();
	}

	public UnityEngine.Vector3 GetManaBottlePosition()
	{
		return OnGetManaBottlePosition();
	}

	public void CardReverse()
	{
		int i;

		// ReverseList transforms turn 180 degrees about Y and ReverseRestoreList transforms turn
		// -180 degrees; when a restore transform is a child of a reversed one, the two rotations
		// add up to 0, so that child faces forward again.
		UnityEngine.Quaternion qt1 = UnityEngine.Quaternion.Euler(0f, 180f, 0f);
		for (i = 0; i < ReverseList.Length; i++)
		{
			ReverseList[i].localRotation = qt1;
		}

		UnityEngine.Quaternion qt2 = UnityEngine.Quaternion.Euler(0f, -180f, 0f);
		for (i = 0; i < ReverseRestoreList.Length; i++)
		{
			ReverseRestoreList[i].localRotation = qt2;
		}
	}

	public void CardReverseRestore()
	{
		int i;

		// Both lists go back to the identity rotation, whatever rotation they had before.
		UnityEngine.Quaternion qt1 = UnityEngine.Quaternion.Euler(0f, 0f, 0f);
		for (i = 0; i < ReverseList.Length; i++)
		{
			ReverseList[i].localRotation = qt1;
		}

		for (i = 0; i < ReverseRestoreList.Length; i++)
		{
			ReverseRestoreList[i].localRotation = qt1;
		}
	}

	public UnityEngine.Transform RandomHitPoint()
	{
		// Random.Range with int arguments excludes the upper bound, so with 4 points the index
		// runs from 0 to 3; an empty array gives index 0 and throws.
		return RandomHitPoints[UnityEngine.Random.Range(0, RandomHitPoints.Length)];
	}

	public UnityEngine.Transform RandomStrikePoint()
	{
		// Same selection as RandomHitPoint, over the strike anchors.
		return RandomStrikePoints[UnityEngine.Random.Range(0, RandomStrikePoints.Length)];
	}
}
