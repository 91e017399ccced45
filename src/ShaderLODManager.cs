/*
 * Adjusts the global shader LOD from the averaged frame rate. Every 5 seconds, an average below 50
 * lowers it by 100 and one of 55 or more raises it by 100, always kept between 400 and 600.
 */
using System.Collections;
using CodeStage.AdvancedFPSCounter;
using UnityEngine;

public class ShaderLODManager : MonoBehaviour
{
    public AFPSCounter FPSCounter;
    private int _lod = 600;

    public int LOD
    {
        get { return _lod; }
        set
        {
            _lod = value;
            if (_lod > 600)
            {
                _lod = 600;
            }
            if (_lod < 400)
            {
                _lod = 400;
            }
            Shader.globalMaximumLOD = _lod;
        }
    }

    public void Start()
    {
        Shader.globalMaximumLOD = LOD;
        FPSCounter.fpsCounter.AverageFromSamples = 10;
        StartCoroutine(Enable());
    }

    private IEnumerator Enable()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);
            if (FPSCounter.fpsCounter.lastAverageValue < 50)
            {
                LOD -= 100;
            }
            if (FPSCounter.fpsCounter.lastAverageValue >= 55)
            {
                // Between 50 and 55 the level stays. From 600 at a steady 45, it drops to 500,
                // then to 400, and stays there.
                LOD += 100;
            }
        }
    }
}
