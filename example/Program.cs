/*
 * Runs BlitSceneDepth without the engine: it sends its lifecycle messages by name and, for each
 * argument, sets the blur strength and prints the camera's depth mode and buffer commands.
 */
#:project ../UnityScripts.csproj
using UnityEngine;

// Does the engine's part.
var camera = new GameObject().AddComponent<Camera>();
var blitSceneDepth = camera.gameObject.AddComponent<BlitSceneDepth>();
blitSceneDepth.material = new Material();
blitSceneDepth.SendMessage("Awake");
blitSceneDepth.SendMessage("OnEnable");
foreach (var strength in args)
{
    // float.Parse follows the current culture and throws on non-numeric arguments.
    EffectSettings.DepthBlurEffectOption = float.Parse(strength);
    Console.WriteLine($"{strength}: {camera.depthTextureMode}, {camera.commandBuffers.Count} buffer(s)");
    foreach (var buffer in camera.commandBuffers)
        Console.WriteLine($"{buffer.name}: {string.Join(", ", buffer.commands)}");
}
blitSceneDepth.SendMessage("OnDisable");
Console.WriteLine($"OnDisable: {camera.commandBuffers.Count} buffer(s)");
