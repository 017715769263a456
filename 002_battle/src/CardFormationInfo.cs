/// <summary>
/// Pairs a card with a Used flag; FormationSortCompare sorts used entries after unused ones.
/// </summary>
public class CardFormationInfo {

  public bool Used;
  public CardInfo CardInfo;
  
}
