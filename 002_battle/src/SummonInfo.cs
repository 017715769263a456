/*
 * Plain data holder: a card-piece flag, scroll type and piece template id.
 */
using UnityEngine;
using UnityEngine.UI;
using common;
using pb;
using dbc = garravex;

public class SummonInfo
{
    public bool IsCardPiece;
    public commdef.SCROLL_TYPE ScrollType;
    public int CardPieceTemplateId;
}
