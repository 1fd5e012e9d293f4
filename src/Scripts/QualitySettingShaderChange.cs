/*
 * Swaps the pug model to the unlit vertex-colour material when quality level 0 is active.
 */
using UnityEngine;


public class QualitySettingShaderChange : MonoBehaviour
{
    public SkinnedMeshRenderer PugModel;
    public Material VertColourLighting, VertColourNoLighting;

    void Awake()
    {
        if (QualitySettings.GetQualityLevel() == 0)
        {
            PugModel.material = VertColourNoLighting;
        }
    }
}
