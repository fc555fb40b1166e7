/*
 * Makes a clickable collider behave as a button: pressing grows it by incrementScale, any release
 * restores its Awake scale, and releasing over it also fires invoke.
 */
using UnityEngine;

using UnityEngine.Events;
public class Button : MonoBehaviour {

	private Transform _tran;

	public UnityEvent invoke;
	public string MethodToCall;
	public Vector3 incrementScale;
	
	private Vector3 startScale;
	// Use this for initialization
	void Awake () {
		_tran=transform;
		startScale=transform.localScale;
	}
	
	void OnMouseDown()
	{
		_tran.localScale += incrementScale;
	}
	void OnMouseUpAsButton()
	{
		_tran.localScale=startScale;
		invoke.Invoke();
	}
	void OnMouseUp()
	{
		_tran.localScale=startScale;
	}
	
}
