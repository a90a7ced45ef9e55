using UnityEngine;

/// <summary>
/// Hands the taps that NGUI sends to its object (OnClick, OnPress) on to the window's handlers,
/// with the object and its m_nIndex.
/// </summary>
public class UIGameEvent : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go, int param);
    public delegate void BoolDelegate(GameObject go, bool state, int param);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public int m_nIndex;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject, m_nIndex);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed, m_nIndex);
    }
}
