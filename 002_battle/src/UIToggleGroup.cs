using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps at most one of its enabled UIToggles on: turning one on turns the others off.
/// </summary>
public class UIToggleGroup : MonoBehaviour
{
    private List<UIToggle> m_Toggles = new List<UIToggle>();

    public void NotifyToggleOn(UIToggle toggle)
    {
        // Iterates a copy, since a value-changed handler may add or remove toggles.
        foreach (UIToggle other in m_Toggles.ToArray())
        {
            if (other != toggle)
            {
                other.isOn = false;
            }
        }
    }

    public void RegisterToggle(UIToggle toggle)
    {
        if (!m_Toggles.Contains(toggle))
        {
            m_Toggles.Add(toggle);
        }
    }

    public void UnregisterToggle(UIToggle toggle)
    {
        m_Toggles.Remove(toggle);
    }

    /// <summary>
    /// Turns every registered toggle off, each raising its value-changed event if it was on.
    /// </summary>
    public void SetAllTogglesOff()
    {
        foreach (UIToggle toggle in m_Toggles.ToArray())
        {
            toggle.isOn = false;
        }
    }
}
