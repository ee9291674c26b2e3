/*
 * Stores the depth blur strength, and each assignment, even of the same value, raises
 * onProfileSettingsChanged for its subscribers.
 */
using System;

public static class EffectSettings
{
    public static event Action onProfileSettingsChanged;

    private static float depthBlurEffectOption;

    public static float DepthBlurEffectOption
    {
        get { return depthBlurEffectOption; }
        set { depthBlurEffectOption = value; onProfileSettingsChanged?.Invoke(); }
    }
}
