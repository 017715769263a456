/*
 * Orders card entries for a list: unused before used, then Star, Level and Awakened descending,
 * then TemplateId descending, and finally Id ascending, so distinct cards always get a definite
 * order.
 */
using System.Collections.Generic;

public class FormationSortCompare : IComparer<CardFormationInfo> {

  public int Compare(CardFormationInfo a, CardFormationInfo b) {
    //1:表示返回1，前面的大于后面的数，升序 从小到大排列，反之则降序
    if (a.Used && !b.Used) {
      return 1;
    } else if (!a.Used && b.Used) {
      return -1;
    }

    // A higher Star sorts first; for example, Star 5 against Star 3 returns -1, so the 5-star card
    // comes first.
    if (a.CardInfo.Star > b.CardInfo.Star) {
      return -1;
    } else if (a.CardInfo.Star < b.CardInfo.Star) {
      return 1;
    }

    if (a.CardInfo.Level > b.CardInfo.Level) {
      return -1;
    } else if (a.CardInfo.Level < b.CardInfo.Level) {
      return 1;
    }

    if (a.CardInfo.Awakened && !b.CardInfo.Awakened) {
      return -1;
    } else if (!a.CardInfo.Awakened && b.CardInfo.Awakened) {
      return 1;
    }

    if (a.CardInfo.TemplateId > b.CardInfo.TemplateId) {
      return -1;
    } else if (a.CardInfo.TemplateId < b.CardInfo.TemplateId) {
      return 1;
    }

    // Id is the only key compared ascending.
    if (a.CardInfo.Id < b.CardInfo.Id) {
      return -1;
    } else if (a.CardInfo.Id > b.CardInfo.Id) {
      return 1;
    }

    return 0;
  }

}
