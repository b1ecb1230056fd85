/*
 * Loops a renderer's _TintColor alpha along _curve every _timerForLim seconds; _fac maps elapsed
 * time into 0..1, so 0.5 s into a 2 s loop samples the curve at 0.25.
 */
using UnityEngine;

public class AuraTweenColor : MonoBehaviour {

	public AnimationCurve _curve;
	public float _timerForLim;
	public float _timerFor;

	public Renderer _renderer;
	public Color _color;

	public float _fac;

	// Use this for initialization
	void Start () {
		_fac = 1f/_timerForLim;
	}
	
	// Update is called once per frame
	void Update () {
	if(_timerFor<_timerForLim){
			_timerFor+=Time.deltaTime;
			_renderer.material.SetColor("_TintColor",new Color(_color.r,_color.g,_color.b,_curve.Evaluate(_timerFor*_fac)));
			}else{
			_timerFor=0f;
		}
	}
}
