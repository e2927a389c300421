/*
 * Scrolls the water in edit and play mode by writing a wave offset to the shared material each
 * frame, which moves every object that uses that material.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    public class WaterBasic : MonoBehaviour
    {
        void Update()
        {
            var renderer = GetComponent<Renderer>();
            if (!renderer)
            {
                return;
            }

            var sharedMaterial = renderer.sharedMaterial;
            if (!sharedMaterial)
            {
                return;
            }

            var waveSpeed = sharedMaterial.GetVector("WaveSpeed");
            var scale = sharedMaterial.GetFloat("_WaveScale");
            var t = Time.time / 20;

            var offset = waveSpeed * (t * scale);
            // Each component wraps into [0,1). For example, a speed of 3 and a scale of 0.7 at 40
            // seconds give 3 × 1.4 = 4.2, which is stored as 0.2.
            var offsetVector = new Vector4(Mathf.Repeat(offset.x, 1), Mathf.Repeat(offset.y, 1), Mathf.Repeat(offset.z, 1), Mathf.Repeat(offset.w, 1));

            sharedMaterial.SetVector("_WaveOffset", offsetVector);
        }
    }
}
