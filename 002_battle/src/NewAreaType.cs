/// <summary>
/// Map areas a newbie step announces as opened. chapter_N equals the id of its Chapter row.
/// </summary>
public enum NewAreaType
{
    chapter_1 = 1,
    chapter_2 = 2,
    chapter_3 = 3,
    chapter_4 = 4,
    chapter_5 = 5,
    chapter_6 = 6,
    chapter_7 = 7,
    chapter_8 = 8,
    chapter_9 = 9,
    chapter_10 = 10,
    arena,
    dungeon,
    tower,
    world_boss,
    world_rift,
}
