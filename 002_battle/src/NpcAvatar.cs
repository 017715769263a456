/*
 * Sets the face image to the named sprite loaded from the NPC icon folder.
 */
using UnityEngine;
using UnityEngine.UI;

public class NpcAvatar : MonoBehaviour
{
    public Image Face;

    public void Set(string face)
    {
		Face.sprite = common.Logic.LoadSprite("Prefab/Icon/Npc", face);
    }
}
