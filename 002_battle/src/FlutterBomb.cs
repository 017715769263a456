/*
 * Shows the detonation float text: Start sets the label once from the UI text table, and Refresh
 * passes each damage value to the Digital display with a battle asset path and name.
 */
using UnityEngine;
using UnityEngine.UI;

/** 引爆飘字处理 */
public class FlutterBomb : MonoBehaviour
{
    public Text BombText;
    public Digital DamageDigital;

    private void Start()
    {
        BombText.text = DbcManager.GetUIText(garravex.UIText.flutter_bomb);
    }

    /** 刷新 */
    public void Refresh(int damage)
    {
        DamageDigital.Refresh("Prefab/Icon/Battle", "battle_dot_flutter_digital", damage);
    }
}
