/*
 * Keeps an ordered list of toggles and sets all their on states together when one of them asks to
 * be on. In rating mode every toggle up to and including the requested one is switched on, like
 * filling a star rating; otherwise only the requested one stays on. Toggles join and leave through
 * RegisterToggle and UnregisterToggle, and registration order decides which toggles count as
 * lower. OnToggleSwitched fires after each full update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fencing
{

public class FencingToggleGroup : MonoBehaviour
{
    // Controls whether all toggles allowed to be off.
    [SerializeField]
    private bool m_AllowSwitchOff;

    public bool allowSwitchOff
    {
        get { return m_AllowSwitchOff; }
        set { m_AllowSwitchOff = value; }
    }

    /// <summary>
    /// Chooses between the cumulative fill in NotifyToggleOn and plain single selection; on by
    /// default.
    /// </summary>
    [SerializeField]
    private bool _ratingBehavior = true;

    /// <summary>
    /// Kept in registration order, which NotifyToggleOn uses as the rating order; duplicates are
    /// never added.
    /// </summary>
    private List<FencingToggle> m_Toggles = new List<FencingToggle>();

    /// <summary>
    /// Starts as an empty delegate so NotifyToggleOn can invoke it without a null check.
    /// </summary>
    public Action OnToggleSwitched = () => {};

    protected FencingToggleGroup()
    {
    }

    private void ValidateToggleIsInGroup(FencingToggle toggle)
    {
        // A null or unregistered toggle throws here, so the index found in NotifyToggleOn is never
        // -1.
        if (toggle == null || !m_Toggles.Contains(toggle))
            throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", new object[] { toggle, this }));
    }

    // Notify that the specified toggle wants to become on.
    public void NotifyToggleOn(FencingToggle toggle)
    {
        ValidateToggleIsInGroup(toggle);

        int index = m_Toggles.FindIndex(x => x == toggle);
        for (int i = 0; i < m_Toggles.Count; i++)
        {
            if (_ratingBehavior)
            {
                // Example with five toggles and index 2: toggles 0, 1 and 2 turn on and 3 and 4
                // turn off; in the other branch only toggle 2 ends up on.
                if (i <= index)
                {
                    m_Toggles[i].isOn = true;
                }
                else
                {
                    m_Toggles[i].isOn = false;
                }
            }
            else
            {
                if (i == index)
                {
                    m_Toggles[i].isOn = true;
                }
                else
                {
                    m_Toggles[i].isOn = false;
                }
            }
        }

        // Raised once, after every toggle has its new state.
        OnToggleSwitched();
    }

    // Unregister a toggle from the toggle group.
    public void UnregisterToggle(FencingToggle toggle)
    {
        if (m_Toggles.Contains(toggle))
            m_Toggles.Remove(toggle);
    }

    // Register a toggle with the toggle group.
    public void RegisterToggle(FencingToggle toggle)
    {
        if (!m_Toggles.Contains(toggle))
            m_Toggles.Add(toggle);
    }

    public bool AnyTogglesOn()
    {
        return m_Toggles.Find(x => x.isOn) != null;
    }

    public IEnumerable<FencingToggle> ActiveToggles()
    {
        return m_Toggles.Where(x => x.isOn);
    }

    public void SelectFirst()
    {
        // First throws InvalidOperationException when no toggle is registered.
        m_Toggles.First().isOn = true;
    }

    public void SetAllTogglesOff()
    {
        // allowSwitchOff is forced to true for the loop and its earlier value restored afterwards.
        bool oldAllowSwitchOff = m_AllowSwitchOff;
        m_AllowSwitchOff = true;
        for (int i = 0; i < m_Toggles.Count; i++)
        {
            m_Toggles[i].isOn = false;
        }
        m_AllowSwitchOff = oldAllowSwitchOff;
    }
}

}
