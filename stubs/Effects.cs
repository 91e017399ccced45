// Stand-in for the EchoPFX screen-effects plug-in: an effect keeps its distortion centre and logs each
// start; nothing is rendered.
using UnityEngine;

public class EchoPFX
{
	private readonly string _name;
	private Vector2 _center;

	public EchoPFX(string renderGroup, string name)
	{
		_name = name;
	}

	public void DistortionCenter(int index, int layer, float x, float y)
	{
		_center = new Vector2(x, y);
	}

	public void Start()
	{
		Debug.Log("EchoPFX: " + _name + " at " + _center.x.ToString("0.00") + ", " + _center.y.ToString("0.00"));
	}
}
