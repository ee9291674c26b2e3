/*
 * Blurs the camera image by depth: a command buffer runs before opaque image effects, sends the
 * camera target through the material's first pass into a temporary copy, then copies it back. The
 * buffer is detached and, if the blur strength exceeds 0.01, rebuilt and reattached whenever
 * effect settings change.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteAlways]
public class BlitSceneDepth : MonoBehaviour
{
    public Material material;

    private Camera cam;
    private CommandBuffer cb;
    private static readonly int screenCopyID = Shader.PropertyToID("_ScreenCopyTexture");
    private static readonly int scaleID = Shader.PropertyToID("_ScaleDepthBlur");
    private static readonly int mainTexID = Shader.PropertyToID("_MainTex");
    private const CameraEvent cameraEvent = CameraEvent.BeforeImageEffectsOpaque;

    private void Awake()
    {
        TryGetComponent(out cam);
    }

    private void OnEnable()
    {
        cb = new CommandBuffer();
        EffectSettings.onProfileSettingsChanged += UpdateEffect;
        UpdateEffect();
    }

    private void OnDisable()
    {
        EffectSettings.onProfileSettingsChanged -= UpdateEffect;
        Remove();
        cb.Release();
    }

    private void UpdateEffect()
    {
        AddOrRemove();
    }

    private void RecreateBuffer()
    {
        cb.Clear();
        cb.name = "Depth Blur";
        // The -1 sizes make the temporary texture match the camera's pixel width and height; it
        // has no depth buffer.
        cb.GetTemporaryRT(screenCopyID, -1, -1, 0, FilterMode.Bilinear);
        cb.SetGlobalFloat(scaleID, EffectSettings.DepthBlurEffectOption);
        cb.Blit(BuiltinRenderTextureType.CameraTarget, screenCopyID, material, 0);
        // The plain blit back reads the copy through this global _MainTex binding.
        cb.SetGlobalTexture(mainTexID, screenCopyID);
        cb.Blit(screenCopyID, BuiltinRenderTextureType.CameraTarget);
        cb.ReleaseTemporaryRT(screenCopyID);
    }

    private void AddOrRemove()
    {
        // Removing first means repeated settings changes never attach the buffer twice.
        Remove();
        if (EffectSettings.DepthBlurEffectOption > 0.01f)
        {
            Add();
        }
    }

    private void Add()
    {
        RecreateBuffer();
        cam.AddCommandBuffer(cameraEvent, cb);
        // This mode is left unchanged when the buffer is removed.
        cam.depthTextureMode = DepthTextureMode.DepthNormals;
    }

    private void Remove()
    {
        cam.RemoveCommandBuffer(cameraEvent, cb);
    }
}
