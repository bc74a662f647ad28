/*
 * Swaps the material of every renderer in the children for qteMat, then restores the saved ones.
 */
using UnityEngine;

/// <summary>
/// QTE时主角模型换成QTE材质
/// </summary>
public class ChangeMat : MonoBehaviour
{
    /// <summary>
    /// QTE材质
    /// </summary>
    public Material qteMat;

    private Renderer[] renders;
    private Material[] oldMats;

    /// <summary>
    /// 换成QTE材质
    /// </summary>
    public void Begin()
    {
        // Renderers are collected here, so End restores only these; a second Begin before End
        // would save qteMat as the original.
        renders = GetComponentsInChildren<Renderer>();
        oldMats = new Material[renders.Length];
        for (int i = 0; i < renders.Length; i++)
        {
            oldMats[i] = renders[i].sharedMaterial;
            renders[i].sharedMaterial = qteMat;
        }
    }

    /// <summary>
    /// 换回原来的材质
    /// </summary>
    public void End()
    {
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sharedMaterial = oldMats[i];
        }
    }
}
