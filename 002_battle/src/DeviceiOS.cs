/*
 * Forwards both Device queries to native functions linked into the iOS player, passing the access
 * group through unchanged and returning the native string as is.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class DeviceiOS : Device
{
    #region define c functions for ios
    [DllImport("__Internal")]
    private static extern string _getUDID( string udidAccessGroup );
    [DllImport("__Internal")]
    private static extern string _getLocaleCountryCode();
    #endregion

    #region public functions
    public override string GetUDID( string udidAccessGroup )
    {
        return _getUDID( udidAccessGroup );
    }

    public override string GetLocaleCountryCode()
    {
        return _getLocaleCountryCode();
    }
    #endregion
}
