/*
 * A component with no fields whose Start and Update do nothing.
 */
using UnityEngine;

public class ChatCellTextGray : MonoBehaviour
{
    void Update()
    {
    
    }

    void Start()
    {

    }
}
