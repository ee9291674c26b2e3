/*
 * Checks that BlitSceneDepth keeps one "Depth Blur" buffer at strengths 0.5 and 0.7, none at 0.01
 * and none after OnDisable, and that FixedSet16 equality compares Count and every slot.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class Tests
{
    [Fact]
    public void DepthBlurFollowsTheEffectSettings()
    {
        var camera = new GameObject().AddComponent<Camera>();
        var blitSceneDepth = camera.gameObject.AddComponent<BlitSceneDepth>();
        blitSceneDepth.SendMessage("Awake");
        blitSceneDepth.SendMessage("OnEnable");
        Assert.Empty(camera.commandBuffers);

        EffectSettings.DepthBlurEffectOption = 0.5f;
        // A second assignment must replace the buffer rather than add one, or Assert.Single fails.
        EffectSettings.DepthBlurEffectOption = 0.7f;
        var buffer = Assert.Single(camera.commandBuffers);
        Assert.Equal("Depth Blur", buffer.name);
        Assert.Contains($"SetGlobalFloat {Shader.PropertyToID("_ScaleDepthBlur")} {0.7f}", buffer.commands);
        Assert.Equal(DepthTextureMode.DepthNormals, camera.depthTextureMode);

        EffectSettings.DepthBlurEffectOption = 0.01f;
        Assert.Empty(camera.commandBuffers);

        blitSceneDepth.SendMessage("OnDisable");
        EffectSettings.DepthBlurEffectOption = 0.5f;
        Assert.Empty(camera.commandBuffers);
    }

    [Fact]
    public void FixedSet16EqualityComparesCountAndEverySlot()
    {
        var set = new FixedSet16 { Count = 2 };
        var other = set;
        // Unsafe.Add offsets from the first named int to write slot 1, which has no field of its
        // own.
        Unsafe.Add(ref other.buffer.FixedElementField, 1) = 3;
        Assert.False(set == other);
        Assert.True(set != other);
        Unsafe.Add(ref set.buffer.FixedElementField, 1) = 3;
        Assert.True(set == other);
        other.Count = 1;
        // Sets with the same slots but a different Count must still compare unequal.
        Assert.False(set == other);
    }
}
