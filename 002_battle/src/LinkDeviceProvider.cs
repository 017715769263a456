/*
 * Both the constructor and Start have empty bodies, and the owner argument is not stored.
 */
using UnityEngine;

public class LinkDeviceProvider
{
    public LinkDeviceProvider(MonoBehaviour owner)
    {
    }

    public void Start()
    {
    }
}
