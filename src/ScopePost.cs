/*
 * Camera image effect that blurs a downsampled copy of the frame and composites it with the sharp
 * frame through a scope mask. Awake checks platform and shader support once, then either builds
 * both materials or disables the component. Each frame, OnRenderImage reads the scope position and
 * scale from ScopeMovement.Instance. It passes the image through unchanged when that instance is
 * absent or the support check failed.
 */
using System;
using UnityEngine;


[AddComponentMenu("")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class ScopePost : MonoBehaviour
{
    public enum BlurType
    {
        StandardGauss = 0,
        SgxGauss = 1,
    }

    [Range(0.0f, 3.0f)]
    public int downsample = 2;

    [Range(0.0f, 10.0f)]
    public float blurSize = 3.0f;

    [Range(1, 4)]
    public int blurIterations = 2;

    public BlurType blurType = BlurType.StandardGauss;
    public Shader blurShader = null;
    /// <summary>
    /// Built from blurShader in CreateMaterials and destroyed in OnDestroy.
    /// </summary>
    private Material blurMaterial = null;
    public Shader compositeShader = null;
    private Material compositeMaterial = null;
    public Texture2D scopeMask = null;

    public FilterMode textureFilterMode = FilterMode.Bilinear;

    private bool isSupported;


    private void Awake()
    {
        CheckResources();
    }


    private void Start()
    {
        
    }


    private void OnDestroy()
    {
        if (blurMaterial)
        {
            // The materials are created at runtime with DontSave, so they have to be destroyed
            // explicitly here.
            DestroyImmediate(blurMaterial);
        }

        if (compositeMaterial)
        {
            DestroyImmediate(compositeMaterial);
        }
    }


    private bool CheckSupport()
    {
        bool isSupported = true;

        if (!SystemInfo.supportsImageEffects)
        {
            isSupported = false;
        }

        if (!blurShader || !blurShader.isSupported)
        {
            isSupported = false;
        }

        if (!compositeShader || !compositeShader.isSupported)
        {
            isSupported = false;
        }

        return isSupported;
    }


    private void CreateMaterials()
    {
        // Each material is created only when absent, so repeated calls reuse the existing
        // materials.
        if (blurMaterial == null)
        {
            blurMaterial = new Material(blurShader);
            blurMaterial.hideFlags = HideFlags.DontSave;
        }

        if (compositeMaterial == null)
        {
            compositeMaterial = new Material(compositeShader);
            compositeMaterial.hideFlags = HideFlags.DontSave;
        }
    }


    private void CheckResources()
    {
        if (CheckSupport())
        {
            CreateMaterials();
            enabled = true;
            isSupported = true;
        }
        else
        {
            isSupported = false;
            // A disabled component no longer receives OnRenderImage, so the effect drops out when
            // image effects or either shader are unavailable.
            enabled = false;
        }
    }


    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (ScopeMovement.Instance == null)
        {
            Graphics.Blit(source, destination);
            return;
        }

        if (!isSupported)
        {
            Graphics.Blit(source, destination);
            return;
        }

        const float blurDirectionMultiplyer = 1.0f;
        // widthMod scales the blur spread to the smaller target: with downsample 2 it is 1/4, so
        // blurSize 3 gives a spread of 0.75.
        float widthMod = 1.0f / (1.0f * (1 << downsample));

        blurMaterial.SetVector("_Parameter", new Vector4(blurSize * widthMod, -blurSize * widthMod, 0.0f, 0.0f));
        source.filterMode = textureFilterMode;

        // Shifting divides by 2^downsample, e.g. 1920x1080 at downsample 2 gives 480x270.
        int rtW = source.width >> downsample;
        int rtH = source.height >> downsample;

        RenderTexture rt = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);

        rt.filterMode = textureFilterMode;
        // Pass 0 copies the source into the small target before any blurring.
        Graphics.Blit(source, rt, blurMaterial, 0);

        // StandardGauss uses passes 1 and 2, and SgxGauss uses passes 3 and 4.
        int pass = (blurType == BlurType.StandardGauss) ? 0 : 2;

        for (int i = 0; i < blurIterations; i++)
        {
            float iterationOffs = (i * blurDirectionMultiplyer);
            // The offset grows by one per iteration: with a spread of 0.75, iteration 0 uses 0.75
            // and iteration 1 uses 1.75.
            blurMaterial.SetVector("_Parameter", new Vector4(blurSize * widthMod + iterationOffs, -blurSize * widthMod - iterationOffs, 0.0f, 0.0f));

            RenderTexture rtTemp = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
            rtTemp.filterMode = textureFilterMode;
            Graphics.Blit(rt, rtTemp, blurMaterial, 1 + pass);
            // Each intermediate is released once its result is in the next temporary, so at most
            // two are held at a time and rt always holds the latest result.
            RenderTexture.ReleaseTemporary(rt);
            rt = rtTemp;

            rtTemp = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
            rtTemp.filterMode = textureFilterMode;
            Graphics.Blit(rt, rtTemp, blurMaterial, 2 + pass);
            RenderTexture.ReleaseTemporary(rt);
            rt = rtTemp;
        }

        Vector4 screenPos = ScopeMovement.Instance.GetRealScopePosition();
        compositeMaterial.SetVector("_ScopeScreenPos", screenPos);
        compositeMaterial.SetFloat("_ScopeScale", ScopeMovement.Instance.GetCurrentScaling());
        compositeMaterial.SetTexture("_MaskTex", scopeMask);
        compositeMaterial.SetTexture("_BlurTex", rt);

        // The composite reads the sharp source together with the blurred rt and the mask, so rt
        // can only be released after this blit.
        Graphics.Blit(source, destination, compositeMaterial, 0);

        RenderTexture.ReleaseTemporary(rt);
    }
}
