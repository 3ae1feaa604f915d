// Stand-in for the 2DxFX asset's _2dxFX_PlasmaRainbow effect: a component whose enabled flag PetCtrl toggles; no shader.
using UnityEngine;

public class _2dxFX_PlasmaRainbow : MonoBehaviour
{
}
