/*
 * Base for chat row cells, holding the layout element that sizes the row and the sub-cell views
 * that a subclass toggles per message.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ChatCell : MonoBehaviour
{
    public LayoutElement LayoutElement;
    public ChatCellNotice CellNotice;
    public ChatCellText CellTextGuild;
    public ChatCellCardSummon CellCardSummon;
    public ChatCellCardEvolve CellCardEvolve;
    public ChatCellRuneMaxLevel CellRuneMaxLevel;
    public ChatCellTower100Clear CellTower100Clear;
    public ChatCellSecretGain CellSecretGain;
    public ChatCellSecretOpen CellSecretOpen;
}
