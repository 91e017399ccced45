/*
 * Shows Percent scaled by Progress as a rounded whole-number percentage in a sibling Text. It
 * updates every frame, and in the editor too through ExecuteInEditMode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class AnimatePercentSum : MonoBehaviour
{
    public int Percent;
    [Range(0, 1)]
    public float Progress;
    private Text _text;

    public void Awake()
    {
        _text = GetComponent<Text>();
    }

    public void Update()
    {
        var progressScore = Percent*Progress;
        _text.text = string.Format("{0}%", Mathf.RoundToInt(progressScore));
    }
}
