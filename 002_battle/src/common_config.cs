/*
 * Inspector-edited component holding shared presentation settings: the length in frames of the
 * card experience bar animation, background music for each scene type, UI and common sound
 * effects, fill and outline colors for five rune grades, and offset and scale entries per card
 * family for a dungeon list. The fields are public so Unity serializes them, and the color
 * initializers are only defaults that values saved with the object override.
 */
using UnityEngine;
using System;

public class common_config : MonoBehaviour
{
    /// <summary>
    /// 卡牌强化经验条增长持续帧数
    /// </summary>
    [Tooltip("卡牌强化经验条增长持续帧数")]
    public int card_exp_bar_increase_frame;

    /// <summary>
    /// 背景音乐
    /// </summary>
    [Space()]
    [Tooltip("主城背景音乐")]
    public BackgroundMusic bgm_main;
    [Tooltip("剧情背景音乐")]
    public BackgroundMusic bgm_battle_chapter;
    [Tooltip("竞技场背景音乐")]
    public BackgroundMusic bgm_battle_arena;
    [Tooltip("地下城背景音乐")]
    public BackgroundMusic bgm_battle_dungeon;
    [Tooltip("试炼塔背景音乐")]
    public BackgroundMusic bgm_battle_tower;
    [Tooltip("公会战背景音乐")]
    public BackgroundMusic bgm_battle_guild_battle;
    [Tooltip("世界BOSS背景音乐")]
    public BackgroundMusic bgm_battle_world_boss;

    /// <summary>
    /// UI音效
    /// </summary>
    [Space()]
    [Tooltip("点击音效01")]
    public SoundEffect se_ui_button_01;
    [Tooltip("点击音效02")]
    public SoundEffect se_ui_button_02;
    [Tooltip("点击音效03")]
    public SoundEffect se_ui_button_03;
    [Tooltip("点击音效04")]
    public SoundEffect se_ui_button_04;
    [Tooltip("升级音效")]
    public SoundEffect se_ui_level_up;
    [Tooltip("任务完成音效")]
    public SoundEffect se_ui_quest_complete;
    [Tooltip("游戏事件音效")]
    public SoundEffect se_ui_event_create;

    /// <summary>
    /// 公共音效
    /// </summary>
    [Space()]
    [Tooltip("获取物品音效(包括击杀掉落获取、收件箱领取)")]
    public SoundEffect se_com_get_item;
    [Tooltip("每日领取音效(包括上5上6奖励、签到)")]
    public SoundEffect se_com_daily_clear;
    [Tooltip("符文套装音效(包括可进化按钮激活)")]
    public SoundEffect se_com_rune_suit;
    [Tooltip("出售音效(包括消费)")]
    public SoundEffect se_com_sell;
    [Tooltip("结果音效(包括强化结果、战斗奖励结果)")]
    public SoundEffect se_result_check;

    /// <summary>
    /// 符文颜色
    /// </summary>
    [Space()]
    [Tooltip("符文颜色-白")]
    public Color rune_color_1 = new Color(203f / 255f, 200f / 255f, 200f / 255f);
    /// <summary>
    /// Each channel is a 0–255 value divided by 255 to get Unity's 0–1 range, e.g. the green rune's
    /// 184/255 ≈ 0.72 green channel.
    /// </summary>
    [Tooltip("符文颜色-绿")]
    public Color rune_color_2 = new Color(61f / 255f, 184f / 255f, 61f / 255f);
    [Tooltip("符文颜色-蓝")]
    public Color rune_color_3 = new Color(57f / 255f, 193f / 255f, 235f / 255f);
    /// <summary>
    /// 225 / 255f is still float division because 255f is a float, so these match the all-float
    /// forms above.
    /// </summary>
    [Tooltip("符文颜色-紫")]
    public Color rune_color_4 = new Color(225 / 255f, 123 / 255f, 249 / 255f);
    [Tooltip("符文颜色-橙")]
    public Color rune_color_5 = new Color(238 / 255f, 138 / 255f, 53f / 255f);

    /// <summary>
    /// 符文边缘颜色
    /// </summary>
    [Space()]
    [Tooltip("符文描边-白")]
    public Color rune_outline_1 = new Color(90f / 255f, 87f / 255f, 87f / 255f);
    /// <summary>
    /// Outlines use the same grade order as the fill colors, and each of their channels is lower
    /// than the matching fill channel.
    /// </summary>
    [Tooltip("符文描边-绿")]
    public Color rune_outline_2 = new Color(23f / 255f, 77f / 255f, 32f / 255f);
    [Tooltip("符文描边-蓝")]
    public Color rune_outline_3 = new Color(31f / 255f, 77f / 255f, 122f / 255f);
    [Tooltip("符文描边-紫")]
    public Color rune_outline_4 = new Color(88f / 255f, 28f / 255f, 99f / 255f);
    [Tooltip("符文描边-橙")]
    public Color rune_outline_5 = new Color(94f / 255f, 51f / 255f, 23f / 255f);

    /// <summary>
    /// 秘密地下城列表卡牌偏移和缩放配置
    /// </summary>
    [Serializable]
    public class SecretCardConfig
    {
        /// <summary>
        /// 卡牌系列id
        /// </summary>
        public int family_id;

        /// <summary>
        /// 偏移 & 缩放配置
        /// </summary>
        public Vector3 point;
    }
    /// <summary>
    /// Each entry pairs a card family id with one Vector3 that carries both offset and scale; Unity
    /// serializes the nested class because it is marked Serializable.
    /// </summary>
    [Tooltip("秘密地下城列表卡牌偏移和缩放配置")]
    public SecretCardConfig[] secret_card_config;
}
