/*
 * Turns this object every frame to face the top camera of the injected stack, and can also shrink
 * it as the camera moves away from the object's starting facing.
 */
using JetBrains.Annotations;
using UnityDI;
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	[UsedImplicitly, Dependency] private CameraStack _cameraStack;
	
	// This makes the billboard face the camera.
	
	[SerializeField]
	private bool _fade;
	
	private Vector3 _initialScale;
	private Transform _direction;
	
	// Use this for initialization
	void Start()
	{
		ContainerHolder.Container.BuildUp(this);
		_initialScale = transform.localScale;
		// A sibling helper keeps the original rotation, because this transform's own rotation is
		// overwritten every frame.
		var go = new GameObject(gameObject.name + "_dir");
		_direction = go.transform;
		_direction.SetParent(transform.parent, false);
		_direction.rotation = transform.rotation;
	}
	
	void Update () 
	{
		if (_cameraStack.TopCamera == null)
		{
			return;
		}
		var camera = _cameraStack.TopCamera;
		transform.LookAt(transform.position + camera.transform.rotation * -Vector3.forward,
			camera.transform.rotation * Vector3.up);
		if (_fade)
		{
		    // Dot is 1 when the camera looks straight along the original facing, 0.5 at 60 degrees
		    // off and 0 at 90.
		    var dot = Vector3.Dot(_direction.forward, -camera.transform.forward);
			transform.localScale = new Vector3(_initialScale.x * dot, _initialScale.y * dot, _initialScale.z * dot);
		}
	}
}
