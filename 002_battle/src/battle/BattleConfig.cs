/*
 * Data holder for battle tuning: speeds, distances, frame counts, lookup tables, materials, effect
 * prefabs, music and sound effects. Every field is public and writable and there is no
 * constructor, so each value is 0 or null until other code fills it. Code reads it through
 * Data.BattleDataMgr.Config; for example, BombCategoryHandler takes its flutter interval and bomb
 * and dot prefabs from here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class BattleConfig
    {
        /// <summary>
        /// An array with no length fixed by this class; it is null until assigned.
        /// </summary>
        public float[] BattleSpeedMultiplier;                                               // 战斗速度倍率
        /// <summary>
        /// Most motion values here are ints, so only the float fields can hold fractional values.
        /// </summary>
        public int CardTurnStartOutSpeed;                                                   // 卡牌进入回合的速度
        public int CardTurnStartOutDistance;                                                // 卡牌进入回合的距离
        public int GemMatchRemindFrameInterval;                                             // 消除提示闪烁帧间隔
        public int GemMatchRemindLoopTimes;                                                 // 消除提示闪烁次数
        public int IdleFrameBeforeGemExchange;                                              // 宝石交换间隔，之后进行宝石交换
        public int GemExchangeSpeed;                                                        // 宝石交换速度
        public int GemFallSpeed;                                                            // 宝石下落速度
        public int GemFallFrameInterval;                                                    // 按列下落，下一列的帧间隔数
        public int ManaFlightSpeed;                                                         // 魔法力飞行速度
        public int ManaFlightSpeedIncrement;                                                // 魔法力飞行速度增量
        public int ManaFlightBezierDistancePercent;                                         // 魔法力飞行贝塞尔距离百分比
        public float ManaTakeOffAngle;                                                      // 魔法力起飞角度范围
        public int IdleFrameBeforeManaContinueFlight;                                       // 持续飞行，魔法力继续飞行前的间隔
        /// <summary>
        /// The flutter intervals are frame counts. Each flutter handler reads its own interval when
        /// it is constructed.
        /// </summary>
        public int DefaultFlutterFrameInterval;                                             // 默认波动顺序切换帧间隔数
        public int BuffFlutterFrameInterval;                                                // Buff波动顺序切换帧间隔数
        /// <summary>
        /// BombCategoryHandler copies this into its interval in its constructor, so later changes
        /// do not reach handlers that already exist.
        /// </summary>
        public int BombFlutterFrameInterval;                                                // Bomb波动顺序切换帧间隔数
        public int KilledLootFlutterFrameInterval;                                          // KilledLoot的波动顺序切换帧间隔数
        public int KilledLootFlutterIdleFrame;                                              // 角色死亡战利品波动动画后的停顿帧数
        public int CardStrikeChargeSpeed;                                                   // 卡牌攻击蓄力速度
        public int CardStrikeChargeDistance;                                                // 卡牌攻击蓄力距离
        public int CardStrikeChargeIdleFrame;                                               // 卡牌攻击蓄力完成停顿帧数
        public int CardStrikeFlightSpeedIncrement;                                          // 卡牌攻击飞行增速数值
        public int CardStrikeFlightSpeed;                                                   // 卡牌攻击飞行初始速度
        public int CardStrikeHomeSpeed;                                                     // 卡牌攻击飞行回原位置速度
        public int CardContinueStrikeBackSpeed;                                             // 卡牌继续攻击的后退速度
        public int CardContinueStrikeBackDistance;                                          // 卡牌继续攻击的后退距离
        public int CardContinueStrikeBackIdleFrame;                                         // 卡牌继续攻击的后退后停顿帧数
        public int ScaleChargeStartShrinkSpeed;                                             // Scale型攻击起始缩水速度
        public int ScaleChargeStartShrinkScale;                                             // Scale型攻击起始缩水的大小
        public int ScaleChargeIdleFrameAfterStartShrink;                                    // Scale型攻击起始缩水完成停顿帧数
        public int ScaleChargeExpandSpeed;                                                  // Scale型攻击膨胀速度
        public int ScaleChargeExpandScale;                                                  // Scale型攻击膨胀的大小（在起始缩水的大小上再增加该大小）
        public int ScaleChargeEndShrinkSpeed;                                               // Scale型攻击结束缩水速度（比起始缩水速度更快恢复成原状）
        public int ScaleChargeContinueShrinkSpeed;                                          // Scale型攻击持续缩水速度
        public int ScaleChargeContinueShrinkScale;                                          // Scale型攻击持续膨胀的大小
        public int ScaleChargeContinueIdleFrameAfterShrink;                                 // Scale型攻击持续膨胀完成停顿帧数
        public int MissileFlightSpeedIncrement;                                             // 导弹型攻击飞行的增速数值
        public int MissileFlightFrame;                                                      // 导弹型攻击飞行达到目标的所需帧数
        /// <summary>
        /// One of the few float fields, along with the other bar speed and the take-off angle.
        /// </summary>
        public float CardHpBarChangeSpeed;                                                  // 卡牌血量条变化速度
        public float CardActionBarChangeSpeed;                                              // 卡牌行动条变化速度
        public int CardExpBarIncreaseFrame;                                                 // 卡牌经验条增加帧数
        public int ArenaScoreJumpFrame;                                                     // 竞技场分数跳变间隔帧数
        public int WaitSecondBeforeShowWorldBossSkip;                                       // 等待进入战斗多少秒后才可跳过
        public int IdleFrameBeforeAttackWorldBoss;                                          // 等待多少帧后打击世界Boss
        public int WorldBossBattleDurationSecond;                                           // 世界Boss战斗战斗持续时间（单位：秒）

        /// <summary>
        /// Keyed by an int shot count, with an int array of frames per key; null until assigned.
        /// </summary>
        public Dictionary<int, int[]> Times2MissileShootStartFrame;                         // 导弹在第几次发射时比较特殊，需特殊处理
        public Dictionary<int, int[]> Times2AllyHitStartFrame;                              // 当发射次数为某一个值时的hit配置
        public Dictionary<int, int[]> Times2EnemyCenterHitStartFrame;                       // 当发射次数为某一个值时的hit配置

        /// <summary>
        /// Shared Material references; nothing in this class copies them.
        /// </summary>
        public Material MaterialGray;                                                       // 灰色
        public Material MaterialBlur;                                                       // 模糊
        public Material MaterialGrayBlur;                                                   // 灰色模糊

        public GameObject TurnMarkAlly;                                                     // 自己的回合标记特效
        public GameObject TurnMarkEnemy;                                                    // 敌方的回合标记特效

        /// <summary>
        /// These three tables are keyed by commdef.MANA and hold one prefab per mana type that has
        /// been registered.
        /// </summary>
        public Dictionary<commdef.MANA, GameObject> ManaType2MatchEffect;                   // 魔法力消除宝石特效
        public Dictionary<commdef.MANA, GameObject> ManaType2FlightEffect;                  // 魔法力飞行特效
        public Dictionary<commdef.MANA, GameObject> ManaType2AbsorbEffect;                  // 魔法力吸收特效
        public GameObject EffectManaSurge;                                                  // 魔力激增特效
        public GameObject EffectGemTransform;                                               // 宝石转化特效
        public GameObject EffectGemDestroy;                                                 // 宝石销毁特效
        public GameObject EffectGemExplode;                                                 // 宝石爆炸特效
        public GameObject EffectMatrixManualTarget;                                         // 棋阵指定目标特效
        public GameObject EffectBombExplode;                                                // 引爆bomb特效
        public GameObject EffectCardRevive;                                                 // 卡牌复活特效
        public GameObject EffectCardDie;                                                    // 卡牌死亡特效
        public GameObject EffectFocusTarget;                                                // 单位聚焦特效
        public GameObject EffectComZeroDamage;                                              // 小怪受到0伤害的特效


        public GameObject FlutterEffectDamage;                                              // 伤害特效
        public GameObject FlutterEffectRecovery;                                            // 恢复特效(恢复生命值加产生护盾)
        public GameObject FlutterEffectLeech;                                               // 吸血特效(恢复小于伤害时显示)
        public GameObject FlutterEffectHot;                                                 // 持续恢复特效
        public GameObject FlutterEffectDamageResult;                                        // 伤害结果特效
        /// <summary>
        /// Passed by BombCategoryHandler into each FlutterElementBomb it queues.
        /// </summary>
        public GameObject FlutterEffectBomb;                                                // 爆炸特效
        /// <summary>
        /// Passed by BombCategoryHandler into each FlutterElementDot it queues.
        /// </summary>
        public GameObject FlutterEffectDot;                                                 // 持续伤害特效

        public GameObject FlutterEffectCounter;                                             // 反击

        public GameObject FlutterEffectEffectResist;                                        // 效果抵抗

        public GameObject FlutterEffectMountBuff;                                           // 挂载Buff特效
        public GameObject FlutterEffectMountDebuff;                                         // 挂载Debuff特效
        public GameObject FlutterEffectCastSpell;                                           // 释放技能特效
        public GameObject FlutterEffectTriggerSpell;                                        // 触发技能特效
        public GameObject FlutterEffectTriggerRunePrefix;                                   // 触发符文词条特效
        public GameObject FlutterEffectGainStep;                                            // 获得行动力特效
        public GameObject FlutterEffectLostStep;                                            // 丧失行动力特效
        public GameObject FlutterEffectGainMana;                                            // 获得魔法力特效
        public GameObject FlutterEffectLostMana;                                            // 丧失魔法力特效

        public GameObject FlutterEffectGainTurn;                                            // 获得回合数特效

        public GameObject FlutterEffectEndure;                                              // 坚持特效

        public GameObject FlutterEffectReflect;                                             // 反弹伤害特效

        public GameObject FlutterEffectBombResist;                                          // 抵抗爆炸的伤害

        public GameObject FlutterEffectRecoveryPrevent;                                     // 阻止回复

        public GameObject FlutterEffectIgnoreDefense;                                       // 无视防御

        /// <summary>
        /// Keyed by commdef.GAME_RESOURCE_TYPE; null until assigned.
        /// </summary>
        public Dictionary<commdef.GAME_RESOURCE_TYPE, GameObject> ResourceType2KilledLoot;  // 单位死亡时战利品特效配置

        public BackgroundMusic BgmBattleWin;                                                // 战斗胜利背景音乐
        public BackgroundMusic BgmBattleLose;                                               // 战斗失败背景音乐
        public BackgroundMusic BgmBattleDraw;                                               // 战斗平局背景音乐

        public SoundEffect SeCardBomb;                                                      // 卡牌引爆音效
        public SoundEffect SeCardBuff;                                                      // 卡牌增益音效
        public SoundEffect SeCardRevive;                                                    // 卡牌复活音效
        public SoundEffect SeCardRecovery;                                                  // 卡牌恢复音效
        public SoundEffect SeCardTurnStart;                                                 // 卡牌进入回合音效
        public SoundEffect SeSpellComHitZeroDamage;                                         // 技能伤害的零伤害音效
        public SoundEffect SeSpellComHitNormal;                                             // 技能伤害的默认音效
        public SoundEffect SeSpellComHitCrit;                                               // 技能伤害的暴击音效
        public SoundEffect SeSpellComHitPower;                                              // 技能伤害的重击音效
        public SoundEffect SeSpellComHitMiss;                                               // 技能伤害的闪避音效
        public SoundEffect SeGemFallBounce;                                                 // 宝石下落反弹音效
        public SoundEffect SeManaSurge;                                                     // 魔力激增音效
        public SoundEffect SeComManaFlight;                                                 // 小怪魔法力飞行音效

        public SoundEffect SeGemMatch;                                                      // 消除宝石
        public SoundEffect SeSkullMatch;                                                    // 消除骷髅
        public SoundEffect SeMatrixManualTarget;                                            // 指定目标宝石
        public SoundEffect SeGemTransform;                                                  // 宝石转化
        public SoundEffect SeGemDestroy;                                                    // 宝石销毁
        public SoundEffect SeGemExplode;                                                    // 宝石爆炸

        public SoundEffect SeBattleItemGold;                                                // 战斗奖励，金币
        public SoundEffect SeBattleItemDiamond;                                             // 战斗奖励，钻石
        public SoundEffect SeBattleItemEnergy;                                              // 战斗奖励，体力药水
        public SoundEffect SeBattleItemTicket;                                              // 战斗奖励，升级券

        public SoundEffect SeChapterClearReward;                                            // 章节通关奖励音效
        public SoundEffect SeResultChestShow;                                               // 结算结果宝箱出现音效
        public SoundEffect SeResultChestOpen;                                               // 结算结果宝箱被点击音效
        public SoundEffect SeWorldBossDie;                                                  // 世界Boss死亡音效

        /// <summary>
        /// Keyed by commdef.MANA, giving the sprite to show for each gem type.
        /// </summary>
        public Dictionary<commdef.MANA, Sprite> ManaType2GemIcon;                           // 宝石图标
    }
}
