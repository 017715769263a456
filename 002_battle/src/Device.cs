/*
 * Platform contract for reading a device identifier and locale country code.
 */
using UnityEngine;

public abstract class Device
{
    public abstract string GetUDID(string udidAccessGroup);
    public abstract string GetLocaleCountryCode();
}
