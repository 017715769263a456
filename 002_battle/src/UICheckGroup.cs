using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps at most one of its enabled UIChecks on: turning one on turns the others off.
/// </summary>
public class UICheckGroup : MonoBehaviour
{
    private List<UICheck> m_Checks = new List<UICheck>();

    public void NotifyToggleOn(UICheck check)
    {
        // Iterates a copy, since a value-changed handler may add or remove checks.
        foreach (UICheck other in m_Checks.ToArray())
        {
            if (other != check)
            {
                other.isOn = false;
            }
        }
    }

    public void RegisterToggle(UICheck check)
    {
        if (!m_Checks.Contains(check))
        {
            m_Checks.Add(check);
        }
    }

    public void UnregisterToggle(UICheck check)
    {
        m_Checks.Remove(check);
    }
}
