/*
 * Holds inspector references for every formation layout: ally layouts with 4 or 5 cards, enemy
 * layouts with 1 to 5 cards, an arena variant, and several boss arrangements. Each layout pairs a
 * container GameObject with an array of RectTransforms that serve as card parents. The ally
 * layouts also carry guide-shine objects. It has no logic of its own.
 */
using UnityEngine;

public class FormationContainer : MonoBehaviour {

    public LeaderSpellDescriptionBar LeaderSpellDescBar;

    /// <summary>
    /// Space only adds a 20-pixel gap in the Inspector between layout groups.
    /// </summary>
    [Space(20)]
    public GameObject Ally4CardContainer;
    /// <summary>
    /// The parent array order defines the card positions of the layout. The guide-shine array below
    /// belongs to the same ally layout.
    /// </summary>
    public RectTransform[] Ally4CardParent;
    public GameObject[] Ally4CardGuideShine;

    [Space(20)]
    public GameObject Ally5CardContainer;
    public RectTransform[] Ally5CardParent;
    public GameObject[] Ally5CardGuideShine;

    [Space(20)]
    public GameObject Enemy1CardContainer;
    public RectTransform[] Enemy1CardParent;

    [Space(20)]
    public GameObject Enemy2CardContainer;
    public RectTransform[] Enemy2CardParent;

    [Space(20)]
    public GameObject Enemy3CardContainer;
    public RectTransform[] Enemy3CardParent;

    [Space(20)]
    public GameObject Enemy4CardContainer;
    public RectTransform[] Enemy4CardParent;

    [Space(20)]
    public GameObject Enemy4CardArenaContainer;
    public RectTransform[] Enemy4CardArenaParent;

    [Space(20)]
    public GameObject Enemy5CardContainer;
    public RectTransform[] Enemy5CardParent;

    [Space(20)]
    public GameObject SmallBoss3CardContainer;
    public RectTransform[] SmallBoss3CardParent;

    [Space(20)]
    public GameObject SmallBoss5CardContainer;
    public RectTransform[] SmallBoss5CardParent;

    [Space(20)]
    public GameObject DoubleBoss4CardContainer;
    public RectTransform[] DoubleBoss4CardParent;

    [Space(20)]
    public GameObject ThreeSmallBossInitOneContainer;
    public RectTransform[] ThreeSmallBossInitOneParent;

    [Space(20)]
    public GameObject BigBossWithTwoCrystalContainer;
    public RectTransform[] BigBossWithTwoCrystalParent;

    [Space(20)]
    public GameObject BigBossWithFivePuppetContainer;
    public RectTransform[] BigBossWithFivePuppetParent;

}
